/*
 * Trigger at ground level: obstacles that reach it go back to MainPool, and enemy shots despawn
 * through their own script.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class GroundScript : MonoBehaviour {
	
	public LifeBarScript lifeBar;
	
	public void OnTriggerEnter (Collider other) {
		if (other.tag == "obstacle") {
            PoolManager.Pools["MainPool"].Despawn(other.transform);
		}
		
		if (other.tag == "enemyShot") {
            other.GetComponent<EnemyShotScript>().Despawn();
		}

	}
}
