using UnityEngine;
using UnityEngine.UI;

public class gameOverDestroySelf : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        bool gameOver = gameManager.GameOver();
		if (gameOver)
        {
            Destroy(gameObject);
        }
	}
}
