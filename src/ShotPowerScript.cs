/*
 * Shows and drains the shot power bar. A power-up sets the bar sprite for the new level, and
 * FillPowerBar restores its x scale to 27. A single coroutine then shrinks that scale every 0.1 s.
 * When the bar reaches zero, the level drops by one and is written back to the player, and the bar
 * refills. This repeats until level 0 ends the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class ShotPowerScript : MonoBehaviour {

	public GameObject powerBar;
	public float decreaseSpeed = 1;
	public PlayerCollectScript munchy;
	public int powerLevel;
	public Sprite[] barSprites;
	private bool isRunning = false;

	public void Start () {
		powerLevel = munchy.powerLevel;

	}

	public void StartDecreasing () {
		// isRunning stops a second call from starting a parallel loop that would drain the bar
		// twice as fast.
		if(!isRunning)
			StartCoroutine ("PowerBarCoroutine");
	}

	public void CollectedPowerUp (int newLevel) {
		powerLevel = newLevel;
		powerBar.GetComponent<SpriteRenderer>().sprite = barSprites[powerLevel];
	}

	public void FillPowerBar () {
		Vector3 fullScale = powerBar.transform.localScale;
		fullScale.x = 27;
		powerBar.transform.localScale = fullScale;
	}

	public IEnumerator PowerBarCoroutine () {
		isRunning = true;
		while(powerLevel > 0) {
			if(powerBar.transform.localScale.x > 0) {
				var scale = powerBar.transform.localScale;
				scale.x -= decreaseSpeed*Time.deltaTime;
				powerBar.transform.localScale = scale;
			} else {
				powerLevel--;
				munchy.powerLevel = powerLevel;
				Vector3 fullScale = powerBar.transform.localScale;
				fullScale.x = 27;
				powerBar.transform.localScale = fullScale;
				powerBar.GetComponent<SpriteRenderer>().sprite = barSprites[powerLevel];
			}
        	yield return new WaitForSeconds (0.1f);
		}
		isRunning = false;
	}
}
