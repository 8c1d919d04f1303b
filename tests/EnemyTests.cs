/*
 * Runs enemy prefabs and shots through Host frames and checks their movement, pool reuse, scoring,
 * drops, sounds and firing schedules. Times are game seconds at 60 frames each, so a Host.Run of
 * 0.25 s is 15 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest {

	[Fact]
	public void EnemyShotsTravelAlongTheirVectorAndTheGroundReturnsThemAndObstacles() {
		// At speed 40 along 1, -1, each frame moves 2/3 of a unit on both axes. So 15 frames take
		// the shot from 30, -40 to 40, -50.
		Transform shot = Spawn(EnemyShot, 30, -40);
		shot.GetComponent<EnemyShotScript>().travelVector = new Vector3(1, -1, 0);
		Host.Run(0.25f);
		Assert.Equal(40, shot.position.x, 1);
		Assert.Equal(-50, shot.position.y, 1);
		Host.Run(0.25f);
		// The next 15 frames carry it toward -60, into the ground's box, and it goes back to the
		// pool.
		Assert.False(shot.gameObject.active);
		// The pool hands back the same free instance, and OnSpawned has reset its vector to
		// straight down.
		Assert.Same(shot, Spawn(EnemyShot, 0, 0));
		Assert.Equal(-1, shot.GetComponent<EnemyShotScript>().travelVector.y);
		Assert.Equal(0, shot.GetComponent<EnemyShotScript>().travelVector.x);

		// At y -52 the 12-high obstacle already overlaps the ground centred at -60, since twice
		// the gap of 8 is below 8 plus 12.
		Transform obstacle = Spawn(FallingEnemy, 50, -52);
		Host.Run(0.4f);
		Assert.False(obstacle.gameObject.active);
	}

	[Fact]
	public void TheLastHitScoresCountsDropsGoodiesAndExplodesTheEnemy() {
		// One frame first so the scene's behaviours have had their Start.
		Host.Frame();
		Transform enemy = Spawn(SmallEnemy, 0, -20);
		// With the chance at 1, the kill must drop exactly the one power-up asserted below.
		enemy.GetComponent<EnemyHealthScript>().powerUpChance = 1;
		Press("Shoot");
		Host.Run(0.2f);
		Assert.False(enemy.gameObject.active);
		Assert.Equal("50", ScoreText);
		Assert.Equal(1, game.enemiesHit);
		Assert.Equal(1, game.enemyKillCount);
		Assert.Equal(1, Tagged("coin") + Tagged("gem"));
		Assert.Equal(1, Tagged("powerup"));
		Assert.Single(Active<ExplosionScript>());
		Assert.Equal(3, Active<ParticlesDespawnScript>().Count);
		var sounds = scene.soundController;
		Assert.Equal(new[] { sounds.shootSound, sounds.explodeSound, sounds.impactSound }, Played);
		Assert.Empty(Active<ShotScript>());
		Assert.Equal(0, player.shotsActive);
	}

	[Fact]
	public void AFallingEnemyIsKnockedBackThenLeavesItsSplitter() {
		Host.Frame();
		Transform enemy = Spawn(FallingEnemy, 0, -20);
		Press("Shoot");
		Host.Run(0.15f);
		Assert.Equal(-17.5f, enemy.position.y, 2);
		Assert.True(enemy.gameObject.active);
		Assert.Equal("0", ScoreText);

		Press("Shoot");
		Host.Run(0.1f);
		Assert.False(enemy.gameObject.active);
		Assert.Equal("50", ScoreText);
		Assert.Equal(0, game.enemyKillCount);
		var leftBehind = Active<ParticlesDespawnScript>().Where(p => p.transform.position.y == enemy.position.y);
		Assert.Equal(3, leftBehind.Count());
	}

	[Fact]
	public void ASecondDestroyInTheSameFrameDoesNothing() {
		var enemy = Spawn(FallingEnemy, 0, 0).GetComponent<EnemyScript>();
		enemy.Destroy();
		enemy.Destroy();
		Assert.Single(Active<ExplosionScript>());
		Assert.Equal(new[] { scene.soundController.explodeSound }, Played);
	}

	[Fact]
	public void AShotOnAnEnemyThatIsNotOutDoesNothing() {
		var enemy = Spawn(SmallEnemy, 0, 0).GetComponent<EnemyHealthScript>();
		enemy.Destroy();
		Transform shot = Spawn(player.shots[0], 0, 0);
		enemy.OnTriggerEnter(shot.GetComponent<Collider>());
		Assert.Equal("0", ScoreText);
		Assert.True(shot.gameObject.active);
	}

	[Fact]
	public void AFallingEnemyHoldsThenFallsWithTheDropSound() {
		Transform enemy = Spawn(FallingEnemy, 50, 50);
		// For the first 0.25 s the enemy holds its height silently; the drop sound comes within
		// the next 0.55 s.
		Host.Run(0.25f);
		Assert.Equal(50, enemy.position.y);
		Assert.Empty(Played);
		Host.Run(0.55f);
		Assert.Equal(new[] { scene.soundController.dropSound }, Played);
		Assert.Equal(40, enemy.position.y, 0);
	}

	[Fact]
	public void SmallEnemiesBounceSinkAndFireEveryThreeSeconds() {
		KeepEveryEnemyShot();
		Transform enemy = Spawn(SmallEnemy, 70, 0);
		float left = 0, right = 0;
		// 1200 frames are 20 s. Left and right start at 0, so they record the farthest x reached
		// each way. Seven shots in 20 s fit one every three seconds.
		for (int frame = 0; frame < 60 * 20; frame++) {
			Host.Frame();
			left = System.Math.Min(left, enemy.position.x);
			right = System.Math.Max(right, enemy.position.x);
		}
		Assert.InRange(left, -76, -75);
		Assert.InRange(right, 75, 76);
		Assert.Equal(-30, enemy.position.y, 0);
		Assert.Equal(7, Active<EnemyShotScript>().Count);
	}

	[Fact]
	public void OrangeFliesInFiresFourEveryPointNineSecondsThenLeavesRight() {
		Transform orange = Spawn(game.enemyOrange, -105, 60);
		// The first volley of four is out the moment Orange spawns. The counts of 8 after 1.6 s
		// and 12 after 1.9 s follow the 0.9 s spacing.
		Assert.Equal(new[] { -.75f, -.25f, .25f, .75f }, Active<EnemyShotScript>().Select(s => s.travelVector.x));
		Host.Run(1.6f);
		Assert.InRange(orange.position.x, -75, 74);
		Assert.InRange(orange.position.y, 25, 99);
		Assert.Equal(8, Active<EnemyShotScript>().Count);
		Host.Run(0.3f);
		Assert.Equal(12, Active<EnemyShotScript>().Count);
		Host.Run(5.5f);
		Assert.True(orange.gameObject.active);
		Host.Run(0.5f);
		Assert.False(orange.gameObject.active);
		Assert.InRange(orange.position.x, 150, 199);
	}

	[Fact]
	public void GreenMakesThreeMovesWithAFiveShotVolleyAfterEachThenLeavesRight() {
		Transform green = Spawn(game.enemyGreen, 105, 60);
		Host.Run(1.1f);
		Assert.InRange(green.position.x, -75, 74);
		Assert.Equal(new[] { -.75f, -.3f, .3f, .75f, 0 }, Active<EnemyShotScript>().Select(s => s.travelVector.x));
		Host.Run(7);
		Assert.False(green.gameObject.active);
		Assert.Equal(3, green.GetComponent<EnemyGreenScript>().moveCount);
		Assert.InRange(green.position.x, 150, 199);
	}

	[Fact]
	public void PurpleMakesThreeMovesWithThirteenShotsAfterEachAndDoesSoAgainWhenThePoolBringsItBack() {
		KeepEveryEnemyShot();
		Transform purple = Spawn(game.enemyPurple, 105, 60);
		Host.Run(6.3f);
		// One volley of 13 after each of three moves gives 39. The reused instance starts over and
		// has fired once more, for 40, within 1.5 s.
		Assert.Equal(13, Active<EnemyShotScript>().Count);
		Host.Run(17);
		Assert.False(purple.gameObject.active);
		Assert.Equal(39, Active<EnemyShotScript>().Count);
		Assert.InRange(purple.position.x, -200, -150);

		Assert.Same(purple, Spawn(game.enemyPurple, 105, 60));
		Host.Run(1.5f);
		Assert.InRange(purple.position.x, -75, 74);
		Assert.Equal(40, Active<EnemyShotScript>().Count);
	}
}
