/*
 * Takes away one life per hit: plays the hit sound, starts the white wall's MakeInvisible, and
 * swaps a heart sprite. Losing the last life runs the game-over sequence: explosion, game-over
 * screen after 0.5 s, score and kill count saved 2 s later, then scoreScene loads.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class LifeBarScript : MonoBehaviour {
	
	public int lives = 3;
	
	public GameObject[] heartSprites;
	public Sprite testSprite;

	public WhiteWallScript whiteWall;
	public SoundControllerScript soundController;

	public GameObject explosion;

	public GameObject munchy;
	
	public GameObject gameOver;

	public System.Collections.IEnumerator MinusOneLife() {
		
		soundController.HitSound();

        StartCoroutine(whiteWall.MakeInvisible());

		// The heart is indexed by the lives left, so with 3 lives the first hit changes
		// heartSprites[2]. At 0 lives neither branch runs, so only the sound and wall effects
		// happen.
		if (lives > 1) {
			lives -= 1;
           	heartSprites[lives].GetComponent<SpriteRenderer>().sprite = testSprite;
			
            StartCoroutine(munchy.GetComponent<PlayerCollectScript>().Unhittable());

		} else if (lives == 1) {
			lives -= 1;
           	heartSprites[lives].GetComponent<SpriteRenderer>().sprite = testSprite;
			
			munchy.GetComponent<PlayerCollectScript>().GameOver();

			PoolManager.Pools["MainPool"].Spawn(explosion.transform, munchy.transform.position, Quaternion.identity);
			
			yield return new WaitForSeconds(0.5f);
            
			gameOver.SetActive(true);
			
			yield return new WaitForSeconds(2f);

            munchy.GetComponent<PlayerCollectScript>().SetScore();

			// The kill count is saved just before the scene change, which ends this coroutine.
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>().SaveKillCount();
			
			Application.LoadLevel("scoreScene");

		}
	}
	
}
