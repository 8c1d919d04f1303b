using UnityEngine;
using PathologicalGames;

/// <summary>
/// Travels along travelVector at speed units per second, independent of frame rate, until the
/// ground or the player hands it back to the pool.
/// </summary>
[System.Serializable]
public class EnemyShotScript : MonoBehaviour {
	
	public float speed = 40f;
	public Vector3 travelVector = new Vector3(0, -1, 0);
	
	public void Update () {
		
		transform.position = new Vector3 (transform.position.x + travelVector.x * speed * Time.deltaTime, transform.position.y + travelVector.y * speed * Time.deltaTime, transform.position.z);
	}
	
	/// <summary>
	/// Pooled shots keep their last vector, and shooters that set none expect straight down.
	/// </summary>
	public void OnSpawned () {
		travelVector = new Vector3(0, -1, 0);
	}
	
	public void Despawn () {
		PoolManager.Pools["MainPool"].Despawn(transform);
	}
}
