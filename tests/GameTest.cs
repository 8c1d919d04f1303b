using System.Collections.Generic;
using System.IO;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets the game scene as the example builds it, and saved settings of its own.</summary>
public abstract class GameTest {
	protected readonly Scene scene = new Scene();
	protected GameControllerScript game => scene.gameController;
	protected PlayerCollectScript player => scene.player;
	protected List<AudioClip> Played => scene.soundController.audio.played;
	protected string ScoreText => game.scoreText.text;

	protected GameTest() {
		CryptoPlayerPrefs.path = Path.Combine(Path.GetTempPath(), "shooter-tests-prefs.txt");
		File.Delete(CryptoPlayerPrefs.path);
	}

	protected void Press(string button) => player.gameObject.SendMessage(button);

	protected static List<T> Active<T>() where T : Component =>
		Host.objects.Where(o => o.active).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

	protected static int Tagged(string tag) => Host.objects.Count(o => o.active && o.tag == tag);

	protected static Transform Spawn(GameObject prefab, float x, float y) =>
		PoolManager.Pools["MainPool"].Spawn(prefab.transform, new Vector3(x, y, 0), Quaternion.identity);

	protected GameObject SmallEnemy => game.smallEnemies[0];
	protected GameObject FallingEnemy => game.smallEnemies[1];
	protected GameObject EnemyShot => SmallEnemy.GetComponent<smallEnemyScript>().shot;
	protected GameObject Coin => SmallEnemy.GetComponent<EnemyHealthScript>().goodie1;
	protected GameObject Gem => SmallEnemy.GetComponent<EnemyHealthScript>().goodie2;
	protected GameObject PowerUp => SmallEnemy.GetComponent<EnemyHealthScript>().powerUp;

	/// <summary>No round starts, and enemy shots miss the player and the ground, so every shot fired stays out.</summary>
	protected void KeepEveryEnemyShot() {
		Object.Destroy(scene.countDown);
		scene.ground.SetActive(false);
		player.collider.enabled = false;
	}
}
