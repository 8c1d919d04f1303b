/*
 * Drives a pooled enemy through three rounds of moving to a random spot and firing a downward
 * burst, then flies it off to one side and returns it to the pool. Each step chains into the next:
 * OnSpawned starts SmoothLerp, which starts Shooting, which calls MoveAndShoot or LastMove, and
 * moveCount carries the round count between them.
 */
using UnityEngine;
using System.Collections;

public class EnemyPurpleScript : MonoBehaviour {
	
	public Vector3 endspot;
	public GameObject shot;
	public int moveCount;
	bool spawned = false;

	/// <summary>
	/// Runs on every spawn from the pool, so reused instances restart this sequence.
	/// </summary>
	void OnSpawned () {
		moveCount = 0;
		spawned = true;
		// The int overload of Random.Range excludes its upper bound, so y is a whole number from
		// 50 to 99 and x from -75 to 74.
		endspot.y = Random.Range(50, 100);
		endspot.x = Random.Range(-75, 75);
		StartCoroutine(SmoothLerp(transform.position, endspot, 1f));
	}
	
	void OnDespawned() {
		spawned = false;
	}
	
	public IEnumerator SmoothLerp(Vector3 startpos, Vector3 endpos, float seconds)
    {
        float t = 0f;
        while(t <= 1.0)
        {
            // t grows by this frame's share of the duration, and the last pass can overshoot 1.
            // SmoothStep clamps it, so the enemy lands exactly on endpos.
            t += Time.deltaTime / seconds;
            transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return null;
        }
        StartCoroutine(Shooting());
    }
    
    public IEnumerator SmoothLerpFinal(Vector3 startpos, Vector3 endpos, float seconds)
    {
        float t = 0f;
        while(t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return null;
        }
        PathologicalGames.PoolManager.Pools["MainPool"].Despawn(transform);
    }
    
    public void MoveAndShoot()
    {
    		endspot.y = Random.Range(15, 100);
        endspot.x = Random.Range(-75, 75);
        StartCoroutine(SmoothLerp(transform.position, endspot, 1f));
    }
    
    public void LastMove()
    {
    		endspot.y = Random.Range(0, 150);
        // This x lies well past the ±75 band used for in-play spots, taking the enemy off one side
        // before it is despawned.
        endspot.x = Random.Range(-150, -200);
    		StartCoroutine(SmoothLerpFinal(transform.position, endspot, 1f));
    }
	
	public IEnumerator Shooting ()
	{
		float waitBetweenShots = 0.4f;
		
		Transform spawnedShot = null;
		// Counts from 2 to 14, so each burst fires 13 shots 0.4 seconds apart.
		for(int i = 2; i < 15; i ++){
			yield return new WaitForSeconds(waitBetweenShots);
			spawnedShot = PathologicalGames.PoolManager.Pools["MainPool"].Spawn(shot.transform, new Vector3(transform.position.x, transform.position.y - 1, 0), Quaternion.identity);
			spawnedShot.GetComponent<EnemyShotScript>().travelVector = new Vector3(0, -1, 0);
		}
		yield return new WaitForSeconds(1);
		// After the spawn burst the count is 1 and after the second burst it is 2, so both lead to
		// another move. The third burst makes it 3 and triggers LastMove.
		moveCount ++;
		if(moveCount < 3)
			MoveAndShoot();
		else
			LastMove();
		
	}
}
