/*
 * Fades this sprite's alpha with per-frame coroutines at fadeSpeed per second. MakeInvisible goes
 * from opaque to transparent. FadeBlack fades in, then hands off to MakeInvisible.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class WhiteWallScript : MonoBehaviour {

	public float fadeSpeed = 4;

	public IEnumerator MakeInvisible () {
		// At fadeSpeed 4 each fade takes about 0.25 s.
		float alpha = 1;
		Color color = GetComponent<SpriteRenderer>().color;
		color.a = alpha;
		GetComponent<SpriteRenderer>().color = color;
		while (alpha > 0){
			alpha -= fadeSpeed * Time.deltaTime;
			color = GetComponent<SpriteRenderer>().color;
			color.a = alpha;
			GetComponent<SpriteRenderer>().color = color;
			yield return null;
		}
		// The loop can step below zero, so alpha is pinned to 0 at the end.
		alpha = 0;
		color = GetComponent<SpriteRenderer>().color;
		color.a = alpha;
		GetComponent<SpriteRenderer>().color = color;
	}

	/// <summary>
	/// Starts the fade from a plain void method.
	/// </summary>
	public void MakeInvisibleCoroutine() {
		StartCoroutine(MakeInvisible());
	}

	public IEnumerator FadeBlack () {
		float alpha = 0;
		Color color;
		while (alpha < 1){
			alpha += fadeSpeed * Time.deltaTime;
			color = GetComponent<SpriteRenderer>().color;
			color.a = alpha;
			GetComponent<SpriteRenderer>().color = color;
			yield return null;
		}
		// MakeInvisible, started next, sets alpha back to 1 before fading out.
		alpha = 0;
		color = GetComponent<SpriteRenderer>().color;
		color.a = alpha;
		GetComponent<SpriteRenderer>().color = color;
		StartCoroutine(MakeInvisible());
	}

}
