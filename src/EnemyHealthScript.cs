/*
 * Tracks an enemy's hit points and handles its death. A trigger from an object tagged "shot"
 * applies that shot's damage and removes the shot. On the final hit it reports the kill and score
 * and drops goodies, possibly a power-up, and a score label, then explodes back into the pool. The
 * spawned flag makes hits and explosions count only while the enemy is live.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames; // used for object pooling

public class EnemyHealthScript : MonoBehaviour {
	public int health = 1;
	public int scorePoints = 50;
	public GameObject powerUp;
	public int powerUpChance = 15;
	public int dropGoodieCount = 1;
	public GameObject goodie1;
	public GameObject goodie2;
	public GameObject scoreLabel;
	public GameObject explosion;
	GameControllerScript gameController;
	SoundControllerScript soundController;
	/// <summary>
	/// OnSpawned resets this to health, so pooled enemies start each life at full hit points.
	/// </summary>
	int actualHP = 1;
	float increasingSpeed = 20;
	bool moving;
	bool spawned;

	public void Awake(){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		soundController = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundControllerScript>();

	}

	public void OnTriggerEnter(Collider other){
		if (other.tag == "shot" && spawned){
			GotHit(other.GetComponent<ShotScript>().damage);
			other.GetComponent<ShotScript>().Destroy();
		}
			

	}
	public void GotHit(int damage){
		// Each surviving hit removes exactly one point. With health 3 and damage 1 it takes three
		// hits (3→2→1, then 1 > 1 fails). With damage 2 it takes two hits.
		if (actualHP > damage)
			actualHP--;
		else{
			gameController.EnemiesHitCounter();
			gameController.AddScore(scorePoints);
			// Each goodie is a fifty-fifty choice between goodie1 and goodie2.
			for (int i = 0; i<dropGoodieCount;i++)	
			if (Random.Range(0,2) == 0)	PoolManager.Pools["MainPool"].Spawn(goodie1.transform, transform.position, Quaternion.identity);
			else PoolManager.Pools["MainPool"].Spawn(goodie2.transform, transform.position, Quaternion.identity);
			// The integer Random.Range(0, 15) gives a 1 in 15 chance at the default powerUpChance.
			if (Random.Range(0,powerUpChance) == 0)	PoolManager.Pools["MainPool"].Spawn(powerUp.transform, transform.position, Quaternion.identity);
			gameController.EnemyKilled();
			PoolManager.Pools["MainPool"].Spawn(scoreLabel.transform, transform.position, Quaternion.identity);
			Destroy();
		}
	}
	public void Despawn(){
		PoolManager.Pools["MainPool"].Despawn(transform);	
	}
	public void Destroy(){
		// The guard means a second hit or call in the same frame cannot spawn a second explosion
		// or despawn twice.
		if (spawned){
			soundController.ExplodeSound();
			moving = false;
			PoolManager.Pools["MainPool"].Spawn(explosion.transform, transform.position, Quaternion.identity);
			spawned = false;
			PoolManager.Pools["MainPool"].Despawn(transform);	
		}
	}

	public IEnumerator OnSpawned() {
		spawned = true;
		actualHP = health;
		// spawned is already true, so the enemy can be hit during this 0.3-second delay, before
		// the drop sound plays.
		yield return new WaitForSeconds(0.3f);
		soundController.DropSound();
		moving = true;
	} 
}
