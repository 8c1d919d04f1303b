/*
 * A pool-spawned enemy that patrols between x = -75 and 75 and sinks 2 units per second until it
 * reaches y = -30. It fires a pooled shot every 3 seconds for as long as it stays spawned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class smallEnemyScript : MonoBehaviour {

	public bool spawned;
	public GameObject shot;
	public float speed = 10;
	private bool moveRight = true;

	public void Update () {
		// Direction flips only past the edges, so each frame's step may carry the enemy slightly
		// beyond ±75.
		if(transform.position.x < -75) {
			moveRight = true;
		}

		if(transform.position.x > 75) {
			moveRight = false;
		}

		if(moveRight) {
			var pos  = transform.position;
			pos.x += speed*Time.deltaTime;
			transform.position = pos; 
		} else {
			var pos = transform.position;
			pos.x -= speed*Time.deltaTime;
			transform.position = pos;
		}

		if(transform.position.y > -30) {
			var pos = transform.position;
			pos.y -= 2*Time.deltaTime;
			transform.position = pos; 
		}
	}

	/// <summary>
	/// Runs on spawn from the pool: picks a random direction and a speed from 20 to 36.6. A random
	/// delay of up to 0.3 s keeps enemies spawned together from firing in sync.
	/// </summary>
	public IEnumerator OnSpawned() {
		if(UnityEngine.Random.Range(0, 2) == 0)
			moveRight = true;
		else
			moveRight = false;
		
		spawned = true;
		speed = UnityEngine.Random.Range(20.0f, 36.6f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.3f));
		StartCoroutine("Shooting");
	}

	public void OnDespawned() {
		// Clearing spawned ends the Shooting loop after its current 3 s wait.
		spawned = false;
	}

	public void Shoot () {
		PoolManager.Pools["MainPool"].Spawn(shot.transform, transform.position, Quaternion.identity);
	}

	public IEnumerator Shooting() {
		while(spawned){
			Shoot ();
			yield return new WaitForSeconds(3);
		}
	}
}
