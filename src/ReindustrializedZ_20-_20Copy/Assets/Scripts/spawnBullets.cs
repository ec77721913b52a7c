/*
 * Fires enemy bullet patterns by repeatedly invoking a pattern method by name, so type must match
 * one of these method names exactly. Start reads the static type and speed, which gameManager sets
 * before each new spawner starts, and uses speed in seconds as both the first delay and the repeat
 * interval. angle persists between calls, so each volley turns from the last. Player death cancels
 * the running pattern.
 */
using UnityEngine;
using UnityEngine.UI;

public class spawnBullets : MonoBehaviour {
    public GameObject bulletPrefab;
    public GameObject bulletPrefab2;
    public int numBullets = 10;
    static float speed = 0.05f;
    public GameObject[] cornerSpawns = new GameObject[4];
    public static string type = "Vortex";

    GameObject player;
    int angle = 0;
    int count = 0;

	// Use this for initialization
	void Start () {

        Spawn(type, speed);
        // Runs after Spawn, so it only changes the value a later-starting spawner reads, unless
        // ChangeSpeed sets it first.
        speed = gameManager.GetBulletSpeed();
        player = GameObject.FindGameObjectWithTag("Player");
        // Replaces the inspector array with every object tagged Corner Spawn, which CornerWave
        // iterates.
        cornerSpawns = GameObject.FindGameObjectsWithTag("Corner Spawn");
    }

    void Spawn(string type, float speed) {
        InvokeRepeating(type, speed, speed);
    }

    void Cancel(string type) {
        CancelInvoke(type);
    }

    /// <summary>
    /// Public wrappers let other objects start or stop a named pattern on this spawner.
    /// </summary>
    public void RSpawn(string type, float speed) {
        Spawn(type, speed);
    }

    public void RCancel(string type) {
        Cancel(type);
    }

    // Update is called once per frame
    void Update () {
        if(playerHealth.IsDead())
        {
            Cancel(type);
        }
	}

    void IncCircle() {
        // Integer math: with numBullets 10 the ring has 36 degree spacing and turns 12 degrees per
        // volley. numBullets must not be zero.
        angle += 360 / numBullets / 3;
        int thetaIncrement = 360 / numBullets;
        for (int i = 0; i < numBullets; i++)
        {
            Quaternion ang = Quaternion.Euler(0f, (i * thetaIncrement + angle), 0f);
            Instantiate(bulletPrefab, transform.position, ang);
        }
    }

    void Vortex() {
        // One bullet per call; the 12 degree step per call traces a spiral.
        angle += 360 / numBullets / 3;
        int thetaIncrement = 360 / numBullets;
        Quaternion ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
    }

    void Vortex2() {
        angle += 360 / numBullets / 3;
        int thetaIncrement = 360 / numBullets;
        Quaternion ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
        ang = Quaternion.Euler(0f, (thetaIncrement + angle - 180), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
    }

    void Vortex3() {
        angle += 360 / numBullets / 3;
        int thetaIncrement = 360 / numBullets;
        Quaternion ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
        // angle keeps both 120 degree decrements, so the net change is 12 - 240 = -228 degrees per
        // call. For three evenly spaced shots this looks like a 12 degree turn.
        angle -= 360 / 3;
        ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
        angle -= 360 / 3;
        ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
    }
    void Vortex4() {
        angle += 360 / numBullets / 3;
        int thetaIncrement = 360 / numBullets;
        Quaternion ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
        // Four shots 60 degrees apart span 180 degrees, and angle nets 12 - 180 = -168 degrees per
        // call.
        angle -= 360 / 6;
        ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
        angle -= 360 / 6;
        ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
        angle -= 360 / 6;
        ang = Quaternion.Euler(0f, (thetaIncrement + angle), 0f);
        Instantiate(bulletPrefab, transform.position, ang);
    }

    void ShootAtPlayer() {
        Vector3 offset = player.transform.position - transform.position;
        // Aims at where the player is at the moment of firing.
        Quaternion direction = Quaternion.LookRotation(offset);
        Instantiate(bulletPrefab, transform.position, direction );
    }

    void ComboShoot() {
        angle += 360 / numBullets / 3;
        int thetaIncrement = 360 / numBullets;
        for (int i = 0; i < numBullets; i++)
        {
            Quaternion ang = Quaternion.Euler(0f, (i * thetaIncrement + angle), 0f);
            Instantiate(bulletPrefab, transform.position, ang);
        }


    }

    void CornerWave() {
        // angle is reset on each call, so every wave is the same: with numBullets 10, each corner
        // fires at 18, 36 and so on up to 180 degrees.
        angle = 0;
        int thetaIncrement = 180 / numBullets;
        angle += thetaIncrement;
        for (int j = 0; j < cornerSpawns.Length; j++)
        {
            for (int i = 0; i < numBullets; i++)
            {
                Quaternion ang = Quaternion.Euler(0f, (i * thetaIncrement + angle), 0f);
                Instantiate(bulletPrefab2, cornerSpawns[j].transform.position, ang);
            }
        }
    }

    /// <summary>
    /// Both methods only change statics. A running InvokeRepeating keeps its method and interval
    /// until it is restarted through Start or RSpawn.
    /// </summary>
    public static void ChangeType(string newType) {
        type = newType;
        Debug.Log("Changed type to " + type);
    }

    public static void ChangeSpeed(float newSpeed) {
        speed = newSpeed;
    }
}
