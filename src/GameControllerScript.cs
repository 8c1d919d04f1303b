/*
 * Spawns enemies from the "MainPool" pool, speeds spawning up over time, keeps the score, and
 * reports kill-count achievements. StartGame starts two chains that each schedule their own next
 * step. Small enemies drop at once and then every spawnTimeSmall seconds. Big-enemy waves begin
 * after 10 seconds, and each CreateEnemies run queues the next wave through WaitAndDropNewEnemies.
 * spawnTime is shared by that wave chain and by EnemiesHitCounter, and both shorten it while it is
 * above minSpawnTime. SaveKillCount adds this session's kills to the saved total.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class GameControllerScript : MonoBehaviour {
	
	public GameObject[] enemies;
	
	public bool canCreate = true;
	
	public GameObject[] smallEnemies;
	public float spawnTimeSmall = 3.0f;
	public int smallSpawnedCounter = 0;

	public GameObject spawnSmallEnemyFX;

	public GameObject enemy1;
	public GameObject enemyOrange;
	public GameObject enemyGreen;
	public GameObject enemyPurple;
	
	public GameObject controllerContainer;
	
	public float spawnTime = 2.0f; //2 default
	public float minSpawnTime = 0.4f;
	
	public int enemiesHit = 0;  //after more than 3 hits the time to spawn (spawnTime) gets 0.1 shorter
	public int lastPos = 0;
	public GameObject[] bgs;
	public GameObject[] dropDoors;
	
	public int score = 0;
	public tk2dTextMesh scoreText;

	public int lives = 3;
	public GameObject[] hearts;
	public SoundControllerScript soundController;
	public int posCounter = 0;
	public bool countUp = true;
	GameObject googlePlay;

	public int enemyKillCount = 0;

	public void Awake () {
		// Random.Range with int arguments excludes the upper bound, so one background in
		// 0..Length-1 is switched on; an empty array would throw here.
		bgs[Random.Range(0, bgs.Length)].SetActive(true);
	}

	public void Start () {
		Application.targetFrameRate = 60; 
		// Looked up once here and later used by SaveKillCount as the target of its achievement
		// messages.
		googlePlay = GameObject.FindGameObjectWithTag("GooglePlay");
		
		Vector3 camPos = Camera.main.transform.position;
		// Only x of the main camera moves to 0.5; y and z keep their scene values.
		camPos.x = 0.5f;

		Camera.main.transform.position = camPos;

		StartCoroutine(PositionController());
	}

	public System.Collections.IEnumerator StartGame() {
		
		// Small enemies start dropping at once, while big waves wait 10 seconds first.
		DropSmallEnemies();		
		StartCoroutine(WaitAndDropBigEnemies());
		
		yield break;
	}
	
    public System.Collections.IEnumerator CreateEnemies(int enemyNumber) {
        
        // canCreate stays false until the wave below has finished spawning. For case 1 that takes
        // about 3.5 seconds (10 spawns, 0.35 s apart); the other cases end in the same frame.
        this.canCreate = false;

        switch (enemyNumber)
		{
		case 1:
			// Chosen once outside the loop, so all ten enemies of the wave play the same animation
			// number, 1 to 4.
			int random = Random.Range(1, 5);
			for(int i = 0; i < 10; i++) {
				Transform enemy = PoolManager.Pools["MainPool"].Spawn(enemy1.transform, this.transform.position, Quaternion.identity);
				enemy.GetComponent<MovingEnemyScript>().PlayAnim(random);
				yield return new WaitForSeconds(0.35f);
			}
			break;
		case 2:
			// A coin flip puts the single enemy at x = -105 or x = 105, both at y = 60.
			if (Random.Range(0, 2) == 0) {
				PoolManager.Pools["MainPool"].Spawn(enemyOrange.transform, new Vector3(-105, 60, 0), Quaternion.identity);
			} else {
				PoolManager.Pools["MainPool"].Spawn(enemyOrange.transform, new Vector3(105, 60, 0), Quaternion.identity);
			}
			break;
		case 3:
			if (Random.Range(0, 2) == 0) {
				PoolManager.Pools["MainPool"].Spawn(enemyGreen.transform, new Vector3(-105, 60, 0), Quaternion.identity);
			} else {	
				PoolManager.Pools["MainPool"].Spawn(enemyGreen.transform, new Vector3(105, 60, 0), Quaternion.identity);
			}
			break;
		case 4:
			if (Random.Range(0, 2) == 0) {
				PoolManager.Pools["MainPool"].Spawn(enemyPurple.transform, new Vector3(-105, 60, 0), Quaternion.identity);
			} else {	
				PoolManager.Pools["MainPool"].Spawn(enemyPurple.transform, new Vector3(105, 60, 0), Quaternion.identity);
			}
			break;
		}

        
        // The next wave is queued only after this one has fully spawned, so after a case 1 wave
        // the gap is about 3.5 s plus spawnTime.
        StartCoroutine(WaitAndDropNewEnemies());

        this.canCreate = true;

    }
    

	
	public void DropSmallEnemies() {
		
		// x falls in -75.5..75.5 and y in 80.5..100; the effect and the enemy share this point.
		Vector3 spawnPos = new Vector3 (Random.Range(-75.5f, 75.5f), Random.Range(80.5f, 100), 0);
		
		PoolManager.Pools["MainPool"].Spawn(spawnSmallEnemyFX.transform, spawnPos, Quaternion.identity);
		PoolManager.Pools["MainPool"].Spawn(smallEnemies[Random.Range(0, smallEnemies.Length)].transform, spawnPos, Quaternion.identity);

		smallSpawnedCounter += 1;
		
		// Every 10 small spawns the interval drops by 0.1, e.g. 3.0 to 2.9. At or below 0.2 the
		// counter is no longer reset and the interval stays put.
		if (smallSpawnedCounter >= 10) {
			if (spawnTimeSmall > 0.2f) {
				smallSpawnedCounter = 0;
				spawnTimeSmall -= 0.1f;
			}
		}

		StartCoroutine(WaitAndDropSmallEnemies());
	}
	
    public System.Collections.IEnumerator WaitAndDropSmallEnemies() {
		
		yield return new WaitForSeconds(spawnTimeSmall);
		
		DropSmallEnemies();
	}
	
		
    public System.Collections.IEnumerator WaitAndDropBigEnemies() {
		
		yield return new WaitForSeconds(10f);
		
		DropNewEnemies();
	}
	
	public void DropNewEnemies() {
		
		
		// Range(1, 5) yields 1 to 4, one value for each case in CreateEnemies.
		StartCoroutine(CreateEnemies(Random.Range(1, 5)));

	}


	
    public System.Collections.IEnumerator WaitAndDropNewEnemies() {
		
		// Each wave shortens the wait by 0.05 before waiting, e.g. 2.0 becomes 1.95.
		if (spawnTime > minSpawnTime) {
			spawnTime -= 0.05f;
		}
		
		yield return new WaitForSeconds(spawnTime);
		
		StartCoroutine(CreateEnemies(Random.Range(1, 5)));
	}

	
    public System.Collections.IEnumerator DropEnemiesCoroutine() {
		while (true) {
		
			StartCoroutine(CreateEnemies(Random.Range(1, 5)));
			
			yield return new WaitForSeconds(spawnTime);
		}
	}
	
	public void AddScore(int points) {
		
		score += points;
		
		scoreText.text = score.ToString();
	}
	
	public void EnemiesHitCounter() {
		
		enemiesHit += 1;
		// The counter must reach 4 to pass this test, so every fourth hit resets it and cuts
		// spawnTime by 0.1.
		if (enemiesHit > 3) {
			enemiesHit = 0;
			if (spawnTime > minSpawnTime) {
				spawnTime -= 0.1f;
			}
		}
	}
	

	
	/// <summary>
	/// Runs ten times, one second apart. Each pass moves the container's y to the world y of the
	/// screen's bottom-left corner and sets z to -90, keeping x.
	/// </summary>
	public System.Collections.IEnumerator PositionController() {
		
		int counter = 0;
		while(counter < 10) {
			
			controllerContainer.transform.position = new Vector3(controllerContainer.transform.position.x, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y, controllerContainer.transform.position.z);

			controllerContainer.transform.position = new Vector3(controllerContainer.transform.position.x, controllerContainer.transform.position.y, -90);

			counter += 1;

			yield return new WaitForSeconds(1f);
		}
	}

	public void EnemyKilled () {
		enemyKillCount += 1;
	}

	public void SaveKillCount () {

		// Saved total from earlier sessions, 0 if none has been stored yet.
		int totalKillCount = CryptoPlayerPrefs.GetInt("enemyKillCount", 0);

		// Each threshold uses a strict greater-than and a saved flag, so it is reported only once.
		// For example, 95 saved plus 10 now gives 105, which reports kills_100; one call can pass
		// several thresholds.
		if (enemyKillCount + totalKillCount > 100 && CryptoPlayerPrefs.GetInt("kills_100", 0) == 0) {
			googlePlay.SendMessage("ReportAchievement", "kills_100");
			CryptoPlayerPrefs.SetInt("kills_100", 1);
		}

		if (enemyKillCount + totalKillCount > 500 && CryptoPlayerPrefs.GetInt("kills_500", 0) == 0) {
			googlePlay.SendMessage("ReportAchievement", "kills_500");
			CryptoPlayerPrefs.SetInt("kills_500", 1);
		}

		if (enemyKillCount + totalKillCount > 1000 && CryptoPlayerPrefs.GetInt("kills_1000", 0) == 0) {
			googlePlay.SendMessage("ReportAchievement", "kills_1000");
			CryptoPlayerPrefs.SetInt("kills_1000", 1);
		}

		if (enemyKillCount + totalKillCount > 3000 && CryptoPlayerPrefs.GetInt("kills_3000", 0) == 0) {
			googlePlay.SendMessage("ReportAchievement", "kills_3000");
			CryptoPlayerPrefs.SetInt("kills_3000", 1);
		}

		if (enemyKillCount + totalKillCount > 10000 && CryptoPlayerPrefs.GetInt("kills_10000", 0) == 0) {
			googlePlay.SendMessage("ReportAchievement", "kills_10000");
			CryptoPlayerPrefs.SetInt("kills_10000", 1);
		}

		// The sum is written after the checks, so the next session starts from the updated total.
		CryptoPlayerPrefs.SetInt("enemyKillCount", totalKillCount + enemyKillCount);

	}
	
}
