/*
 * Plays countdown sounds through the sound controller: index 0 for the numbers and 1 for GO. It
 * then starts the game and removes itself.
 */
using UnityEngine;

public class CountDownSoundsScript : MonoBehaviour {

	public SoundControllerScript soundController;
	public GameControllerScript gameController;

	public void Sound123(){
		soundController.CountDown(0);
	}

	public void SoundGO(){
		soundController.CountDown(1);
	}

	public void StartGame(){
		StartCoroutine(gameController.StartGame());
		Destroy(gameObject);
	}
}
