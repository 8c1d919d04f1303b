/*
 * Enemy that plays a numbered animation clip and fires shots from the shared pool.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class MovingEnemyScript : MonoBehaviour {
	
	public GameObject shot;

    public string enemyName = string.Empty;

	public Animator animator;
	
	bool moving = false;


    public void PlayAnim(int number)
    {
        // The clip name is enemyName with the number appended, e.g. "a" and 2 give "a2"; it plays
        // on the legacy Animation component.
        string animName = this.enemyName + number.ToString();
        animation.Play(animName);
    }


    public void Shoot()
    {
        PoolManager.Pools["MainPool"].Spawn(shot.transform, this.transform.position, Quaternion.identity);
    }
}
