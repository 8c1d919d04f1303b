/*
 * Flies a pooled coin from wherever it spawns to a random x along an arched path, then returns it
 * to the pool three seconds after spawning. OnSpawned starts both coroutines at once, and they run
 * independently of each other.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames; // used for object pooling

public class CoinScript : MonoBehaviour{
	
	public Vector3 startPosition = new Vector3(-60,0,0);
	public Vector3 endPosition = new Vector3(60,0,0);
	public Vector3 bending = Vector3.up;
	public float timeToTravel = 2f;
	public int[] landingXPositions;
	
		
	public IEnumerator MoveToPosition(){
		float timeStamp = Time.time;
		startPosition = transform.position;
		while (Time.time < (timeStamp + timeToTravel)) {
			Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, (Time.time - timeStamp) / timeToTravel);
			// Sin over 0..π adds zero at both ends and the full bending halfway. With bending =
			// up, the coin is 1 unit higher at the midpoint.
			currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
			currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
			currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
			transform.position = currentPos;
			yield return null;
		}
		transform.position = endPosition;
	}
	
	public void OnSpawned() {
		// The integer Random.Range excludes its maximum, so x lands in -72..72. The y and z values
		// keep their set values.
		endPosition.x = Random.Range(-72, 73);
		StartCoroutine(MoveToPosition());
		StartCoroutine(WaitAndDestroy());
	}
	
	public IEnumerator WaitAndDestroy(){
		yield return new WaitForSeconds(3);
		PoolManager.Pools["MainPool"].Despawn(transform);
	}
}
