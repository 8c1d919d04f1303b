/*
 * Controls a pooled falling enemy. After a short delay on spawn it moves straight down each frame
 * and takes damage from colliders tagged shot. When its hit points run out it awards score, drops
 * items and explodes back into the pool. The controllers are looked up once in Awake and used for
 * sounds, score and hit counting. Destroy is the single exit path, and it is guarded by spawned.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour
{
    public bool breakable = false;
    
    public GameObject splitter;
    
    public int health = 1;
    public float speed = 20f;
    public int scorePoints = 50;
    public GameObject powerUp;
    public int powerUpChance = 15;
    public int dropGoodieCount = 1;
    public GameObject goodie;
    public GameObject scoreLabel;

    public GameObject explosion;
    
    public bool isNumberBlock = false;
    public bool isTeleporter = false;
    
    public bool isTNT = false;
    
    GameControllerScript gameController;
    SoundControllerScript soundController;

    int actualHP = 1;
    float increasingSpeed = 20f;
    
    bool moving = false;
    
    bool spawned = false;
    
    
    public float StartPointX;
	public float StartPointY;
	
	public float ControlPointX = 20f;
	public float ControlPointY = 50f;
	
	public float EndPointX = 50f;
	public float EndPointY;
	
	public float CurveX;
	public float CurveY;
	public float BezierTime;



    void Awake()
    {
        // Both lookups run once per instance and throw if no object carries the tag.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        soundController = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundControllerScript>();
    }

    void Update()
    {
        if (moving) {
            // Only y changes, so the enemy falls speed units per second whatever the frame rate.
            transform.position = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other) 
    {
        if (other.tag == "shot")
        {
            // The shot's own damage value decides the outcome, and then the shot's Destroy is
            // called.
            GotHit(other.GetComponent<ShotScript>().damage);
            other.GetComponent<ShotScript>().Destroy();
        }
    }

    public void GotHit(int damage)
    {
        // Each surviving hit removes one point whatever the damage. With health 3 and damage 1, HP
        // goes from 3 to 2 to 1, and the third hit kills because 1 > 1 is false. A damage of at
        // least actualHP kills at once.
        if (actualHP > damage)
        {
            // Knocks the enemy 2.5 units up over 0.1 seconds. The target z is 0.
            StartCoroutine(SmoothLerp(transform.position, new Vector3(transform.position.x, transform.position.y + 2.5f, 0), 0.1f));
            actualHP--;
        }
        else
        {
            gameController.EnemiesHitCounter();
            gameController.AddScore(scorePoints);
            
            for (int i = 0; i < dropGoodieCount; i ++) {
                PathologicalGames.PoolManager.Pools["MainPool"].Spawn(goodie.transform, transform.position, Quaternion.identity);
            }
            
            // Random.Range excludes the upper bound, so a power-up drops with a chance of 1 in
            // powerUpChance, which is 1 in 15 by default.
            if (Random.Range(0, powerUpChance) == 0)
            {
                PathologicalGames.PoolManager.Pools["MainPool"].Spawn(powerUp.transform, transform.position, Quaternion.identity);
            }
                PathologicalGames.PoolManager.Pools["MainPool"].Spawn(scoreLabel.transform, transform.position, Quaternion.identity);
            Destroy();
        }
    }

    public void Destroy()
    {
        // A second call, such as two shots landing in one frame, does nothing once the first has
        // despawned the enemy.
        if (spawned)
        {
            soundController.ExplodeSound();
            moving = false;
            
            PathologicalGames.PoolManager.Pools["MainPool"].Spawn(explosion.transform, transform.position, Quaternion.identity);
            
            if (breakable)
            {
                
                PathologicalGames.PoolManager.Pools["MainPool"].Spawn(splitter.transform, transform.position, Quaternion.identity);
            }
            // Cleared before Despawn and set again by OnSpawned when the instance is reused.
            spawned = false;
            
            PathologicalGames.PoolManager.Pools["MainPool"].Despawn(transform);
        }
    }

    IEnumerator OnSpawned()
    {
        spawned = true;
        // HP is restored from health on every spawn. The enemy then holds still for 0.3 seconds
        // before the drop sound plays and the fall starts.
        actualHP = health;

        increasingSpeed = speed;
        yield return new WaitForSeconds(0.3f);
        soundController.DropSound();
        moving = true;
    }
    
    /// <summary>
    /// Eases between two points over the given seconds. SmoothStep clamps the overshooting t, so
    /// the enemy ends exactly on endpos.
    /// </summary>
    public IEnumerator SmoothLerp(Vector3 startpos, Vector3 endpos, float seconds)
    {
        float t = 0f;
        while(t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return null;
        }
    }
}
