/*
 * Moves a pooled enemy over 1.5 seconds to a random spot. It hovers there for five seconds, then
 * glides off to the right and despawns. A separate Shooting loop starts at spawn and fires a
 * four-shot fan every 0.9 seconds while spawned stays true. That comes to roughly nine volleys
 * over the seven and a half seconds of its life.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames; // used for object pooling


public class EnemyOrangeScript : MonoBehaviour {
	public Vector3 endspot;
	public GameObject shot;
	bool spawned;

	public void OnSpawned(){
		spawned = true;
		// The minimum height is 25 here, against 50 for the green enemy's first spot, and z keeps
		// its set value.
		endspot.y = Random.Range(25,100);
		endspot.x = Random.Range(-75,75);
		StartCoroutine(SmoothLerp(transform.position,endspot ,1.5f));
		// Shooting runs alongside the movement, so shots are fired during the glide as well.
		StartCoroutine("Shooting");
	}
	
	public void OnDespawned(){
		spawned = false;
	}
	public IEnumerator SmoothLerp(Vector3 startpos, Vector3 endpos, float seconds)
	{
		float t= 0;
		while(t<=1.0f)
		{
			t += Time.deltaTime/seconds;
			transform.position = Vector3.Lerp (startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
			yield return null;
		}
		// Arriving ends the glide, and the enemy hovers for five seconds before its exit.
		yield return new WaitForSeconds(5);
		LastMove();
	}
	public void LastMove(){
		endspot.y = Random.Range(0,150);
		// An x of 150..199 lies past the -75..74 range of the first move.
		endspot.x = Random.Range(150,200);
		StartCoroutine(SmoothLerpFinal(transform.position,endspot ,1));
	}
	public IEnumerator SmoothLerpFinal(Vector3 startpos, Vector3 endpos, float seconds)
	{
		float t= 0;
		while(t<=1.0f)
		{
			t += Time.deltaTime/seconds;
			transform.position = Vector3.Lerp (startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
			yield return null;
		}
		// Despawning triggers OnDespawned, which clears spawned so the shooting loop stops.
		PoolManager.Pools["MainPool"].Despawn(transform);
	}


   
	public IEnumerator Shooting(){
		// spawned is checked only after each 0.9-second wait, so a volley already fired is not
		// taken back.
		while (spawned){
			// Each of the four shots starts 10 units below the enemy at z = 0 and heads down.
			// Their x parts are -0.75, -0.25, 0.25 and 0.75.
			Transform spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
			spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(-.75f,-1,0);
			
			spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
			spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(-.25f,-1,0);
			
			spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
			spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(.25f,-1,0);
			
			spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
			spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(.75f,-1,0);
			yield return new WaitForSeconds(.9f);
		}
	}
}
