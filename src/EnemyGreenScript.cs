/*
 * Drives a pooled enemy through a chain of coroutines. It glides to a random spot, fires a
 * five-shot fan and waits a second, and it repeats this until the third volley. After that it
 * glides off to the right and despawns. Each step starts the next one, so moveCount, which
 * OnSpawned resets, is the only thing that ends the cycle.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames; // used for object pooling

public class EnemyGreenScript : MonoBehaviour {
	public Vector3 endspot;
	public GameObject shot;
	public int moveCount;
	bool spawned;

	public void OnSpawned(){
		moveCount = 0;
		spawned = true;
		// Only x and y are randomized; endspot.z keeps its set value.
		endspot.y = Random.Range(50,100);
		endspot.x = Random.Range(-75,75);
		StartCoroutine(SmoothLerp(transform.position,endspot ,1));
	}

	public void OnDespawned(){
		spawned = false;
	}
	public IEnumerator SmoothLerp(Vector3 startpos, Vector3 endpos, float seconds)
	{
		float t= 0;
		// t advances by frame time divided by the duration. At 60 fps with seconds = 1, the glide
		// takes about 60 frames. SmoothStep clamps t, so an overshoot on the last frame still ends
		// exactly at endpos.
		while(t<=1.0f)
		{
			t += Time.deltaTime/seconds;
			transform.position = Vector3.Lerp (startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
			yield return null;
		}
		// Arriving fires a volley, and the volley decides the next move.
		StartCoroutine(Shooting());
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
		// Unlike SmoothLerp, arriving here ends the enemy's life instead of firing again.
		PoolManager.Pools["MainPool"].Despawn(transform);
	}
	public void MoveAndShoot(){
		endspot.y = Random.Range(15,100);
		endspot.x = Random.Range(-75,75);
		StartCoroutine(SmoothLerp(transform.position,endspot ,1));
	}
	public void LastMove(){
		endspot.y = Random.Range(0,150);
		// An x of 150..199 lies past the -75..74 range used for normal moves.
		endspot.x = Random.Range(150,200);
		StartCoroutine(SmoothLerpFinal(transform.position,endspot ,1));
	}
	
	public IEnumerator Shooting(){
		// All five shots appear 10 units below the enemy at z = 0. Each gets a downward direction,
		// and their x parts fan from -0.75 to 0.75.
		Transform spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
		spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(-.75f,-1,0);
		spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
		spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(-.3f,-1,0);
		spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
		spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(.3f,-1,0);
		spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
		spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(.75f,-1,0);
		spawnedShot = PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x,transform.position.y-10,0), Quaternion.identity);
		spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(0,-1,0);
		yield return new WaitForSeconds(1);
		moveCount++;
		// Trace: after the volleys moveCount becomes 1, then 2, then 3. The first two lead to new
		// moves, and the third leads to LastMove, so there are three volleys in all.
		if (moveCount<3)MoveAndShoot();
		else LastMove();
	}
}
