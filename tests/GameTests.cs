/*
 * One test for each thing the game does, then the rules it rests on. Each builds the start's
 * scene and drives it as a player would: host clicks, taps and frames. The scene is static, so the
 * tests run one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Each test gets a new instance and so a fresh scene, because Build resets the static host.
	/// </summary>
	readonly GameManager gm = GameScene.Build();

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	static void Click(string name)
	{
		// A hidden button makes Find return null, so the test fails with an exception instead of
		// clicking.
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
		// Four rings of 6, 12, 18 and 24 cubes give 60.
		Assert.Equal(60, Named("Cube").Length);
		Assert.Equal(Enumerable.Range(1, 12).Select(i => "btn" + i), gm.buttons.Select(b => b.gameObject.name));
		Assert.Single(Named("Bullet1(Clone)"));
		Assert.True(gm.move);
		Assert.All(new[] { "PanelAd", "PanelScore", "PanelLevelUp", "PanelGameOver" }, panel => Assert.Null(GameObject.Find(panel)));
	}

	[Fact]
	public void PickingABulletSelectsItsButtonOnly()
	{
		Frames(1);
		Click("btn3");
		Assert.Equal(2, gm.bulletNumber);
		Assert.Equal("btn3", Host.selected.gameObject.name);
		Assert.Equal(GameScene.SelectedColor, Paint("btn3"));
		Assert.All(new[] { "btn1", "btn2", "btn4" }, b => Assert.Equal(gm.unselectColor, Paint(b)));
	}

	[Fact]
	public void LockedBulletsArePaintedDisabledFewerAsTheLevelRises()
	{
		Frames(1);
		Assert.All(Enumerable.Range(5, 8), i => Assert.Equal(GameScene.DisabledColor, Paint("btn" + i)));
		// The second Build replaces the whole scene. The paints checked next come from the new
		// manager at level 3, not from the field's manager.
		GameScene.Build().currentLevel = 3;
		Frames(1);
		Assert.All(Enumerable.Range(1, 10), i => Assert.NotEqual(GameScene.DisabledColor, Paint("btn" + i)));
		Assert.All(new[] { "btn11", "btn12" }, b => Assert.Equal(GameScene.DisabledColor, Paint(b)));
	}

	[Fact]
	public void WatchingAnAdLendsALockedBulletForTenSeconds()
	{
		Frames(1);
		// At level 0, btn7 is locked, so the click opens the ad panel instead of picking the
		// bullet.
		Click("btn7");
		Assert.NotNull(GameObject.Find("PanelAd"));
		Click("btnAdCancel");
		Assert.Null(GameObject.Find("PanelAd"));
		Assert.Equal(0, gm.bulletNumber);
		Assert.False(gm.ad.watchAd7);

		Click("btn7");
		Click("btnAdOk");
		Assert.Null(GameObject.Find("PanelAd"));
		Assert.Equal(6, gm.bulletNumber);
		Assert.Equal(GameScene.SelectedColor, Paint("btn7"));
		// 200 frames are 4 s into the loan, and 300 more reach 10 s.
		Frames(200);
		Assert.NotEmpty(Named("Bullet7(Clone)"));
		Frames(300);
		// Past ten seconds the loan ends: bullet 1 is selected again and bullet 7 is locked.
		Assert.Equal(0, gm.bulletNumber);
		Assert.Equal("btn1", Host.selected.gameObject.name);
		Assert.Equal(GameScene.DisabledColor, Paint("btn7"));
	}

	[Fact]
	public void ScorePanelBlocksTapsAddsOnOkAndOnlyClosesOnCancel()
	{
		Frames(1);
		Click("btnScoreUp");
		Assert.NotNull(GameObject.Find("PanelScore"));
		// While the score panel is shown, the tap leaves the first target at Direct 1. The same
		// tap after the panel closes gives Right 1.
		Tap(5, 0);
		Assert.Equal("Direct 1", gm.targets[0].gameObject.name);
		Click("btnScoreOk");
		Assert.Equal(100, gm.score);
		Assert.Null(GameObject.Find("PanelScore"));
		Click("btnScoreUp");
		Click("btnScoreCancel");
		Assert.Equal(100, gm.score);
		Assert.Null(GameObject.Find("PanelScore"));
		Tap(5, 0);
		Assert.Equal("Right 1", gm.targets[0].gameObject.name);
	}

	[Fact]
	public void UpgradesCostFivePerLevelAndRaiseTheStats()
	{
		Frames(1);
		// Two upgrades at level 1 cost 5 each, so 12 - 10 = 2. The fire-rate upgrade then finds
		// only 2.
		gm.score = 12;
		Click("btnMassUp");
		Click("btnSpeedUp");
		Assert.Equal(2, gm.score);
		Assert.Equal(112, gm.mass);
		Assert.Equal(4.9f, gm.speed, 0.001f);
		Assert.Equal("LV2", GameObject.Find("txtMass").GetComponent<Text>().text);
		Assert.Equal("10", GameObject.Find("massTxt").GetComponent<Text>().text);
		// Not enough score: nothing changes.
		Click("btnAttackSpeedUp");
		Assert.Equal(2, gm.score);
		Assert.Equal(1, gm.attackSpeedLevel);
		Assert.Equal(2.94f, gm.AttackSpeed, 0.001f);
	}

	[Fact]
	public void UpgradesAtLevelThirtyCostNothingAndAreOff()
	{
		Frames(1);
		// The level is changed directly, and a frame runs before the checks so the costs and
		// labels are recomputed from it.
		gm.attackSpeedLevel = 30;
		Frames(1);
		Assert.Equal(0, gm.attackSpeedScore);
		Assert.Equal(1.2f, gm.AttackSpeed, 0.001f);
		Click("btnAttackSpeedUp");
		Assert.Equal(30, gm.attackSpeedLevel);
	}

	[Fact]
	public void LevelUpButtonRaisesTheBulletLevel()
	{
		Frames(1);
		Click("btnLevelUp");
		Assert.Equal(2, gm.bulletLevel);
	}

	[Fact]
	public void TapsChooseTheWaypointsAndCubeOrCoreTapsAimTheLastSlot()
	{
		Frames(1);
		Tap(5, 0);
		Assert.Equal(new[] { "Right 1", "Right 2", "Right 3", "New Game Object" }, gm.targets.Select(t => t.gameObject.name));
		// The ray from z = -100 at (5, 0) meets the outer cube at (5, 0, 0) with radius 0.6,
		// entering at z = -100 + (100 - 0.6) = -0.6.
		Assert.Equal(new Vector3(5, 0, -0.6f), gm.targets[3].position);
		Tap(-5, 0);
		Assert.Equal("Left 1", gm.targets[0].gameObject.name);
		Tap(0, 0);
		// A tap at the origin meets the core of radius 0.6 in the same way.
		Assert.Equal(new Vector3(0, 0, -0.6f), gm.targets[3].position);
		Transform aim = gm.targets[3];
		// A low tap (here on the bullet just launched) takes the Direct waypoints and keeps the aim.
		Vector3 bullet = Named("Bullet1(Clone)")[0].transform.position;
		Tap(bullet.x, bullet.y);
		Assert.Equal("Direct 1", gm.targets[0].gameObject.name);
		Assert.Same(aim, gm.targets[3]);
		// Nothing stands at (30, 30), so the ray hits no collider and the targets stay as they
		// were.
		Tap(30, 30);
		Assert.Equal("Direct 1", gm.targets[0].gameObject.name);
		Assert.Same(aim, gm.targets[3]);
	}

	[Fact]
	public void BulletsFireAtTheFireInterval()
	{
		// The first bullet is fired in the first frame. At the level-1 interval of 2.94 s, or 147
		// frames, the next bullet is still unfired after 140 frames and has appeared near the
		// launch row of y = -18 by frame 150.
		Frames(140);
		Assert.DoesNotContain(Named("Bullet1(Clone)"), b => b.transform.position.y < -17);
		Frames(10);
		Assert.Contains(Named("Bullet1(Clone)"), b => b.transform.position.y < -17);
		Assert.True(gm.nowTime < 0.2f);
	}

	[Fact]
	public void Bullet6FiresAVolleyOfThree()
	{
		gm.currentLevel = 1;
		Frames(1);
		Click("btn6");
		Frames(150);
		// Rounding the three x positions to whole units gives -1, 0 and 1.
		Assert.Equal(new[] { -1f, 0f, 1f }, Named("Bullet6(Clone)").Select(b => b.transform.position.x).OrderBy(x => x).Select(x => MathF.Round(x)));
	}

	[Fact]
	public void BulletsFlyThroughTheTargetsLeaveATrailAndEndAtTheLast()
	{
		Frames(1);
		// A new aim straight above the launch row keeps the bullet on x = 0 for its whole flight.
		gm.targets[3] = new GameObject("Aim").transform;
		gm.targets[3].position = new Vector3(0, -8, 0);
		GameObject bullet = Named("Bullet1(Clone)")[0];
		// Changing the prefab affects only bullets made after this point, not the one already
		// flying.
		gm.bulletPrefab[0].GetComponent<Bullet>().reachDistance = 0.5f;
		int frames = 0;
		while (Host.Scene().Contains(bullet) && frames++ < 200)
		{
			Assert.Equal(0, bullet.transform.position.x, 0.001f);
			Host.Frame();
		}
		// Ten units from y = -18 to -8 are covered in about 100 to 120 frames.
		Assert.InRange(frames, 100, 120);
		Assert.False(gm.move);
		Assert.Equal(0, gm.score);
		Assert.Equal(0.0265f, bullet.GetComponent<SphereCollider>().radius, 0.0001f);
		Assert.Equal(1.06f, bullet.GetComponent<HyperbitProjectileScript>().projectileParticle.transform.localScale.x, 0.001f);
		Transform planet = Named("Planet1")[0].transform;
		Transform[] trail = planet.GetComponentsInChildren<Transform>().Where(t => t.gameObject.name == "Point(Clone)").ToArray();
		Assert.InRange(trail.Length, 100, 120);
		Assert.Equal(0.265f, trail[0].localScale.x, 0.001f);
		// The next bullet's reach is wider than one frame's step; it still ends on the last target.
		Frames(160);
		Assert.Empty(Named("Bullet1(Clone)"));
		Assert.False(gm.move);
	}

	[Fact]
	public void ACubeHitScoresAndACoreHitEndsTheLevel()
	{
		// 200 frames are enough for the first bullet to hit a cube.
		Frames(200);
		Assert.Equal(1, gm.score);
		Assert.Equal(59, Named("Cube").Length);
		Assert.NotEqual(new Vector3(), gm.collisionPoint);
		Assert.False(gm.over);

		// With every cube inactive, their colliders drop out, and the next bullet reaches the
		// core.
		foreach (GameObject cube in Named("Cube"))
			cube.SetActive(false);
		Frames(150);
		Assert.True(gm.over);
		Assert.NotNull(GameObject.Find("PanelGameOver"));
		// After the level ends, a tap still chooses the Direct waypoints.
		Tap(5, 0);
		Assert.Equal("Direct 1", gm.targets[0].gameObject.name);
		Frames(300);
		Assert.DoesNotContain(Host.Scene(), o => o.GetComponent<Bullet>() != null);
	}

	[Fact]
	public void NextLevelUnlocksTwoBulletsReplacesThePlanetAndResetsTheAim()
	{
		Frames(1);
		// The tap first sets the aim to a cube, so the later check shows the aim reset to the new
		// planet.
		Tap(5, 0);
		gm.over = true;
		Frames(1);
		Click("btnGameOver");
		Assert.Equal(1, gm.currentLevel);
		Assert.False(gm.isUI);
		Assert.Null(GameObject.Find("PanelGameOver"));
		Assert.Empty(Named("Planet1"));
		Assert.Equal(new[] { "Direct 1", "Direct 2", "Direct 3", "Planet2" }, gm.targets.Select(t => t.gameObject.name));
		Assert.All(new[] { "btn5", "btn6" }, b => Assert.Equal(gm.unselectColor, Paint(b)));
		Assert.Equal(GameScene.DisabledColor, Paint("btn7"));
	}

	[Fact]
	public void NextLevelAfterTheFourthWrapsToTheFirst()
	{
		gm.currentLevel = 4;
		gm.over = true;
		Frames(1);
		Click("btnGameOver");
		Assert.Equal(0, gm.currentLevel);
		Assert.Single(Named("Planet1"));
		Assert.Empty(Named("Planet5"));
	}

	[Fact]
	public void LevelIndicatorsAndNextLevelLabel()
	{
		gm.currentLevel = 2;
		Frames(1);
		// At currentLevel 2, the two levels below are green, level 2 is yellow and the two above
		// are red.
		Assert.Equal(new[] { Color.green, Color.green, Color.yellow, Color.red, Color.red }, gm.levels.Select(l => l.color));
		Assert.Equal("NEXT LEVEL", gm.btnNextNevel.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void PathIsDrawnThroughItsChildrenAndFollowed()
	{
		GameObject path = GameObject.Find("Path");
		// The extra point is made after Build and parented to the path, so path_objs must be
		// rebuilt from the children for it to show.
		GameObject extra = new GameObject("Point 5");
		extra.transform.position = new Vector3(28, 0, 0);
		extra.transform.SetParent(path.transform);
		Frames(1);
		EditorPathScript script = path.GetComponent<EditorPathScript>();
		Assert.Equal(new[] { "Point 1", "Point 2", "Point 3", "Point 4", "Point 5" }, script.path_objs.Select(t => t.gameObject.name));
		Assert.Equal(4, Host.drawn.Count(d => d.StartsWith("line")));
		Assert.Equal(4, Host.drawn.Count(d => d.StartsWith("sphere")));
		FollowPath follower = GameObject.Find("Follower").GetComponent<FollowPath>();
		// At speed 2, each 200-frame run is 4 s and so covers 8 units. The whole route from (20,
		// -2) through the five points is 2 + 4·√8, about 13.3 units, so the follower ends on the
		// last point by the second run.
		Frames(200);
		Assert.True(follower.CurrentWayPointID >= 2);
		Assert.True(follower.transform.position.x > 20);
		Frames(200);
		Assert.Equal(4, follower.CurrentWayPointID);
		Assert.Equal(new Vector3(28, 0, 0), follower.transform.position);
	}

	[Fact]
	public void SpinFreeTurnsClockwiseEasingInAndBackWhenReversed()
	{
		Frames(1);
		SpinFree spin = Named("Planet1")[0].GetComponent<SpinFree>();
		Frames(50);
		// Planet1 spins at 10 degrees a second, so 50 frames, 1 s clockwise, give -10 degrees.
		Assert.Equal(-10f, Angle(spin), 0.1f);
		spin.direction = 0;
		spin.clockwise = false;
		Frames(50);
		Assert.Equal(1f, spin.direction, 0.03f);
		Assert.InRange(Angle(spin), -5.2f, -4.8f);
	}

	/// <summary>
	/// The turn about z is read as 2·atan2(z, w), in degrees.
	/// </summary>
	static float Angle(SpinFree spin) =>
		2 * MathF.Atan2(spin.transform.rotation.z, spin.transform.rotation.w) * 180 / MathF.PI;
}
