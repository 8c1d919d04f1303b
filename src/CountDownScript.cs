/*
 * Waits four seconds, then runs the game controller's StartGame coroutine from this object and
 * destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class CountDownScript : MonoBehaviour {
	public GameControllerScript gameController;
	
	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds(4);
		StartCoroutine(gameController.StartGame());
		Destroy(gameObject);
	}
}
