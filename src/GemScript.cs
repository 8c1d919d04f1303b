/*
 * Moves the object straight down at speed world units per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class GemScript : MonoBehaviour {
	
	public float speed = 20f;
	
		
	public void Update () {
		
		transform.position = new Vector3 (transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
	}
}
