/*
 * Scrolls a cloud left at speed units per second, and when it enters a trigger tagged
 * CloudCollider it jumps back to x = 170, keeping y and z.
 */
using UnityEngine;
public class CloudScript : MonoBehaviour {

	// Update is called once per frame
	public void Update () {
		transform.position = new Vector3(transform.position.x - (speed * Time.deltaTime),transform.position.y,transform.position.z);
	}
	
	public void OnTriggerEnter(Collider other){
		if (other.tag == "CloudCollider"){
			transform.position = new Vector3(170,transform.position.y,transform.position.z);
		}
	}
	public float speed = 20f;
}
