using UnityEngine;
using UnityEngine.UI;

public class gameOverDestroySelf : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame against gameManager's static flag.
		if (gameManager.GameOver())
        {
            Destroy(gameObject);
        }
	}
}
