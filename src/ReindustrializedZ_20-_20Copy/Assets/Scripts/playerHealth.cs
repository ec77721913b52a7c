/*
 * Keeps the player's health and dead flag in statics, so pickups and other scripts reach them
 * without a reference. Enemy bullets subtract damage, and the scrollbar mirrors health.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerHealth : MonoBehaviour {
    public static float health = 100;
    public float damage = 10f;
    public Scrollbar HealthBar;
    private static bool playerDead;

    // Use this for initialization
    void Start () {
        ResetHealth();
        playerDead = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Maps 0 to 100 health onto the 0 to 1 scrollbar size, so 70 health gives 0.7.
        HealthBar.size = health / 100;
	}
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "enemyBullet")
        {
            Damage(damage);
        }
        // Death is only detected here, after a collision, so health lowered elsewhere does not set
        // the flag.
        if(health <= 0)
        {
            playerDead = true;
        }
    }

    public void Damage(float value)
    {
        health = health - value;
    }

    public static bool IsDead()
    {
        return playerDead;
    }

    public static void ResetHealth()
    {
        health = 100;
    }
}
