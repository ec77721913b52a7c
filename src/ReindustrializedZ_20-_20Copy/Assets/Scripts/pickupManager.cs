/*
 * Drifts toward negative z at moveSpeed units per second. Touching the Player refills player
 * health to 100 and consumes the pickup, and a Wall simply removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class pickupManager : MonoBehaviour {
    public float moveSpeed = 0.5f;
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(new Vector3(0, 0, -moveSpeed)*Time.deltaTime);
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
        if (col.gameObject.tag == "Player")
        {
            playerHealth.ResetHealth();
            Destroy(gameObject);
        }
    }
}
