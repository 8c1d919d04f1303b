/*
 * Checks the scene's decoration and helpers: drifting clouds and the spinner, explosions and
 * particle effects going back to the pool, the logo handing over to a pop-up, the white wall's
 * fade, and the clip each sound call plays.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest {

	/// <summary>
	/// Records whether the logo sent it the StartUp message.
	/// </summary>
	class PopUp : MonoBehaviour {
		public bool startedUp;
		void StartUp() => startedUp = true;
	}

	[Fact]
	public void CloudsDriftLeftAndWrapWhileTheSpinnerTurns() {
		// After one second the cloud is at -20 and the spinner at 50 degrees; by 8.5 seconds the
		// cloud has wrapped round to between 150 and 170.
		Host.Run(1);
		Assert.Equal(-20, scene.cloud.transform.position.x, 1);
		Assert.Equal(50, scene.spinner.transform.eulerAngles.z, 1);
		Host.Run(7.5f);
		Assert.InRange(scene.cloud.transform.position.x, 150, 170);
	}

	[Fact]
	public void ExplosionsFlipAndPlayEitherAnimationAndEffectsGoBackAfterWaitTimeOrOnTheirDespawnCall() {
		var flips = new HashSet<float>();
		var animations = new HashSet<string>();
		// Thirty spawns are enough for both flips and both animation names to turn up.
		for (int i = 0; i < 30; i++) {
			Transform explosion = Spawn(scene.lifeBar.explosion, 0, 0);
			flips.Add(explosion.localScale.x);
			animations.Add(explosion.GetComponent<Animator>().playing);
			PoolManager.Pools["MainPool"].Despawn(explosion);
		}
		Assert.Equal(new[] { -1f, 1f }, flips.OrderBy(x => x));
		Assert.Equal(new[] { "expl", "expl2" }, animations.OrderBy(a => a));

		Transform timed = Spawn(scene.lifeBar.explosion, 0, 0);
		GameObject animated = Scene.Effect(0.5f);
		// With despawnedByAnim set, the effect ignores its 0.5 second wait and goes back only on
		// the Despawn message, while the timed explosion is gone by 0.6.
		animated.GetComponent<ParticlesDespawnScript>().despawnedByAnim = true;
		Transform label = Spawn(animated, 0, 0);
		Host.Run(0.6f);
		Assert.False(timed.gameObject.active);
		Assert.True(label.gameObject.active);
		label.gameObject.SendMessage("Despawn");
		Assert.False(label.gameObject.active);
	}

	[Fact]
	public void TheLogoStartsThePopUpAndRemovesItsParentAFrameLater() {
		var parent = new GameObject();
		var logo = new GameObject();
		logo.transform.parent = parent.transform;
		var popUp = new GameObject().AddComponent<PopUp>();
		logo.AddComponent<logoScript>().popUpGO = popUp.gameObject;
		logo.SendMessage("ActivateOtherGO");
		Assert.True(popUp.startedUp);
		Assert.Contains(parent, Host.objects);
		Host.Frame();
		Assert.DoesNotContain(parent, Host.objects);
		Assert.DoesNotContain(logo, Host.objects);
	}

	[Fact]
	public void FadeBlackRisesToOpaqueThenTheWallFadesToClear() {
		SpriteRenderer wall = scene.lifeBar.whiteWall.GetComponent<SpriteRenderer>();
		scene.lifeBar.whiteWall.gameObject.SendMessage("FadeBlack");
		var alphas = new List<float> { wall.color.a };
		for (int frame = 0; frame < 40; frame++) {
			Host.Frame();
			alphas.Add(wall.color.a);
		}
		// Alpha must rise without dipping from under 0.1 to its peak over 0.9.
		int top = alphas.IndexOf(alphas.Max());
		Assert.True(alphas[0] < 0.1f && alphas[top] > 0.9f);
		Assert.Equal(alphas.Take(top + 1).OrderBy(a => a), alphas.Take(top + 1));
		// Negative alphas during the fade count as zero for the order check, but the last frame
		// must be exactly zero and some frame must fall between 0.1 and 0.9.
		var fading = alphas.Skip(top).Select(a => System.Math.Max(a, 0)).ToList();
		Assert.Equal(fading.OrderByDescending(a => a), fading);
		Assert.Contains(fading, a => a > 0.1f && a < 0.9f);
		Assert.Equal(0, alphas.Last());
	}

	[Fact]
	public void EachSoundPlaysItsClipAndAPowerUpLevelWithoutAClipPlaysNothing() {
		SoundControllerScript sounds = scene.soundController;
		sounds.MoveSound();
		sounds.ShootSound();
		sounds.ImpactSound();
		sounds.CoinPickupSound();
		sounds.GemPickupSound();
		sounds.ExplodeSound();
		sounds.DropSound();
		sounds.OpenDoorSound();
		// PowerUpSound(1) plays powerUpSounds[1], while PowerUpSound(2) plays nothing, so twelve
		// calls give eleven clips.
		sounds.PowerUpSound(1);
		sounds.PowerUpSound(2);
		sounds.CountDown(0);
		sounds.HitSound();
		Assert.Equal(new[] { sounds.moveSound, sounds.shootSound, sounds.impactSound, sounds.coinPickupSound,
			sounds.gemPickupSound, sounds.explodeSound, sounds.dropSound, sounds.openDoorSound, sounds.powerUpSounds[1],
			sounds.countDownSounds[0], sounds.hitSound }, Played);
	}
}
