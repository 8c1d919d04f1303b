/*
 * Checks the round flow run by GameControllerScript: the countdown, the timed drops of small
 * enemies, the big-enemy waves, how their gaps shrink, and the stored kill total. Tests either
 * advance time with Host.Run and count active objects, or call the controller's methods and
 * coroutines directly to set up a state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {

	/// <summary>
	/// Summing the four big-enemy script types counts any wave's enemies, whichever kind it spawns.
	/// </summary>
	int BigEnemies() => Active<MovingEnemyScript>().Count + Active<EnemyOrangeScript>().Count
		+ Active<EnemyGreenScript>().Count + Active<EnemyPurpleScript>().Count;

	[Fact]
	public void TheRoundStartsWithOneBackgroundAPinnedControlBarAndTheCountdown() {
		Assert.Single(game.bgs, background => background.active);
		Host.Frame();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0.5f, Camera.main.transform.position.x);
		Assert.Equal(-60, scene.controllerContainer.transform.position.y, 3);
		Assert.Equal(-90, scene.controllerContainer.transform.position.z);

		// The bar is moved away to show it is put back to -60 within a second.
		scene.controllerContainer.transform.position = Vector3.zero;
		Host.Run(1);
		Assert.Equal(-60, scene.controllerContainer.transform.position.y, 3);
		// The first small enemy drops at four seconds, and the countdown object is removed by
		// then.
		Host.Run(2.9f);
		Assert.Equal(0, game.smallSpawnedCounter);
		Host.Run(0.1f);
		Assert.Equal(1, game.smallSpawnedCounter);
		Assert.DoesNotContain(scene.countDown, Host.objects);

		Host.Run(7);
		// About eleven seconds in, a moved bar is no longer put back, so the pinning only lasts
		// the early part of the round.
		scene.controllerContainer.transform.position = Vector3.zero;
		Host.Run(2);
		Assert.Equal(0, scene.controllerContainer.transform.position.y);
	}

	[Fact]
	public void TheCountdownSoundsBeepThenStartTheGameAndGo() {
		// A bare countdown object is built by hand so its sound and start messages can be sent
		// directly.
		var countDown = new GameObject();
		var sounds = countDown.AddComponent<CountDownSoundsScript>();
		sounds.soundController = scene.soundController;
		sounds.gameController = game;
		countDown.SendMessage("Sound123");
		countDown.SendMessage("SoundGO");
		Assert.Equal(scene.soundController.countDownSounds, Played);

		countDown.SendMessage("StartGame");
		Assert.Equal(1, game.smallSpawnedCounter);
		Host.Frame();
		Assert.DoesNotContain(countDown, Host.objects);
	}

	[Fact]
	public void SmallEnemiesDropWithTheirEffectEverySpawnTimeSmall() {
		Host.Run(4);
		Host.Frame();
		// One dropped enemy may carry either small-enemy script, and its drop effect sits at the
		// same x and y.
		Transform dropped = Active<MonoBehaviour>().Single(e => e is smallEnemyScript || e is EnemyScript).transform;
		Transform effect = Assert.Single(Active<ParticlesDespawnScript>()).transform;
		Assert.Equal((dropped.position.x, dropped.position.y), (effect.position.x, effect.position.y));

		// The next drop comes about three seconds later, between 2.9 and 3.1.
		Host.Run(2.9f);
		Assert.Equal(1, game.smallSpawnedCounter);
		Host.Run(0.2f);
		Assert.Equal(2, game.smallSpawnedCounter);
	}

	[Fact]
	public void TheDropGapShrinksEveryTenthDropDownToItsFloor() {
		// The tenth drop cuts the gap by 0.1, from 3 to 2.9, and resets the counter; at the 0.2
		// floor there is no cut and the counter runs on to 10.
		game.smallSpawnedCounter = 9;
		game.DropSmallEnemies();
		Assert.Equal(2.9f, game.spawnTimeSmall, 3);
		Assert.Equal(0, game.smallSpawnedCounter);

		game.spawnTimeSmall = 0.2f;
		game.smallSpawnedCounter = 9;
		game.DropSmallEnemies();
		Assert.Equal(0.2f, game.spawnTimeSmall);
		Assert.Equal(10, game.smallSpawnedCounter);
	}

	[Fact]
	public void BigWavesStartTenSecondsInAndFollowOneAnother() {
		// Big waves begin between 13.9 and 14.1 seconds, about ten seconds after the first small
		// drop at four.
		Host.Run(13.9f);
		Assert.Equal(0, BigEnemies());
		Host.Run(0.2f);
		Assert.NotEqual(0, BigEnemies());
		Host.Run(4);
		// Four seconds of waves have cut the wave gap below 2.
		Assert.True(game.spawnTime < 2);
	}

	[Fact]
	public void WaveOneIsTenMovingEnemiesWithOneAnimationAndTheOthersOneBigEnemyAtASide() {
		// Wave 1 brings in its moving enemies one at a time: nine by three seconds, ten by 3.2,
		// all sharing one of four animation names.
		game.StartCoroutine(game.CreateEnemies(1));
		Host.Run(3);
		Assert.Equal(9, BigEnemies());
		Host.Run(0.2f);
		var animations = Active<Animation>().Select(a => a.playing).Distinct().ToList();
		Assert.Equal(10, BigEnemies());
		Assert.Contains(Assert.Single(animations), new[] { "enemy1", "enemy2", "enemy3", "enemy4" });

		Transform moving = Active<MovingEnemyScript>()[0].transform;
		// A moving enemy's shot spawns at that enemy's x.
		moving.gameObject.SendMessage("Shoot");
		Assert.Equal(moving.position.x, Assert.Single(Active<EnemyShotScript>()).transform.position.x);

		for (int wave = 2; wave <= 4; wave++)
			game.StartCoroutine(game.CreateEnemies(wave));
		// Waves 2 to 4 each place their one big enemy 105 units to either side.
		foreach (MonoBehaviour enemy in new MonoBehaviour[] { Active<EnemyOrangeScript>().Single(), Active<EnemyGreenScript>().Single(), Active<EnemyPurpleScript>().Single() })
			Assert.Equal(105, System.Math.Abs(enemy.transform.position.x), 0);
	}

	[Fact]
	public void EachWaveAndEveryFourthHitCutTheWaveGapWhileAboveTheMinimum() {
		// Starting a wave leaves the gap at 1.95, and four hits take 0.1 more to reach 1.85.
		game.StartCoroutine(game.CreateEnemies(2));
		Assert.Equal(1.95f, game.spawnTime, 3);
		for (int i = 0; i < 4; i++)
			game.EnemiesHitCounter();
		Assert.Equal(1.85f, game.spawnTime, 3);

		// At the minimum neither a wave nor hits cut the gap further.
		game.spawnTime = game.minSpawnTime;
		game.StartCoroutine(game.CreateEnemies(3));
		for (int i = 0; i < 4; i++)
			game.EnemiesHitCounter();
		Assert.Equal(game.minSpawnTime, game.spawnTime);
	}

	[Fact]
	public void KillsAddToTheStoredTotalAndEachMilestoneIsReportedOnce() {
		// 99 stored plus 2 kills gives 101, passing 100, so kills_100 is reported.
		CryptoPlayerPrefs.SetInt("enemyKillCount", 99);
		Host.Frame();
		game.enemyKillCount = 2;
		game.SaveKillCount();
		Assert.Equal(new[] { "kills_100" }, scene.googlePlay.achievements);
		Assert.Equal(101, CryptoPlayerPrefs.GetInt("enemyKillCount", 0));

		// A second Scene plays another round over the same saved prefs; 101 plus 500 gives 601,
		// which reports only kills_500, not kills_100 again.
		var nextRound = new Scene();
		Host.Frame();
		nextRound.gameController.enemyKillCount = 500;
		nextRound.gameController.SaveKillCount();
		Assert.Equal(new[] { "kills_500" }, nextRound.googlePlay.achievements);
		Assert.Equal(601, CryptoPlayerPrefs.GetInt("enemyKillCount", 0));
	}
}
