/*
 * Homes toward the Player and, on touching it, adds points to the score through gameManager and
 * removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class pointPickupManager : MonoBehaviour {
    private GameObject player;
    public float speed = 1.0f;
    public int points = 100;
	// Use this for initialization
	void Start () {

            player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // dir is not normalized, so the step shrinks as the gap closes.
        Vector3 dir = (player.transform.position - transform.position);
        gameObject.transform.Translate(dir * speed * Time.deltaTime);
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            gameManager.ScoreAdd(points);
            Destroy(gameObject);
        }
    }
}
