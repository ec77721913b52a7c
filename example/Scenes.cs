// The game's two scenes, built from its scripts as boxes with no art, and the input lines that play them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Builders are looked up by exact, case-sensitive name, so "scene0" and "Scene1" must match
	/// what Engine.Load and Application.LoadLevel are given. "Scene1" holds one empty object
	/// carrying an endGameManager.
	/// </summary>
	public static void Register()
	{
		Engine.Register("scene0", Game);
		Engine.Register("Scene1", () => new GameObject().AddComponent<endGameManager>());
	}

	// An input line: the frames to run, then the buttons held and the axis values (AXIS=VALUE) for them.
	public static string Play(string line)
	{
		// For "5 Fire1 Horizontal=0.1" the first word gives five frames, Fire1 becomes the only
		// held button and Horizontal reads 0.1. Both sets are replaced on every line, so any input
		// that is not repeated is released.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Input.buttons = words.Skip(1).Where(w => !w.Contains('=')).ToHashSet();
		Input.axes = words.Skip(1).Where(w => w.Contains('=')).Select(w => w.Split('='))
			.ToDictionary(w => w[0], w => float.Parse(w[1], CultureInfo.InvariantCulture));
		// A count of zero or less runs no frame but still reports the state.
		for (int i = int.Parse(words[0]); i > 0; i--)
			Engine.Frame();
		var tags = Engine.Objects.GroupBy(o => o.tag).Select(g => g.Key + "=" + g.Count());
		return FormattableString.Invariant($"frame {Engine.Frames} {Engine.Scene} {Find<Text>()?.text} health {Find<Scrollbar>()?.size} ")
			+ $"player {GameObject.FindGameObjectWithTag("Player")?.transform.position} {string.Join(" ", tags)}";
	}

	/// <summary>
	/// Prefabs never enter Engine.Objects, so this finds the first component of type T on a live
	/// object, in creation order.
	/// </summary>
	public static T Find<T>() where T : MonoBehaviour => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	/// <summary>
	/// Height is always 1. A width of 0 gives no collision box, which keeps the spawn markers below
	/// out of every collision.
	/// </summary>
	static GameObject Box(string tag, float x, float z, float width = 1, float depth = 1, bool inScene = true)
	{
		var box = new GameObject(tag, inScene) { size = new Vector3(width, 1, depth) };
		box.transform.position = new Vector3(x, 0, z);
		return box;
	}

	/// <summary>
	/// Square and kept out of the scene, so it is neither updated nor found until Instantiate
	/// copies it.
	/// </summary>
	static GameObject Prefab(string tag, float width = 1) => Box(tag, 0, 0, width, width, false);

	static GameObject EnemyBullet(int speed, GameObject pointPickup)
	{
		var bullet = Prefab("enemyBullet", 0.5f);
		var move = bullet.AddComponent<bulletMove>();
		move.bulletSpeed = speed;
		move.pointPickupPrefab = pointPickup;
		bullet.AddComponent<roundBulletMove>();
		return bullet;
	}

	static void Game()
	{
		var pointPickup = Prefab("pointPickup");
		pointPickup.AddComponent<pointPickupManager>();
		var pickup = Prefab("pickup");
		pickup.AddComponent<pickupManager>();
		var enemy = Prefab("enemy", 2);
		enemy.AddComponent<enemyManager>().pickup = pickup;
		var spawner = enemy.AddComponent<spawnBullets>();
		spawner.bulletPrefab = EnemyBullet(10, pointPickup);
		spawner.bulletPrefab2 = EnemyBullet(5, pointPickup);
		var playerBullet = Prefab("playerBullet", 0.5f);
		playerBullet.AddComponent<playerBulletMove>().bulletSpeed = 30;

		// The same marker at (0, -15) goes to both playerMove and gameManager.
		var spawn = Box("Untagged", 0, -15, 0, 0);
		var player = Box("Player", 0, -15);
		player.AddComponent<playerMove>().spawn = spawn;
		player.AddComponent<playerShoot>().bulletPrefab = playerBullet;
		var healthBar = new GameObject().AddComponent<Scrollbar>();
		healthBar.gameObject.AddComponent<healthBarScript>();
		player.AddComponent<playerHealth>().HealthBar = healthBar;
		player.AddComponent<playerInventory>();

		var manager = new GameObject().AddComponent<gameManager>();
		manager.scoreDisplay = new GameObject().AddComponent<Text>();
		manager.enemy1 = enemy;
		manager.enemySpawn = Box("Untagged", 0, 15, 0, 0);
		manager.spawnPt = spawn;

		// walls just outside playerMove's bounds (10, 20), and the corners' spawns inside them
		foreach (int side in new[] { -1, 1 })
		{
			// Side walls at x ±11 are 44 deep, reaching z ±22; end walls at z ±21 are 24 wide,
			// reaching x ±12, so the walls meet at the corners.
			Box("Wall", side * 11, 0, 1, 44);
			Box("Wall", 0, side * 21, 24, 1);
			Box("Corner Spawn", side * 9, 19, 0, 0);
			Box("Corner Spawn", side * 9, -19, 0, 0);
		}
		Box("instructions", 0, 0, 4, 1).AddComponent<instructionsMove>();
		new GameObject().AddComponent<gameOverDestroySelf>();
		// A point pickup already in the scene at (5, 0), not a prefab.
		Box("pointPickup", 5, 0).AddComponent<pointPickupManager>();
	}
}
