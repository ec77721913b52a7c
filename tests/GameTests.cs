/*
 * Drives the shared static engine through whole frames with Scenes.Play and checks the game's
 * rules from outside: spawning, firing patterns, damage, pickups, death and restart. Each test
 * starts from a freshly loaded scene0 that has run one frame. Until steps one frame at a time
 * until a condition holds. Kill brings the enemy down to one hit's worth of health and fires until
 * it is gone. Calls groups newly fired enemy bullets by the frame that fired them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so one collection: the engine's scene is static, as in Unity.
public class GameTests
{
	/// <summary>
	/// Enemy bullets already counted; it lives as long as the test, so across several Calls a
	/// bullet is reported only in the first frame it is seen.
	/// </summary>
	readonly HashSet<GameObject> seen = new HashSet<GameObject>();

	/// <summary>
	/// xUnit makes a new instance for each test and Load clears every object, so each test starts
	/// on a fresh scene0; the one frame runs every Start before the test looks at anything.
	/// </summary>
	public GameTests()
	{
		Scenes.Register();
		Engine.Load("scene0");
		Scenes.Play("1");
	}

	static GameObject Enemy => GameObject.FindGameObjectWithTag("enemy");

	/// <summary>
	/// The condition is checked before each frame, so nothing runs when it already holds. 6000
	/// frames at 1/60 s is 100 seconds of game time. The held input is sent again each frame
	/// because Play replaces it on every line.
	/// </summary>
	static void Until(Func<bool> done, string held = "")
	{
		for (int frame = 0; !done(); frame++)
		{
			Assert.True(frame < 6000, "timed out");
			Scenes.Play("1 " + held);
		}
	}

	/// <summary>
	/// Leaves the enemy with exactly one hit's worth of health, then holds Fire1 until it is gone.
	/// </summary>
	static void Kill()
	{
		Until(() => Enemy != null);
		var enemy = Enemy.GetComponent<enemyManager>();
		enemy.health = enemy.damage;
		Until(() => Enemy == null, "Fire1");
	}

	// The enemy bullets fired in each of the coming frames that fire any, as the bullets of each call.
	List<GameObject[]> Calls(int frames)
	{
		// Bullets already in flight are marked first, so only ones fired during these frames
		// count.
		seen.UnionWith(GameObject.FindGameObjectsWithTag("enemyBullet"));
		var calls = new List<GameObject[]>();
		for (int frame = 0; frame < frames; frame++)
		{
			Scenes.Play("1");
			// HashSet.Add returns true only for a bullet not yet seen, so this both filters and
			// records.
			var fired = GameObject.FindGameObjectsWithTag("enemyBullet").Where(seen.Add).ToArray();
			if (fired.Length > 0)
				calls.Add(fired);
		}
		return calls;
	}

	List<GameObject[]> AssertCalls(int bullets)
	{
		// 30 frames is half a second; every frame that fires must fire the same number of bullets.
		var calls = Calls(30);
		Assert.NotEmpty(calls);
		Assert.All(calls, call => Assert.Equal(bullets, call.Length));
		return calls;
	}

	[Fact]
	public void GameStartsAndAfterSpawnDelayTheEnemyFiresVortex()
	{
		Assert.Equal("Score: 0", Scenes.Find<Text>().text);
		Assert.Equal(1, Scenes.Find<Scrollbar>().size);
		// With the constructor's frame this makes 192 frames without an enemy; the 193rd brings it
		// in.
		Scenes.Play("191");
		Assert.Null(Enemy);
		Scenes.Play("1");
		Assert.NotNull(Enemy);
		float z = Enemy.transform.position.z;
		AssertCalls(1);
		Assert.Equal(z - Enemy.GetComponent<enemyManager>().moveDistance, Enemy.transform.position.z);
	}

	[Fact]
	public void Fire1ShootsForwardAndEachHitDamagesTheEnemy()
	{
		// tier is static, so it is set back before anything else runs and not left for later
		// tests.
		playerInventory.tier = 1;
		Scenes.Play("5 Fire1");
		playerInventory.tier = 0;
		Assert.Empty(GameObject.FindGameObjectsWithTag("playerBullet"));
		Until(() => Enemy != null);
		var enemy = Enemy.GetComponent<enemyManager>();
		Scenes.Play("30 Fire1"); // half a second at shootSpeed 10 a second
		var bullet = GameObject.FindGameObjectsWithTag("playerBullet");
		Assert.Equal(5, bullet.Length);
		float z = bullet[0].transform.position.z;
		Scenes.Play("1");
		Assert.True(bullet[0].transform.position.z > z);
		Until(() => GameObject.FindGameObjectWithTag("playerBullet") == null);
		// Five bullets, each costing damage; compared to three decimals to allow for float
		// rounding.
		Assert.Equal(100 - 5 * enemy.damage, enemy.health, 3);
	}

	[Fact]
	public void KilledEnemyDropsAPickupScoresAndTheNextFiresTheNextPattern()
	{
		Scenes.Find<playerHealth>().damage = 0;
		Until(() => Enemy != null);
		Scenes.Play("30");
		var at = Enemy.transform.position;
		string score = Scenes.Find<Text>().text;
		Kill();
		Scenes.Play("1");
		Assert.Equal("Score: " + (int.Parse(score.Split(' ')[1]) + 1000), Scenes.Find<Text>().text);
		var pickup = GameObject.FindGameObjectWithTag("pickup").transform.position;
		Assert.Equal(at.x, pickup.x);
		Assert.Equal(at.z, pickup.z, 1);
		Until(() => Enemy != null);
		AssertCalls(2);
		Kill();
		Kill();
		Kill();
		Until(() => Enemy != null);
		AssertCalls(Enemy.GetComponent<spawnBullets>().numBullets);
	}

	[Fact]
	public void EnemyBulletsDamageThePlayerAndTheHealthBarShowsIt()
	{
		Until(() => playerHealth.health < 100);
		Assert.Equal(100 - Scenes.Find<playerHealth>().damage, playerHealth.health);
		Scenes.Play("1");
		Assert.Equal(0.9f, Scenes.Find<Scrollbar>().size);
	}

	[Fact]
	public void HealthPickupRestoresFullHealth()
	{
		Until(() => playerHealth.health < 100);
		Kill();
		Until(() => GameObject.FindGameObjectWithTag("pickup") == null, "Vertical=-0.1");
		Assert.Equal(100, playerHealth.health);
	}

	[Fact]
	public void DeathStopsTheGameAndJumpStartsANewOne()
	{
		Until(() => Enemy != null);
		var player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<playerHealth>().damage = 100;
		GameObject.Destroy(Scenes.Find<gameManager>().gameObject); // keeps the dead game's scene
		Until(playerHealth.IsDead);
		var at = player.transform.position;
		// Thirty frames of movement and fire after death must change nothing.
		Scenes.Play("30 Fire1 Horizontal=0.1");
		Assert.Equal(at, player.transform.position);
		Assert.Empty(GameObject.FindGameObjectsWithTag("playerBullet"));
		Assert.Empty(Calls(30));

		Engine.Load("scene0");
		Kill();
		Until(() => Enemy != null);
		GameObject.FindGameObjectWithTag("Player").GetComponent<playerHealth>().damage = 100;
		Until(() => Engine.Scene == "Scene1");
		Scenes.Play("30");
		Assert.Equal("Scene1", Engine.Scene);
		// Load runs at the end of the Jump frame, so the next frame is the new game's first and
		// its score reads 0.
		Scenes.Play("1 Jump");
		Assert.Contains("scene0 Score: 0 ", Scenes.Play("1"));
		Until(() => Enemy != null);
		AssertCalls(1);
	}

	[Fact]
	public void SpawnerFiresEachPatternOnDemand()
	{
		Scenes.Find<playerHealth>().damage = 0;
		spawnBullets.ChangeType("ComboShoot");
		Until(() => Enemy != null);
		var spawner = Enemy.GetComponent<spawnBullets>();
		AssertCalls(spawner.numBullets);
		spawner.RCancel("ComboShoot");
		Assert.Empty(Calls(30));
		// Moves the player off x 0, so the aim checked at the end has a sideways part and its x/z
		// ratio is not trivially 0.
		Scenes.Play("5 Horizontal=-0.1");
		GameObject[] fired = null;
		foreach (var (type, bullets) in new[] { ("Vortex", 1), ("Vortex2", 2), ("Vortex3", 3), ("Vortex4", 4), ("IncCircle", 10), ("CornerWave", 40), ("ShootAtPlayer", 1) })
		{
			spawner.RSpawn(type, 0.1f);
			fired = AssertCalls(bullets)[0];
			spawner.RCancel(type);
			if (type == "CornerWave")
			{
				// Groups by the signs of x and z, one group per corner, and each corner needs 10
				// bullets.
				var corners = fired.GroupBy(bullet => (Math.Sign(bullet.transform.position.x), Math.Sign(bullet.transform.position.z)));
				Assert.Equal(new[] { 10, 10, 10, 10 }, corners.Select(corner => corner.Count()));
				Assert.All(fired, bullet => Assert.Equal(5, bullet.GetComponent<bulletMove>().bulletSpeed));
			}
		}
		var aim = GameObject.FindGameObjectWithTag("Player").transform.position - spawner.transform.position;
		// The x/z ratio compares directions whatever their length; shot.z below 0 means the shot
		// heads toward the player, who starts at z -15 below the enemy.
		var shot = fired[0].transform.rotation * Vector3.forward;
		Assert.Equal(aim.x / aim.z, shot.x / shot.z, 3);
		Assert.True(shot.z < 0);
	}

	[Fact]
	public void InstructionsStartMovingBackAfterTwoSeconds()
	{
		var instructions = GameObject.FindGameObjectWithTag("instructions").transform;
		// With the constructor's frame this is 120 frames, two seconds at 1/60 s, and the
		// instructions have not moved yet; two frames more and they have.
		Scenes.Play("119");
		Assert.Equal(0, instructions.position.z);
		Scenes.Play("2");
		Assert.True(instructions.position.z < 0);
	}

	[Fact]
	public void PointPickupHomesInOnThePlayerAndAddsItsPoints()
	{
		int points = Scenes.Find<pointPickupManager>().points;
		Until(() => GameObject.FindGameObjectWithTag("pointPickup") == null);
		Assert.Equal("Score: " + points, Scenes.Find<Text>().text);
	}

	[Fact]
	public void PlayerStaysWithinBoundsAndComesBack()
	{
		var player = GameObject.FindGameObjectWithTag("Player").transform;
		var move = Scenes.Find<playerMove>();
		Scenes.Play("30 Horizontal=0.3 Vertical=0.3");
		Assert.InRange(player.position.x, -move.xBound, 3 - move.xBound);
		Assert.InRange(player.position.z, -move.zBound, 3 - move.zBound);
		Scenes.Play("30 Horizontal=-0.3 Vertical=-0.3");
		Assert.InRange(player.position.x, move.xBound - 3, move.xBound);
		Assert.InRange(player.position.z, move.zBound - 3, move.zBound);
	}

	[Fact]
	public void MissedPickupAndInstructionsLeaveAtTheWall()
	{
		Scenes.Find<playerHealth>().damage = 0;
		Kill();
		Scenes.Play("5 Horizontal=-0.1");
		var pickup = GameObject.FindGameObjectWithTag("pickup").transform;
		Until(() => GameObject.FindGameObjectWithTag("pickup") == null);
		// Past -19 means the pickup went beyond the player's z of -15 toward the end wall at -21.
		Assert.True(pickup.position.z < -19);
		Assert.Null(GameObject.FindGameObjectWithTag("instructions"));
	}
}
