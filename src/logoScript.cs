/*
 * Tells popUpGO to run StartUp, waits one frame, then destroys this object's parent along with
 * this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class logoScript : MonoBehaviour {
	
	public GameObject popUpGO;
	
	public IEnumerator ActivateOtherGO () {
		popUpGO.SendMessage("StartUp");
		yield return null;
		Destroy(transform.parent.gameObject);
	}
}
