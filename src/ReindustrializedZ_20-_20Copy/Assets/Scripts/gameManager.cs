/*
 * Runs the round loop through static flags shared with other scripts. When enemyDead is true,
 * Update awards 1000 points and schedules SpawnNextEnemy after spawnDelay. That method cancels its
 * own repeat, so it runs once per enemy, spawns one enemy and advances the bullet spawners'
 * pattern and interval. enemyManager sets the flag again through EnemyDestroyed. Player death
 * loads Scene1.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameManager : MonoBehaviour {
    /// <summary>
    /// Starts at -1000 because the first Update sees enemyDead true and adds 1000, so the display
    /// shows 0.
    /// </summary>
    private int score = -1000;
    public GameObject spawnPt;
    public GameObject enemy1;
    public Text scoreDisplay;
    public float spawnDelay = 3.2f;
    public GameObject enemySpawn;
    private GameObject enemy;
    private static bool enemyDead = true;
    private static bool gameOver;
    private static float bulletSpeed;
    private int enemyCount;
    private static gameManager current;

    // Use this for initialization
    void Start () {
        gameOver = false;
        enemyDead = true;
        bulletSpeed = 0.08f;
        // Statics survive scene loads, so the pattern is reset to its first type here.
        spawnBullets.type = "Vortex";
        current = this;

    }

    // Update is called once per frame
    void Update () {
        if (playerHealth.IsDead())
        {
            gameOver = true;
        }
        if (gameOver)
        {
            gameOver = false;
            Application.LoadLevel("Scene1");
        }
        if (enemyDead)
        {
            enemyDead = false;
            InvokeRepeating("SpawnNextEnemy", spawnDelay, spawnDelay);
            score = score + 1000;
            scoreDisplay.text = "Score: " + score;
        }

    }

    public static void ScoreAdd(int num)
    {
        current.AddToScore(num);
    }

    public static bool GameOver()
    {
        return gameOver;
    }

    public static void EnemyDestroyed() {
        enemyDead = true;
    }

    public static bool IsEnemyDead() {
        return enemyDead;
    }

    void SpawnNextEnemy() {
        enemyDead = false;
        enemyCount++;
        Instantiate(enemy1, enemySpawn.transform.position, enemySpawn.transform.rotation);
        Cancel("SpawnNextEnemy");
        enemy = GameObject.FindGameObjectWithTag("enemy");
        if (enemyCount == 2)
        {
            spawnBullets.ChangeType("Vortex2");
        }
        if (enemyCount == 3)
        {
            spawnBullets.ChangeType("Vortex3");
        }
        if (enemyCount == 4)
        {
            spawnBullets.ChangeType("Vortex4");
        }
        if (enemyCount >= 5)
        {
            spawnBullets.ChangeType("IncCircle");
            // From the fifth enemy the value is doubled before use and cut by 0.8 after, so it
            // grows by 1.6 each enemy.
            bulletSpeed *= 2;
        }
        // Each enemy's interval is passed first and then shrunk: 0.08 for the first enemy, 0.064
        // for the second, 0.0512 for the third.
        spawnBullets.ChangeSpeed(bulletSpeed);
        bulletSpeed *= 0.8f;

	}

    void Cancel(string name) {
        CancelInvoke(name);
    }

    void AddToScore(int num) {
        score += num;
        scoreDisplay.text = "Score: " + score;
    }

    public static float GetBulletSpeed()
    {
        return bulletSpeed;
    }
}
