/*
 * Console start: builds the scene, runs the first frame, then reads commands from standard input,
 * one a line, until the input ends:
 *   click NAME   the player clicks the button object NAME, then one frame runs
 *   tap X Y      a touch at screen point (X, Y), read by the next frame
 *   run N        runs N frames of 0.02 s
 *   show         prints the state of the game
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Build leaves every script unstarted; this first frame runs each Start before any command is
// read.
GameManager gm = GameScene.Build();
Host.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
	// Empty entries are dropped, so extra spaces between words still give the right word count.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "click")
	{
		// Find sees only active objects, so a button on a hidden panel gives the message below.
		Button button = GameObject.Find(words[1])?.GetComponent<Button>();
		if (button == null)
			Console.WriteLine($"no button {words[1]} is shown");
		else
		{
			// A frame runs even when Click does nothing because the button is not interactable.
			button.Click();
			Host.Frame();
		}
	}
	else if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
		&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
		Host.Tap(x, y);
	else if (words.Length == 2 && words[0] == "run" && int.TryParse(words[1], out int frames))
	{
		for (int i = 0; i < frames; i++)
			Host.Frame();
	}
	else if (words.Length == 1 && words[0] == "show")
		Show();
	else if (words.Length > 0)
		Console.WriteLine("commands: click NAME, tap X Y, run N, show");
}

void Show()
{
	// bulletNumber counts from 0, so the value printed in brackets is the number in the button's
	// name.
	Console.WriteLine($"level {gm.currentLevel}  score {gm.score}  bulletNumber {gm.bulletNumber} (bullet {gm.bulletNumber + 1})  bulletLevel {gm.bulletLevel}");
	Console.WriteLine($"mass LV{gm.massLevel} = {gm.mass:F1} (cost {gm.massScore})  speed LV{gm.speedLevel} = {gm.speed:F1} (cost {gm.speedScore})  fire rate LV{gm.attackSpeedLevel} = every {gm.AttackSpeed:F2} s (cost {gm.attackSpeedScore})");
	var scene = Host.Scene().ToList();
	Console.WriteLine("labels: " + string.Join("  ", scene.Select(o => o.GetComponent<Text>()).Where(t => t != null)
		.Select(t => $"{t.gameObject.name}={t.text}")));
	Console.WriteLine("buttons: " + string.Join("  ", scene.Select(o => o.GetComponent<Button>()).Where(b => b != null)
		.Select(b => $"{b.gameObject.name} {ColorName(b.GetComponent<Image>().color)}{(b.interactable ? "" : " (off)")}")));
	Console.WriteLine($"selected: {Host.selected?.gameObject.name}");
	// Range(5, 8) yields 5 to 12. Reflection reads the fields watchAd5 to watchAd12 on the ad and
	// adTime5 to adTime12 on the manager.
	Console.WriteLine("ads: " + string.Join("  ", Enumerable.Range(5, 8).Select(k =>
		$"{k}:{((bool)typeof(Ad).GetField("watchAd" + k).GetValue(gm.ad) ? "watched" : "-")}/{typeof(GameManager).GetField("adTime" + k).GetValue(gm):F2}s")));
	Console.WriteLine("panels: " + string.Join("  ", new[] { "PanelGameOver", "PanelAd", "PanelScore", "PanelLevelUp" }
		.Select(name => name + (GameObject.Find(name) != null ? " shown" : " hidden"))));
	Console.WriteLine("targets: " + string.Join("  ", gm.targets.Select(t => $"{t.gameObject.name} {t.position}")));
	var bullets = scene.Where(o => o.GetComponent<Bullet>() != null).ToList();
	Console.WriteLine($"bullets in flight: {bullets.Count}" + string.Concat(bullets.Select(b => $"  {b.name} {b.transform.position}")));
	Console.WriteLine($"cubes left: {scene.Count(o => o.name == "Cube")}  core: {(scene.Any(o => o.name == "Core") ? "yes" : "no")}  trail points: {scene.Count(o => o.name == "Point(Clone)")}");
	// The planet in the scene is looked up by the name of the current level's prefab.
	Quaternion turn = GameObject.Find(gm.planets[gm.currentLevel].name).transform.rotation;
	// For a turn about z alone the quaternion is (0, 0, sin(a/2), cos(a/2)), so 2·atan2(z, w)
	// recovers a. For example, (0, 0, -0.087, 0.996) gives about -10 degrees.
	Console.WriteLine($"follower: {GameObject.Find("Follower").transform.position}  planet turned: {2 * Math.Atan2(turn.z, turn.w) * 180 / Math.PI:F1} degrees");
	Console.WriteLine($"gizmos: {Host.drawn.Count} drawn" + string.Concat(Host.drawn.Select(d => "\n  " + d)));
}

// Color has no Equals of its own, so the comparison is the exact field-by-field equality of a
// struct.
string ColorName(Color color) =>
	color.Equals(gm.selectColor) ? "selected" : color.Equals(gm.disableColor) ? "disabled" : color.Equals(gm.unselectColor) ? "unselected" : color.ToString();
