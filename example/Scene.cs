// The host's part for the game scene, as loading it in the engine would do it: the prefabs (never
// set active), then the scene's objects, built inactive, wired and set active. Art and sounds are
// blank placeholders; colliders are boxes sized so that shots, enemies, pickups and the player meet.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Builds the whole game scene in its constructor and keeps the parts that the program and tests
/// read. Every object starts inactive, so no Awake runs while fields are still being wired. Only
/// objects made through SceneObject are set active at the end; prefabs and objects from Inactive
/// stay inactive. Start then runs on the first Host.Frame.
/// </summary>
public class Scene {
	public const float PlayerY = -45;

	public readonly GameControllerScript gameController;
	public readonly PlayerCollectScript player;
	public readonly SoundControllerScript soundController;
	public readonly LifeBarScript lifeBar;
	public readonly ShotPowerScript shotPower;
	public readonly GooglePlay googlePlay;
	public readonly ScoreScript scoreHolder;
	public readonly GameObject controllerContainer, gameOver, countDown, ground, cloud, spinner;
	/// <summary>
	/// Filled by SceneObject, in creation order, for the final activation loop.
	/// </summary>
	readonly List<GameObject> sceneObjects = new List<GameObject>();

	public Scene() {
		// This must come first because every new GameObject adds itself to Host.objects, so a
		// later reset would drop the objects built here.
		Host.Reset();
		// A new pool under the same name, so instances from an earlier scene are never handed out
		// again.
		PoolManager.Pools["MainPool"] = new SpawnPool();

		// Prefabs
		GameObject explosion = Effect(0.5f);
		explosion.AddComponent<ExplosionScript>();
		explosion.AddComponent<Animator>();
		// The number is each effect's waitTime in seconds. Effects get no collider, so they never
		// trigger.
		GameObject burst = Effect(0.3f), smoke = Effect(0.5f), coinParticles = Effect(0.5f), spawnFX = Effect(0.5f), splitter = Effect(0.5f);
		GameObject label50 = Effect(1), label100 = Effect(1), label200 = Effect(1), label500 = Effect(1), label1000 = Effect(1);

		// Box sizes decide hits: two boxes meet when twice the distance between centres is below
		// their summed sizes on both x and y. So a 3 by 3 enemy shot and the 14 by 14 player meet
		// once their centres are within 8.5 on each axis.
		GameObject enemyShot = Prefab("enemyShot", 3, 3);
		enemyShot.AddComponent<EnemyShotScript>();
		GameObject coin = Prefab("coin", 6, 6);
		coin.AddComponent<CoinScript>().endPosition = new Vector3(60, PlayerY, 0);
		GameObject gem = Prefab("gem", 6, 6);
		gem.AddComponent<GemScript>();
		// Built like the gem and told apart only by its "powerup" tag.
		GameObject powerUp = Prefab("powerup", 6, 6);
		powerUp.AddComponent<GemScript>();

		var shots = new GameObject[3];
		// Level 0 is a single shot of damage 1. Level 1 adds a left and a right shot. Level 2
		// keeps the side shots and gives the centre shot damage 2.
		for (int level = 0; level < shots.Length; level++) {
			ShotScript shot = PlayerShot();
			shot.damage = level < 2 ? 1 : 2;
			if (level > 0) {
				shot.hasAddedShot = true;
				// The side shots are their own prefabs, flagged by side and reached through the
				// centre shot's fields; their damage is not set here.
				ShotScript left = PlayerShot(), right = PlayerShot();
				left.isAddedShotL = true;
				right.isAddedShotR = true;
				shot.addedShotL = left.gameObject;
				shot.addedShotR = right.gameObject;
			}
			shots[level] = shot.gameObject;
		}

		GameObject smallEnemy = Prefab("enemy", 10, 10);
		smallEnemy.AddComponent<smallEnemyScript>().shot = enemyShot;
		Health(smallEnemy, 1, 50);

		GameObject fallingEnemy = Prefab("obstacle", 12, 12);
		// This obstacle uses EnemyScript with its own health of 2 rather than EnemyHealthScript,
		// and also carries a splitter.
		EnemyScript falling = fallingEnemy.AddComponent<EnemyScript>();
		falling.health = 2;
		falling.powerUp = powerUp;
		falling.goodie = coin;
		falling.scoreLabel = label50;
		falling.explosion = explosion;
		falling.breakable = true;
		falling.splitter = splitter;

		GameObject enemy1 = Prefab("enemy", 10, 10);
		enemy1.AddComponent<Animation>();
		MovingEnemyScript moving = enemy1.AddComponent<MovingEnemyScript>();
		moving.shot = enemyShot;
		moving.enemyName = "enemy";
		Health(enemy1, 1, 50);

		GameObject enemyOrange = Prefab("enemy", 16, 16);
		enemyOrange.AddComponent<EnemyOrangeScript>().shot = enemyShot;
		// The three large enemies share the 16 by 16 box and 5 hit points, and score 200, 300 and
		// 400.
		Health(enemyOrange, 5, 200);
		GameObject enemyGreen = Prefab("enemy", 16, 16);
		enemyGreen.AddComponent<EnemyGreenScript>().shot = enemyShot;
		Health(enemyGreen, 5, 300);
		GameObject enemyPurple = Prefab("enemy", 16, 16);
		enemyPurple.AddComponent<EnemyPurpleScript>().shot = enemyShot;
		Health(enemyPurple, 5, 400);

		// Scene objects
		GameObject camera = SceneObject("MainCamera", new Vector3(0, 0, -10));
		// The MainCamera tag is what Camera.main looks up. With orthographic size 60 and 1280 by
		// 720 pixels, ScreenToWorldPoint maps pixel 0,0 to about -106.7, -60 from this camera's x
		// and y.
		camera.AddComponent<Camera>();

		GameObject sound = SceneObject("SoundController", Vector3.zero);
		// The AudioSource records each clip given to PlayOneShot, so blank clips are still told
		// apart by reference.
		sound.AddComponent<AudioSource>();
		soundController = sound.AddComponent<SoundControllerScript>();
		soundController.shootSound = new AudioClip();
		soundController.moveSound = new AudioClip();
		soundController.impactSound = new AudioClip();
		soundController.coinPickupSound = new AudioClip();
		soundController.gemPickupSound = new AudioClip();
		soundController.explodeSound = new AudioClip();
		soundController.dropSound = new AudioClip();
		soundController.openDoorSound = new AudioClip();
		soundController.hitSound = new AudioClip();
		soundController.powerUpSounds = new[] { new AudioClip(), new AudioClip() };
		soundController.countDownSounds = new[] { new AudioClip(), new AudioClip() };

		googlePlay = SceneObject("GooglePlay", Vector3.zero).AddComponent<GooglePlay>();
		scoreHolder = SceneObject("Untagged", Vector3.zero).AddComponent<ScoreScript>();

		// Parent of the three buttons. Host.Doomed walks up parents, so destroying this container
		// also removes the buttons at the end of that frame.
		controllerContainer = SceneObject("Untagged", Vector3.zero);
		var hearts = new GameObject[3];
		for (int i = 0; i < hearts.Length; i++) {
			// Hearts sit 8 apart at y 52: x -80, -72 and -64.
			hearts[i] = SceneObject("Untagged", new Vector3(-80 + 8 * i, 52, 0));
			hearts[i].AddComponent<SpriteRenderer>().sprite = new Sprite();
		}
		GameObject scoreText = SceneObject("Untagged", new Vector3(80, 52, 0));
		scoreText.AddComponent<tk2dTextMesh>().text = "0";

		GameObject controller = SceneObject("GameController", new Vector3(0, 40, 0));
		gameController = controller.AddComponent<GameControllerScript>();
		gameController.smallEnemies = new[] { smallEnemy, fallingEnemy };
		gameController.spawnSmallEnemyFX = spawnFX;
		gameController.enemy1 = enemy1;
		gameController.enemyOrange = enemyOrange;
		gameController.enemyGreen = enemyGreen;
		gameController.enemyPurple = enemyPurple;
		gameController.controllerContainer = controllerContainer;
		// The backgrounds come from Inactive, so the final loop never sets them active.
		gameController.bgs = new[] { Inactive(), Inactive(), Inactive() };
		gameController.scoreText = scoreText.GetComponent<tk2dTextMesh>();
		gameController.hearts = hearts;
		gameController.soundController = soundController;

		GameObject whiteWall = SceneObject("Untagged", Vector3.zero);
		whiteWall.AddComponent<SpriteRenderer>().color = new Color { a = 0 };
		whiteWall.AddComponent<WhiteWallScript>();

		// The player's 14 by 14 box at y -45 spans -52 to -38, clear of the ground's top edge at
		// -56.
		GameObject munchy = SceneObject("Munchy", new Vector3(0, PlayerY, 0), 14, 14);
		munchy.AddComponent<SpriteRenderer>();
		munchy.AddComponent<Animator>();
		player = munchy.AddComponent<PlayerCollectScript>();

		gameOver = Inactive();
		lifeBar = SceneObject("Untagged", Vector3.zero).AddComponent<LifeBarScript>();
		lifeBar.heartSprites = hearts;
		lifeBar.testSprite = new Sprite();
		lifeBar.whiteWall = whiteWall.GetComponent<WhiteWallScript>();
		lifeBar.soundController = soundController;
		lifeBar.explosion = explosion;
		lifeBar.munchy = munchy;
		lifeBar.gameOver = gameOver;

		GameObject powerBar = SceneObject("Untagged", new Vector3(0, 52, 0));
		powerBar.AddComponent<SpriteRenderer>();
		powerBar.transform.localScale = new Vector3(27, 1, 1);
		shotPower = SceneObject("Untagged", Vector3.zero).AddComponent<ShotPowerScript>();
		shotPower.powerBar = powerBar;
		shotPower.munchy = player;
		shotPower.barSprites = new[] { new Sprite(), new Sprite(), new Sprite() };

		player.shots = shots;
		player.coinParticles = coinParticles;
		player.btn_L = Button();
		player.btn_R = Button();
		player.btn_A = Button();
		// The idle sprites are the buttons' own starting sprites; each pressed sprite is a
		// separate new one.
		player.btn_L_idle = player.btn_L.sprite;
		player.btn_R_idle = player.btn_R.sprite;
		player.btn_A_idle = player.btn_A.sprite;
		player.btn_L_pressed = new Sprite();
		player.btn_R_pressed = new Sprite();
		player.btn_A_pressed = new Sprite();
		player.scoreLabel100 = label100;
		player.scoreLabel200 = label200;
		player.scoreLabel500 = label500;
		player.scoreLabel1000 = label1000;
		player.gameController = gameController;
		player.soundController = soundController;
		player.lifeBar = lifeBar;
		player.moveFX = smoke;
		player.shotPower = shotPower;
		player.explosion = explosion;
		player.scoreGO = scoreHolder;

		// The ground box spans x -200 to 200 and y -64 to -56. A 3-high enemy shot reaches it once
		// its centre drops below -54.5.
		ground = SceneObject("Untagged", new Vector3(0, -60, 0), 400, 8);
		ground.AddComponent<GroundScript>().lifeBar = lifeBar;
		// A 6-high player shot meets this 10-high box once its centre passes y 102.
		SceneObject("Untagged", new Vector3(0, 110, 0), 400, 10).AddComponent<ShotCatcherScript>();
		// Overlap compares only x and y, so the z of 5 does not keep the cloud from meeting other
		// boxes.
		cloud = SceneObject("Untagged", new Vector3(0, 45, 5), 20, 10);
		cloud.AddComponent<CloudScript>();
		SceneObject("CloudCollider", new Vector3(-170, 45, 0), 4, 400);
		spinner = SceneObject("Untagged", new Vector3(60, 50, 5));
		spinner.AddComponent<rotate>();
		countDown = SceneObject("Untagged", Vector3.zero);
		countDown.AddComponent<CountDownScript>().gameController = gameController;

		// SetActive(true) wakes each behaviour here, after all wiring is done.
		foreach (GameObject gameObject in sceneObjects)
			gameObject.SetActive(true);

		// Each call makes a new 3 by 6 shot prefab, so every shot of every level is a separate
		// prefab.
		ShotScript PlayerShot() {
			ShotScript shot = Prefab("shot", 3, 6).AddComponent<ShotScript>();
			shot.speed = 120;
			shot.shotParticle = burst;
			return shot;
		}

		// Gives an enemy prefab its hit points and score, with the same coin, gem, power-up,
		// 50-point label and explosion each time.
		void Health(GameObject enemy, int health, int points) {
			EnemyHealthScript script = enemy.AddComponent<EnemyHealthScript>();
			script.health = health;
			script.scorePoints = points;
			script.goodie1 = coin;
			script.goodie2 = gem;
			script.powerUp = powerUp;
			script.scoreLabel = label50;
			script.explosion = explosion;
		}

		SpriteRenderer Button() {
			SpriteRenderer button = SceneObject("Untagged", Vector3.zero).AddComponent<SpriteRenderer>();
			button.transform.parent = controllerContainer.transform;
			button.sprite = new Sprite();
			return button;
		}
	}

	/// <summary>A prefab: built inactive and never set active; the pool copies it.</summary>
	public static GameObject Prefab(string tag, float width = 0, float height = 0) {
		// Starting inactive matters: Attach wakes a behaviour at once only on an active object.
		GameObject prefab = Inactive();
		prefab.tag = tag;
		// A width of 0 leaves the object without a collider.
		if (width > 0)
			prefab.AddComponent<Collider>().size = new Vector3(width, height, 0);
		return prefab;
	}

	/// <summary>A pooled effect or score label that goes back after waitTime.</summary>
	public static GameObject Effect(float waitTime) {
		GameObject effect = Prefab("Untagged");
		effect.AddComponent<ParticlesDespawnScript>().waitTime = waitTime;
		return effect;
	}

	static GameObject Inactive() {
		var gameObject = new GameObject();
		// The constructor registers the object in Host.objects as active; this turns it off before
		// any component is attached.
		gameObject.SetActive(false);
		return gameObject;
	}

	GameObject SceneObject(string tag, Vector3 position, float width = 0, float height = 0) {
		GameObject gameObject = Prefab(tag, width, height);
		gameObject.transform.position = position;
		sceneObjects.Add(gameObject);
		return gameObject;
	}
}
