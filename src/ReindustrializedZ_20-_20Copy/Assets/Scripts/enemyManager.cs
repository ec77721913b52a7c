/*
 * Enemy that advances toward negative z until it has moved moveDistance or the player dies, and
 * loses health from player bullets. On death it leaves a pickup and calls
 * gameManager.EnemyDestroyed, which schedules the next enemy.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyManager : MonoBehaviour {
    public float health = 100.00f;
    public float damage = 0.1f;
    public float moveSpeed = 1.00f;
    public GameObject pickup;
    private bool shoot;
    private bool move;
    public int moveDistance=10;
    private float originZ;

    // Use this for initialization
    void Start () {
        originZ = transform.position.z;
        move = true;
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "playerBullet")
        {
            // With the defaults of 100 health and 0.1 damage, it takes about 1000 hits.
            health = health - damage;
        }
    }

    // Update is called once per frame
    void Update () {
        if (health <= 0)
        {
            Instantiate(pickup, transform.position, transform.rotation);
            gameManager.EnemyDestroyed();
            Destroy(gameObject);
        }
        if(move)
        {
            Move();
        }
        if (playerHealth.IsDead())
        {
            move = false;
        }
	}
    void Move()
    {
        // The step is moveSpeed per frame, not per second: moveSpeed 1 with moveDistance 10 stops
        // after ten frames.
        Vector3 movement = new Vector3(0, 0, -moveSpeed);
        transform.Translate(movement, Space.World);
        if (originZ - transform.position.z >= moveDistance)
        {
            move = false;
        }


    }
}
