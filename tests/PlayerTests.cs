/*
 * Checks the player's controls, pickups and hits by sending button messages to the player object
 * and advancing the clock with Host, then reading positions, sprites, played clips, the score and
 * the saved prefs. Most tests run one Host.Frame first so the scene's start-up has run before
 * anything is pressed. Pickups and enemy shots are spawned from the MainPool at Scene.PlayerY so
 * they touch the player on the next frame. Power level, bar scale and lives are set directly to
 * reach each edge case without playing up to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest {

	/// <summary>
	/// Read fresh on every use, so comparing positions across runs needs a stored copy, as with
	/// stopped below.
	/// </summary>
	float X => player.transform.position.x;
	/// <summary>
	/// A lost life shows testSprite on the heart whose index equals the lives left, so Heart(2)
	/// changes at 2 lives and Heart(0) at 0.
	/// </summary>
	SpriteRenderer Heart(int i) => scene.lifeBar.heartSprites[i].GetComponent<SpriteRenderer>();

	[Fact]
	public void ThePlayerMovesAt85UnitsASecondWithinItsBoundsAndEasesToAStop() {
		Host.Frame();
		Press("MoveLeft");
		Assert.Same(player.btn_L_pressed, player.btn_L.sprite);
		Assert.Equal(new[] { scene.soundController.moveSound }, Played);
		Assert.Equal("munchy_munch", player.GetComponent<Animator>().playing);
		Assert.Equal(-1, player.transform.localScale.x);
		// At 85 units a second, half a second left of the start at 0 gives -42.5, checked to one
		// decimal.
		Host.Run(0.5f);
		Assert.Equal(-42.5f, X, 1);
		var puffs = Active<ParticlesDespawnScript>();
		// Half a second of movement leaves three dust puffs, each mirrored the same way as the
		// player.
		Assert.Equal(3, puffs.Count);
		Assert.All(puffs, puff => Assert.Equal(-1, puff.transform.localScale.x));

		Press("ReleaseBtn_L");
		Assert.Same(player.btn_L_idle, player.btn_L.sprite);
		// After release the player coasts a few more units instead of stopping dead, so it ends
		// between -48 and -43, and another half second must not move it.
		Host.Run(0.5f);
		float stopped = X;
		Assert.InRange(stopped, -48, -43);
		Host.Run(0.5f);
		Assert.Equal(stopped, X);

		Press("MoveRight");
		// Two seconds at 85 a second from about -45 would pass 120, so landing between 84 and 85.5
		// shows the right bound holding it.
		Host.Run(2);
		Assert.InRange(X, 84, 85.5f);
		Assert.Equal(1, player.transform.localScale.x);
	}

	[Fact]
	public void ShotsSpawnAboveThePlayerSidesGlideAsideAndTheCatcherHandsThemBack() {
		Host.Frame();
		Press("Shoot");
		Assert.Same(player.btn_A_pressed, player.btn_A.sprite);
		Assert.Equal(new[] { scene.soundController.shootSound }, Played);
		// A level-0 press fires one shot, placed 14 units above the player.
		Assert.Equal(Scene.PlayerY + 14, Assert.Single(Active<ShotScript>()).transform.position.y);
		Press("ReleaseBtn_A");
		Assert.Same(player.btn_A_idle, player.btn_A.sprite);

		player.powerLevel = 1;
		Press("Shoot");
		Host.Run(0.4f);
		// The first shot is still up at x 0, and the level-1 volley adds a centre shot and two
		// side shots that have glided to -10 and 10. shotsActive is 2 because it counts presses,
		// not bullets. Rounding to two places absorbs float error.
		Assert.Equal(new[] { -10f, 0, 0, 10 }, Active<ShotScript>().Select(s => (float)System.Math.Round(s.transform.position.x, 2)).OrderBy(x => x));
		Assert.Equal(2, player.shotsActive);
		Host.Run(2);
		Assert.Empty(Active<ShotScript>());
		Assert.Equal(0, player.shotsActive);
	}

	[Fact]
	public void AtMostTenShotsAreCountedUntilOneGoesBack() {
		Host.Frame();
		// Twelve presses give ten shots: the count stops at 10 and the extra presses fire nothing
		// until shots come back.
		for (int i = 0; i < 12; i++)
			Press("Shoot");
		Assert.Equal(10, player.shotsActive);
		Assert.Equal(10, Active<ShotScript>().Count);
		Host.Run(2);
		Press("Shoot");
		Assert.Equal(1, player.shotsActive);
	}

	[Fact]
	public void CoinsGemsAndPowerUpsAreCollectedForTheirPoints() {
		Host.Frame();
		// The bar is shrunk first so the power-up's refill to 27 can be seen.
		scene.shotPower.powerBar.transform.localScale = new Vector3(10, 1, 1);
		Spawn(Coin, 0, Scene.PlayerY);
		Host.Frame();
		Spawn(Gem, 0, Scene.PlayerY);
		Host.Frame();
		Spawn(PowerUp, 0, Scene.PlayerY);
		Host.Frame();
		var sounds = scene.soundController;
		Assert.Equal(new[] { sounds.coinPickupSound, sounds.gemPickupSound, sounds.powerUpSounds[0] }, Played);
		// 800 is the sum of the coin, the gem and the power-up.
		Assert.Equal("800", ScoreText);
		Assert.Equal(0, Tagged("coin") + Tagged("gem") + Tagged("powerup"));
		// The three pickups leave six particle effects between them, and none of the pickups stays
		// active.
		Assert.Equal(6, Active<ParticlesDespawnScript>().Count);
		Assert.Equal(1, player.powerLevel);
		Assert.Equal(1, scene.shotPower.powerLevel);
		Assert.Same(scene.shotPower.barSprites[1], scene.shotPower.powerBar.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(27, scene.shotPower.powerBar.transform.localScale.x, 1);
		Host.Run(0.5f);
		// The refilled bar drains again as time passes.
		Assert.True(scene.shotPower.powerBar.transform.localScale.x < 27);
	}

	[Fact]
	public void APowerUpAtTheLastShotTypeKeepsTheLevelButStillScoresAndRefills() {
		Host.Frame();
		// Level 2 is the last shot type, so the power-up leaves the level there while still adding
		// 500 and refilling the bar to 27.
		player.powerLevel = 2;
		scene.shotPower.powerBar.transform.localScale = new Vector3(5, 1, 1);
		Spawn(PowerUp, 0, Scene.PlayerY);
		Host.Frame();
		Assert.Equal(2, player.powerLevel);
		Assert.Equal("500", ScoreText);
		Assert.Equal(27, scene.shotPower.powerBar.transform.localScale.x);
	}

	[Fact]
	public void ACoinArcsToItsLandingSpotAndGoesBackAfterThreeSecondsWhileGemsFall() {
		// With the collider off the coin is not collected and can finish its arc.
		player.collider.enabled = false;
		Transform coin = Spawn(Coin, 0, 20), gem = Spawn(Gem, 30, 20);
		Host.Run(1);
		// After one second the coin is still above the halfway point between 20 and PlayerY, so it
		// arcs rather than falling straight, while the gem has already dropped to y 0.
		Assert.True(coin.position.y > 20 + (Scene.PlayerY - 20) / 2);
		Assert.Equal(0, gem.position.y, 1);
		Host.Run(1.1f);
		// The coin lands at PlayerY by 2.1 seconds, inside -72 to 72, and is gone back to the pool
		// by 3.1 seconds.
		Assert.Equal(Scene.PlayerY, coin.position.y);
		Assert.InRange(coin.position.x, -72, 72);
		Host.Run(1);
		Assert.False(coin.gameObject.active);
	}

	[Fact]
	public void AnEmptyBarDropsThePowerLevelAndRefillsWithThatLevelsSprite() {
		Host.Frame();
		Spawn(PowerUp, 0, Scene.PlayerY);
		Host.Frame();
		// A nearly empty bar runs out within 0.3 seconds; level 1 drops to 0 and the bar refills
		// with the level-0 sprite, and at level 0 it then holds at 27.
		scene.shotPower.powerBar.transform.localScale = new Vector3(0.01f, 1, 1);
		Host.Run(0.3f);
		Assert.Equal(0, player.powerLevel);
		Assert.Equal(0, scene.shotPower.powerLevel);
		Assert.Equal(27, scene.shotPower.powerBar.transform.localScale.x);
		Assert.Same(scene.shotPower.barSprites[0], scene.shotPower.powerBar.GetComponent<SpriteRenderer>().sprite);
		Host.Run(1);
		Assert.Equal(27, scene.shotPower.powerBar.transform.localScale.x);
	}

	[Fact]
	public void AHitCostsALifeFlashesTheWallAndGivesOneAndAHalfSecondsWithoutHits() {
		Host.Frame();
		// A shot at the player costs a life, plays the hit clip, flashes the white wall, hides the
		// player's sprite and removes the shot.
		Spawn(EnemyShot, 0, Scene.PlayerY);
		Host.Frame();
		Assert.Equal(2, scene.lifeBar.lives);
		Assert.Equal(new[] { scene.soundController.hitSound }, Played);
		Assert.Same(scene.lifeBar.testSprite, Heart(2).sprite);
		Assert.True(scene.lifeBar.whiteWall.GetComponent<SpriteRenderer>().color.a > 0.9f);
		Assert.False(player.GetComponent<SpriteRenderer>().enabled);
		Assert.Empty(Active<EnemyShotScript>());

		Host.Run(0.3f);
		Assert.Equal(0, scene.lifeBar.whiteWall.GetComponent<SpriteRenderer>().color.a);
		// Inside the hit window a shot passes through and stays active without costing a life.
		Transform passing = Spawn(EnemyShot, 0, Scene.PlayerY);
		Host.Frame();
		Assert.Equal(2, scene.lifeBar.lives);
		Assert.True(passing.gameObject.active);

		// 0.3 plus 1.2 seconds makes the 1.5 second window, after which the sprite is back and a
		// shot hits again.
		Host.Run(1.2f);
		Assert.True(player.GetComponent<SpriteRenderer>().enabled);
		Spawn(EnemyShot, 0, Scene.PlayerY);
		Host.Frame();
		Assert.Equal(1, scene.lifeBar.lives);
	}

	[Fact]
	public void TheLastLifeEndsTheRoundAndHandsOnTheScoreAndKills() {
		Host.Frame();
		// With one life left this hit ends the round.
		scene.lifeBar.lives = 1;
		game.AddScore(300);
		game.enemyKillCount = 4;
		Spawn(EnemyShot, 0, Scene.PlayerY);
		Host.Frame();
		Assert.Equal(0, scene.lifeBar.lives);
		Assert.Same(scene.lifeBar.testSprite, Heart(0).sprite);
		Assert.False(player.GetComponent<SpriteRenderer>().enabled);
		Assert.False(player.collider.enabled);
		Assert.Single(Active<ExplosionScript>());

		// The game-over panel appears between 0.4 and 0.6 seconds after the hit, and the score
		// scene loads between 2.4 and 2.6 seconds.
		Host.Run(0.4f);
		Assert.False(scene.gameOver.active);
		Host.Run(0.2f);
		Assert.True(scene.gameOver.active);
		Host.Run(1.8f);
		Assert.Null(Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("scoreScene", Application.loadedLevelName);
		// The score reaches the score holder and the posted scores, and the kill count is stored
		// in the saved prefs.
		Assert.Equal(300, scene.scoreHolder.score);
		Assert.Equal(new[] { 300 }, scene.googlePlay.scores);
		Assert.Equal(4, CryptoPlayerPrefs.GetInt("enemyKillCount", 0));
	}

	[Fact]
	public void AfterGameOverTheButtonsNeitherMoveNorShoot() {
		Host.Frame();
		// After the GameOver message the buttons move nothing, fire nothing and play no clip.
		Press("GameOver");
		Press("MoveLeft");
		Press("Shoot");
		Host.Run(0.5f);
		Assert.Equal(0, X);
		Assert.Empty(Active<ShotScript>());
		Assert.Empty(Played);
	}
}
