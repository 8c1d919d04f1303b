/*
 * Randomizes each pooled explosion on spawn: it flips horizontally half the time and restarts one
 * of two animations from the beginning.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour {
	
	void OnSpawned () {
	
		if(Random.Range(0, 2) == 0)
		{
			transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
		}
		else
		{
			transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
		}
		
		int rand = Random.Range(0, 2);
		if (rand == 0)
			GetComponent<Animator>().Play("expl", -1, 0);
		else if (rand == 1)
			GetComponent<Animator>().Play("expl2", -1, 0);
		
	}
}
