using UnityEngine;

/// <summary>
/// Holds the round's score for the score scene.
/// </summary>
[System.Serializable]
public class ScoreScript : MonoBehaviour {
	
	public int score;
}
