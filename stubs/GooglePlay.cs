// Stand-in for the Play Games service (sign-in, leaderboards and achievements are not rebuilt): it
// prints what the game sends it and keeps it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlay : MonoBehaviour {
	public readonly List<string> achievements = new List<string>();
	public readonly List<int> scores = new List<int>();

	public void ReportAchievement(string id) {
		achievements.Add(id);
		Console.WriteLine("Play Games: achievement " + id);
	}

	public void SubmitScore(int score) {
		scores.Add(score);
		Console.WriteLine("Play Games: score " + score);
	}
}
