// The start: loads the game scene, then reads standard input a line at a time. A button message
// (MoveLeft, MoveRight, Shoot, ReleaseBtn_L, ReleaseBtn_R, ReleaseBtn_A) goes to the player as the
// on-screen buttons send it; "wait S" runs S seconds of frames and prints one status line.
using System;
using System.Globalization;
using UnityEngine;

var buttons = new[] { "MoveLeft", "MoveRight", "Shoot", "ReleaseBtn_L", "ReleaseBtn_R", "ReleaseBtn_A" };
var scene = new Scene();
string line;
while (Application.loadedLevelName == null && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "wait") {
		Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		PlayerCollectScript player = scene.player;
		Console.WriteLine(FormattableString.Invariant(
			$"time {Time.time:0.00}  score {scene.gameController.scoreText.text}  lives {scene.lifeBar.lives}  x {player.transform.position.x:0.0}  power {player.powerLevel}  shots {player.shotsActive}  kills {scene.gameController.enemyKillCount}"));
	} else if (Array.IndexOf(buttons, line.Trim()) >= 0) {
		scene.player.gameObject.SendMessage(line.Trim());
	} else if (words.Length > 0) {
		Console.WriteLine("not a button or 'wait S': " + line);
	}
}
Console.WriteLine($"level loaded: {Application.loadedLevelName ?? "none"}");
Console.WriteLine($"sent to Play Games: scores [{string.Join(", ", scene.googlePlay.scores)}], achievements [{string.Join(", ", scene.googlePlay.achievements)}]");
Console.WriteLine($"stored kill total: {CryptoPlayerPrefs.GetInt("enemyKillCount", 0)}");
