/*
 * Pooled effect that returns itself to MainPool after waitTime, or waits for an explicit Despawn
 * call.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class ParticlesDespawnScript : MonoBehaviour {
	
	public float waitTime = 2f;
	public bool despawnedByAnim = false;

	/// <summary>
	/// Coroutine run each time the pool spawns this object; when despawnedByAnim is set, the return
	/// is left to Despawn.
	/// </summary>
	public IEnumerator OnSpawned () {
		  if (!despawnedByAnim) {
            yield return new WaitForSeconds(waitTime);
            PoolManager.Pools["MainPool"].Despawn(this.transform);
		  }
	}
	
    public void Despawn() 
    {
        PoolManager.Pools["MainPool"].Despawn(this.transform);
    }
}
