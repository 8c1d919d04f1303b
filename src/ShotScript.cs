/*
 * A projectile that climbs every frame at speed units per second and is reused from the "MainPool"
 * object pool. On spawn it can spawn two side shots, which then glide 10 units left or right over
 * 0.3 seconds while still climbing. Destroy plays an impact sound, spawns a hit particle and
 * returns the shot to the pool, and the despawn step lowers the collector's active shot count for
 * main shots only.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShotScript : MonoBehaviour {

	/*******************************************************************
	* ShotScript.cs - v0.0.1
	* Controls possible power up shots and destruction particles
	********************************************************************/

	//Set from spawn script
	public bool hasAddedShot;
	public bool isAddedShotL;
	public bool isAddedShotR;

	//References from Munchy
	public GameObject addedShotL;
	public GameObject addedShotR;

	//Stats
	public float speed = 20.0f;
	public int damage = 1;

	public GameObject shotParticle;
	
	//Internal references
	private SoundControllerScript soundController;
	private PlayerCollectScript munchyScript;

	/// <summary>
	/// Set on spawn and cleared in Destroy, so repeated Destroy calls during one spawn play the
	/// sound and despawn only once.
	/// </summary>
	private bool spawned;

	// Use this for initialization
	public void Awake() {
		soundController = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundControllerScript>();
		//when pooling the prefab refs might be lost use tags
		munchyScript = GameObject.FindGameObjectWithTag("Munchy").GetComponent<PlayerCollectScript>();

	}
	
	public void Start () {
	}
	// Update is called once per frame
	public void Update () {

		//Move upwards
		transform.position = new Vector3(transform.position.x, transform.position.y + (speed * Time.deltaTime ), transform.position.z);

	}

	public void Destroy(){
		if(spawned){
			spawned = false;
			soundController.ImpactSound();
			PathologicalGames.PoolManager.Pools["MainPool"].Spawn(shotParticle.transform, transform.position, Quaternion.identity);
			PathologicalGames.PoolManager.Pools["MainPool"].Despawn(transform);
		}
	}
	
	public void OnDespawned(){
		// Side shots are not counted, so only a main shot gives back a slot in shotsActive.
		if(isAddedShotR == false && isAddedShotL == false)
			munchyScript.shotsActive = munchyScript.shotsActive - 1;

	}

	public  void OnSpawned(){
		spawned = true;

		if(hasAddedShot) {
			PathologicalGames.PoolManager.Pools["MainPool"].Spawn(addedShotL.transform, transform.position, Quaternion.identity);
			PathologicalGames.PoolManager.Pools["MainPool"].Spawn(addedShotR.transform, transform.position, Quaternion.identity);
		}

		// Only x is eased here, and Update keeps raising y, so side shots fan out diagonally.
		if(isAddedShotL) 
			StartCoroutine(SmoothLerp(transform.position.x,transform.position.x - 10, 0.3f));
		else if(isAddedShotR)
			StartCoroutine(SmoothLerp(transform.position.x,transform.position.x + 10, 0.3f));
	}


	//Lerp Coroutine
	public IEnumerator SmoothLerp(float startpos,float endpos, float seconds) { 
		float t = 0;
		while(t <=1.0f){
			t += Time.deltaTime/seconds;       
			Vector3 pos = transform.position;
			// SmoothStep clamps t to 1, so the last pass lands exactly on endpos; at 0.3 seconds
			// and 60 fps, t rises about 0.056 a frame, which takes about 18 frames.
			pos.x = Mathf.Lerp(startpos,endpos,Mathf.SmoothStep(0.0f,1.0f,t));
			transform.position = pos;     
			yield return null;    
		}  
	}
}
