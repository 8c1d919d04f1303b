/*
 * Plays every game sound effect through this object's AudioSource with PlayOneShot, several at a
 * fixed volume scale, so overlapping effects mix instead of cutting each other off.
 */
using UnityEngine;
using System;
using PathologicalGames;

[System.Serializable]
public class SoundControllerScript : MonoBehaviour {
	
	public AudioClip shootSound;
	public AudioClip moveSound;
	public AudioClip impactSound;
	public AudioClip coinPickupSound;
	public AudioClip gemPickupSound;
	public AudioClip explodeSound;
	public AudioClip dropSound;
	public AudioClip openDoorSound;
	public AudioClip[] powerUpSounds;
	public AudioClip[] countDownSounds;
	public AudioClip hitSound;
	
	public void MoveSound () {
		audio.PlayOneShot(moveSound);
	}

	public void ShootSound() {
		audio.PlayOneShot(shootSound, 0.5f);
	}

	public void ImpactSound() {
		audio.PlayOneShot(impactSound, 0.7f);
	}
	
	public void CoinPickupSound() {
		audio.PlayOneShot(coinPickupSound);
	}
	
	public void GemPickupSound() {
		audio.PlayOneShot(gemPickupSound);
	}
	
	public void ExplodeSound() {
		audio.PlayOneShot(explodeSound);
	}
	
	public void DropSound() {
		audio.PlayOneShot(dropSound);
	}
	
	public void OpenDoorSound() {
		audio.PlayOneShot(openDoorSound, 0.4f);
	}
	
	public void PowerUpSound(int number) {
		// Levels past the end of the clip array play nothing instead of indexing out of range.
		if(number < powerUpSounds.Length)
			audio.PlayOneShot(powerUpSounds[number], 0.8f);
	}
	
	public void CountDown(int number) {
		// Not bounds-checked: number must be a valid index into countDownSounds.
		audio.PlayOneShot(countDownSounds[number], 0.8f);
	}
	
	public void HitSound() {
		audio.PlayOneShot(hitSound);
	}
}
