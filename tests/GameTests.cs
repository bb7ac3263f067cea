/*
 * One test a job, then the rules they rest on. Each builds the start's scene and drives it as a
 * player would: host clicks, taps and frames. The scene is static, so the tests run one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly GameManager gm = GameScene.Build();

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	static void Click(string name)
	{
		GameObject.Find(name).GetComponent<Button>().Click();
		Host.Frame();
	}

	static void Tap(float x, float y)
	{
		Host.Tap(x, y);
		Host.Frame();
	}

	static GameObject[] Named(string name) => Host.Scene().Where(o => o.name == name).ToArray();

	static Color Paint(string button) => GameObject.Find(button).GetComponent<Image>().color;

	[Fact]
	public void StartMakesThePlanetFindsTheButtonsFiresAndHidesThePanels()
	{
		Frames(1);
		Assert.Single(Named("Planet1"));
		Assert.Equal(60, Named("Cube").Length);
		Assert.Equal(Enumerable.Range(1, 12).Select(i => "btn" + i), gm.buttons.Select(b => b.gameObject.name));
		Assert.Single(Named("Bullet1(Clone)"));
		Assert.True(gm.move);
		Assert.All(new[] { "PanelAd", "PanelScore", "PanelLevelUp", "PanelGameOver" }, panel => Assert.Null(GameObject.Find(panel)));
	}
}
