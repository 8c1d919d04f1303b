/*
 * Drives the player: the move handlers set a left or right flag that Update turns into horizontal
 * motion, and releasing a button starts StopMoving, which slows movementSpeed to zero and then
 * clears both flags. While a flag is set, MoveFX spawns a trail effect from the shared MainPool
 * every 0.15 s. Trigger contacts collect coins, gems and power-ups for score and raise powerLevel,
 * which picks the shot prefab that Shoot spawns, while enemy shots cost a life whenever hitable is
 * true. GameOver hides the player, disables its collider and blocks further input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class PlayerCollectScript : MonoBehaviour {
	
	public GUIText txt;
	public int score;
	
	/// <summary>
	/// Set to the start position in Start, then moved 18 units by each MoveLeft or MoveRight press.
	/// </summary>
	public Vector3 endspot = Vector3.zero;

	public Animator animator;

	public float movementSpeed;
	/// <summary>
	/// Index into shots: power-ups raise it up to shots.Length-1, and ShotPowerScript lowers it
	/// when the bar runs out.
	/// </summary>
	public int powerLevel;
	public GameObject[] shots;
	public GameObject shot;

	public GameObject coinParticles;

	public SpriteRenderer btn_L;
	public SpriteRenderer btn_R;
	public SpriteRenderer btn_A;

	public Sprite btn_L_idle;
	public Sprite btn_L_pressed;
	public Sprite btn_R_idle;
	public Sprite btn_R_pressed;
	public Sprite btn_A_idle;
	public Sprite btn_A_pressed;

	public GameObject scoreLabel100;
	public GameObject scoreLabel200;
	public GameObject scoreLabel500;
	public GameObject scoreLabel1000;

	public GameControllerScript gameController;
	public SoundControllerScript soundController;
	private bool moving = false;
	/// <summary>
	/// Shoot increments this and stops firing once it reaches 10.
	/// </summary>
	public int shotsActive = 0;
	public LifeBarScript lifeBar;
	public GameObject moveFX;
	public ShotPowerScript shotPower;
	public GameObject explosion;

	public bool gameOver;
	public ScoreScript scoreGO;

	private bool movingL = false;
	private bool movingR = false;
	private bool hitable = true;
	private bool isFlickering = false;

	public void Start () {
		animator = GetComponent<Animator>();
		endspot = transform.position;

		// Started by name so GameOver can stop it by name.
		StartCoroutine("MoveFX");
	}
	
	public void Update () {
		// At movementSpeed 1 the player covers 85 units per second, so crossing from -84 to 84
		// takes about 2 s. The bound is checked before the step, so one frame can carry it
		// slightly past the edge.
		if(movingL && transform.position.x > -84){
			var pos  = transform.position;
			pos.x -= 85*Time.deltaTime*movementSpeed;
			transform.position = pos; 
		} else if(movingR && transform.position.x < 84) {
			var pos = transform.position;
			pos.x += 85*Time.deltaTime*movementSpeed;
			transform.position = pos;
		}
	}

	/// <summary>
	/// Loops for the object's lifetime. It places each puff 3 units behind the player and mirrors
	/// it with x scale so it faces away from the motion.
	/// </summary>
	public IEnumerator MoveFX () {
		while(true){
			if(movingR){
				Transform smokeR = PoolManager.Pools["MainPool"].Spawn(moveFX.transform, new Vector3(transform.position.x - 3, transform.position.y + 4, transform.position.z), Quaternion.identity);
				Vector3 scaleR = smokeR.localScale;
				scaleR.x = 1;
				smokeR.localScale = scaleR;
			}
			else if(movingL){
				Transform smokeL = PoolManager.Pools["MainPool"].Spawn(moveFX.transform, new Vector3(transform.position.x + 3, transform.position.y + 4, transform.position.z), Quaternion.identity);
				Vector3 scaleL = smokeL.localScale;
				scaleL.x = -1;
				smokeL.localScale = scaleL;
			}

			yield return new WaitForSeconds(0.15f);
		}
	}
	
	public void OnTriggerEnter(Collider other) {
		// Each pickup plays its sound, spawns particles and a score label at the item, returns the
		// item to the pool and adds the matching score.
		if(other.tag == "coin"){
			soundController.CoinPickupSound();
			PoolManager.Pools["MainPool"].Spawn(coinParticles.transform, other.transform.position, Quaternion.identity);
			PoolManager.Pools["MainPool"].Spawn(scoreLabel100.transform, other.transform.position, Quaternion.identity);
			PoolManager.Pools["MainPool"].Despawn(other.transform);
			gameController.AddScore(100);
		}
		else if(other.tag == "gem"){
			soundController.GemPickupSound();
			PoolManager.Pools["MainPool"].Spawn(coinParticles.transform, other.transform.position, Quaternion.identity);
			PoolManager.Pools["MainPool"].Spawn(scoreLabel200.transform, other.transform.position, Quaternion.identity);
			PoolManager.Pools["MainPool"].Despawn(other.transform);
			gameController.AddScore(200);
		}
		else if(other.tag == "powerup"){
			// The sound is picked with the level from before this pickup.
			soundController.PowerUpSound(powerLevel);
			PoolManager.Pools["MainPool"].Spawn(coinParticles.transform, other.transform.position, Quaternion.identity);
			PoolManager.Pools["MainPool"].Spawn(scoreLabel500.transform, other.transform.position, Quaternion.identity);
			PoolManager.Pools["MainPool"].Despawn(other.transform);
			// At the top level the power-up still refills the bar and scores, but the level stays
			// put. With 3 shot prefabs, for example, powerLevel stops at 2.
			if(powerLevel < shots.Length-1){
				powerLevel++;
				shotPower.CollectedPowerUp(powerLevel);
				shotPower.StartDecreasing();
			}
			shotPower.FillPowerBar();
			gameController.AddScore(500);
		}
		else if(other.tag == "enemyShot" && hitable){
			StartCoroutine(lifeBar.MinusOneLife());			
			other.GetComponent<EnemyShotScript>().Despawn();
		}
	}

	/// <summary>
	/// Flicker runs 16 × 0.1 s = 1.6 s, slightly longer than the 1.5 s without hits.
	/// </summary>
	public IEnumerator Unhittable () {
		hitable = false;
		StartCoroutine("Flicker");
		yield return new WaitForSeconds(1.5f);
		hitable = true;
	}

	public IEnumerator Flicker () {
		isFlickering = true;
		// Even i hides the sprite and odd i shows it, so the last step (i = 15) leaves it visible.
		for(int i = 0; i <= 15; i++) {
		    if (i % 2 == 0)
		    	GetComponent<SpriteRenderer>().enabled = false;
		    else
		    	GetComponent<SpriteRenderer>().enabled = true;
		    yield return new WaitForSeconds(0.1f);
		}
		isFlickering = false;
	}

	public void Shoot () {
		if(!gameOver){
			btn_A.sprite = btn_A_pressed;
			if(shotsActive < 10){
				soundController.ShootSound();
	        	shotsActive++;
				// Spawns the prefab for the current powerLevel 14 units above the player.
				PoolManager.Pools["MainPool"].Spawn(shots[powerLevel].transform, new Vector3(transform.position.x, transform.position.y + 14, transform.position.z), Quaternion.identity);
			}
		}
	}

	public void MoveLeft () {
		if(!gameOver){

			// Switching direction cancels any pending slow-down and clears the opposite flag, so
			// both flags are never set together.
			if(movingR){
				StopCoroutine("StopMoving");
				movingR = false;
			}

			// Pressing the same direction again during the slow-down cancels it, and speed is
			// reset to 1 below either way.
			if(movingL){
				StopCoroutine("StopMoving");	
			}else{
				movingL = true;
			}
			movementSpeed = 1;
			soundController.MoveSound();
			btn_L.sprite = btn_L_pressed;
			moving = true;
			// Restarts the state from its beginning on every press (any layer, normalized time 0).
			animator.Play("munchy_munch", -1, 0);
			Vector3 scale = transform.localScale;
			// A negative x scale mirrors the sprite so it faces left.
			scale.x = -1;
			transform.localScale = scale;
			endspot.x -= 18;
		}
	}

	public void MoveRight () {
		if(!gameOver){

			if(movingL){
				StopCoroutine("StopMoving");
				movingL = false;
			}

			if(movingR){
				StopCoroutine("StopMoving");	
			}else{
				movingR = true;
			}

			movementSpeed = 1;
			soundController.MoveSound();
			btn_R.sprite = btn_R_pressed;
			moving = true;
			animator.Play("munchy_munch", -1, 0);
			Vector3 scale = transform.localScale;
			scale.x = 1;
			transform.localScale = scale;
			endspot.x += 18;
		}
	}
	
	/// <summary>
	/// Eases from startpos to endpos over the given seconds. Mathf.SmoothStep clamps t, so a last
	/// step past 1 still lands exactly on endpos.
	/// </summary>
	public IEnumerator SmoothLerp(Vector3 startpos, Vector3 endpos, float seconds) {
	    float t = 0.0f;
	    while (t <= 1.0f){
	        t += Time.deltaTime / seconds;
	        transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
	        yield return null;
	    }
	    moving = false;
	}

	public void ReleaseBtn_A () {
		btn_A.sprite = btn_A_idle;
	}

	public void ReleaseBtn_L () {
		// The direction flag stays set until the speed reaches zero, so the player glides to a
		// stop.
		StartCoroutine ("StopMoving");
		btn_L.sprite = btn_L_idle;
	}

	public void ReleaseBtn_R () {
		StartCoroutine ("StopMoving");
		btn_R.sprite = btn_R_idle;
	}

 	public IEnumerator StopMoving () {
 		// Speed drops 9 per second, so from 1 the glide lasts about 0.11 s.
 		while(movementSpeed > 0) {
 			movementSpeed -= 9*Time.deltaTime;
        	yield return null;
 		}
 		movementSpeed = 0;
 		movingR = false;
 		movingL = false;
	}

	public void GameOver () {
		if(isFlickering){
			StopCoroutine("Flicker");
			StopCoroutine("MoveFX");
		}
		// With the sprite hidden and the collider off, no more pickups or hits register, and
		// gameOver makes Shoot and the move handlers do nothing.
		GetComponent<SpriteRenderer>().enabled = false;
		collider.enabled = false;
		gameOver = true;
	}

	public void SetScore() {
		scoreGO.score = gameController.score;
		// Also passes the score by SendMessage to a SubmitScore method on the object tagged
		// GooglePlay.
		GameObject.FindGameObjectWithTag("GooglePlay").SendMessage("SubmitScore", gameController.score);
	}
}
