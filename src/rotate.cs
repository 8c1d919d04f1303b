/*
 * Spins the object about its z axis at 50 degrees per second.
 */
using UnityEngine;
using System;
using PathologicalGames;

[System.Serializable]
public class rotate : MonoBehaviour {

	public void Update () {
		transform.Rotate(new Vector3(0, 0, 50)*Time.deltaTime);
	}
}
