/*
 * Returns any object tagged shot that enters this trigger to the MainPool for reuse.
 */
using UnityEngine;
using System;
using PathologicalGames;

[System.Serializable]
public class ShotCatcherScript : MonoBehaviour {

	public void OnTriggerEnter (Collider other) {
		if(other.tag == "shot"){
			PoolManager.Pools["MainPool"].Despawn(other.transform);
		}
	}
}
