/*
 * The host's part of the game scene, as the engine's scene file would hold it: the camera, the
 * GameManager with its prefabs and UI, the panels, labels and waypoints, and a path with a
 * follower. The planet sits at the origin; bullets launch from the row at y = -18.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// Buttons get these two colours in their colour block from MakeButton, and the tests compare
	/// painted images against them.
	/// </summary>
	public static readonly Color SelectedColor = new Color(1, 0.8f, 0.2f);
	public static readonly Color DisabledColor = new Color(0.4f, 0.4f, 0.4f);

	/// <summary>Builds a new scene and returns its GameManager; no frame has run yet.</summary>
	public static GameManager Build()
	{
		// Reset runs first so that the objects made below are the only roots. A second call to
		// Build drops every object of the scene built before.
		Host.Reset();
		Make("Main Camera", null, new Vector3(0, 0, -100)).AddComponent<Camera>();
		GameManager gm = Make("GameManager", null, new Vector3()).AddComponent<GameManager>();

		// The point object is taken out of the scene at once and serves only as the prefab each
		// bullet keeps in pointPrefab.
		GameObject point = Host.Prefab(Make("Point", null, new Vector3()));
		gm.bulletPrefab = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			// Index i holds the prefab named Bullet(i + 1), so bulletPrefab[0] is Bullet1 and
			// bulletPrefab[11] is Bullet12.
			GameObject bullet = Host.Prefab(Make("Bullet" + (i + 1), null, new Vector3()));
			Bullet script = bullet.AddComponent<Bullet>();
			script.pointPrefab = point;
			script.reachDistance = 0.05f;
			bullet.AddComponent<SphereCollider>();
			HyperbitProjectileScript effect = bullet.AddComponent<HyperbitProjectileScript>();
			// Both particle objects are children of the bullet, so Instantiate copies them with it
			// and the copy's effect fields point at the copied children.
			effect.impactParticle = Make("Impact", bullet.transform, new Vector3());
			effect.projectileParticle = Make("Projectile", bullet.transform, new Vector3());
			gm.bulletPrefab[i] = bullet;
		}

		// Each planet is a spinning disc: four rings of cubes, 1.25 apart, round a core.
		gm.planets = new GameObject[5];
		for (int level = 0; level < 5; level++)
		{
			GameObject planet = Host.Prefab(Make("Planet" + (level + 1), null, new Vector3()));
			SpinFree spin = planet.AddComponent<SpinFree>();
			spin.spin = true;
			// Levels 0 to 4 spin at 10, 15, 20, 25 and 30.
			spin.speed = 10 + 5 * level;
			Make("Core", planet.transform, new Vector3()).AddComponent<SphereCollider>().radius = 0.6f;
			// Ring r holds 6r cubes at radius 1.25r, so 6 + 12 + 18 + 24 = 60 cubes, the outer
			// ring at radius 5. For example, ring 1 with i = 1 gives an angle of 60 degrees and a
			// position of about (0.63, 1.08, 0).
			for (int ring = 1; ring <= 4; ring++)
			{
				for (int i = 0; i < 6 * ring; i++)
				{
					float angle = 2 * System.MathF.PI * i / (6 * ring);
					GameObject cube = Make("Cube", planet.transform, new Vector3(System.MathF.Cos(angle), System.MathF.Sin(angle), 0) * (1.25f * ring));
					cube.AddComponent<SphereCollider>().radius = 0.6f;
					cube.AddComponent<Earth>();
				}
			}
			gm.planets[level] = planet;
		}
		// There are four empty slots and nothing in this method fills them.
		gm.targets = new List<Transform> { null, null, null, null };

		// The bullet buttons are not handed to the GameManager here; of them, only btn5 to btn12
		// are handed to the ad panel below.
		Button[] bullets = new Button[12];
		for (int i = 0; i < 12; i++)
			bullets[i] = MakeButton("btn" + (i + 1), null);
		gm.btnLevelUp = MakeButton("btnLevelUp", null);
		gm.btnMassUp = MakeButton("btnMassUp", null);
		gm.btnSpeedUp = MakeButton("btnSpeedUp", null);
		gm.btnAttackSpeedUp = MakeButton("btnAttackSpeedUp", null);
		gm.btnScoreUp = MakeButton("btnScoreUp", null);

		GameObject gameOver = Make("PanelGameOver", null, new Vector3());
		// The label is a child of btnGameOver, where GetComponentInChildren<Text> on the button
		// finds it.
		Make("Text", MakeButton("btnGameOver", gameOver.transform).transform, new Vector3()).AddComponent<Text>();

		gm.adPanel = Make("PanelAd", null, new Vector3());
		Ad ad = gm.adPanel.AddComponent<Ad>();
		ad.btnOk = MakeButton("btnAdOk", gm.adPanel.transform);
		ad.btnCancel = MakeButton("btnAdCancel", gm.adPanel.transform);
		ad.GM = gm;
		(ad.btn5, ad.btn6, ad.btn7, ad.btn8, ad.btn9, ad.btn10, ad.btn11, ad.btn12) =
			(bullets[4], bullets[5], bullets[6], bullets[7], bullets[8], bullets[9], bullets[10], bullets[11]);

		gm.scoreUpPanel = Make("PanelScore", null, new Vector3());
		AddScore addScore = gm.scoreUpPanel.AddComponent<AddScore>();
		addScore.btnOk = MakeButton("btnScoreOk", gm.scoreUpPanel.transform);
		addScore.btnCancel = MakeButton("btnScoreCancel", gm.scoreUpPanel.transform);
		addScore.GM = gm;

		gm.levelUpPanel = Make("PanelLevelUp", null, new Vector3());
		// The panel object and its LevelUp component are kept in two separate fields.
		gm.panelLevelUp = gm.levelUpPanel.AddComponent<LevelUp>();

		gm.txtMass = MakeText("txtMass");
		gm.txtSpeed = MakeText("txtSpeed");
		gm.txtAttackSpeed = MakeText("txtAttackSpeed");
		gm.txtScore = MakeText("txtScore");
		gm.massTxt = MakeText("massTxt");
		gm.speedTxt = MakeText("speedTxt");
		gm.attackSpeedTxt = MakeText("attackSpeedTxt");
		gm.levels = new Image[5];
		for (int i = 0; i < 5; i++)
			gm.levels[i] = Make("Level" + (i + 1), null, new Vector3()).AddComponent<Image>();

		// Direct rises straight up from the launch row; Left and Right swing out round the planet.
		for (int i = 1; i <= 3; i++)
		{
			// Direct i stands at y = -18, -14 and -10 on x = 0. Left i stands at (-3, -18), (-6,
			// -12) and (-9, -6), and Right i is its mirror on +x.
			Make("Direct " + i, null, new Vector3(0, -18 + 4 * (i - 1), 0));
			Make("Left " + i, null, new Vector3(-3 * i, -18 + 6 * (i - 1), 0));
			Make("Right " + i, null, new Vector3(3 * i, -18 + 6 * (i - 1), 0));
		}

		// The path stands at x = 20, to the side of the planet at the origin.
		GameObject path = Make("Path", null, new Vector3(20, 0, 0));
		EditorPathScript pathScript = path.AddComponent<EditorPathScript>();
		// The scene file holds path_objs as the editor's last gizmo draw left it.
		for (int i = 0; i < 4; i++)
			pathScript.path_objs.Add(Make("Point " + (i + 1), path.transform, new Vector3(20 + 2 * i, i % 2 * 2, 0)).transform);
		// The follower starts 2 units below the first point.
		FollowPath follower = Make("Follower", null, new Vector3(20, -2, 0)).AddComponent<FollowPath>();
		follower.PathToFollow = pathScript;
		follower.StartFollow = true;
		follower.Speed = 2;
		follower.reachDistance = 0.05f;
		return gm;
	}

	static GameObject Make(string name, Transform parent, Vector3 position)
	{
		var obj = new GameObject(name);
		// The position is set before the parent, and SetParent keeps the world position, so the
		// given position is a world position.
		obj.transform.position = position;
		obj.transform.SetParent(parent);
		return obj;
	}

	static Button MakeButton(string name, Transform parent)
	{
		GameObject obj = Make(name, parent, new Vector3());
		obj.AddComponent<Image>();
		Button button = obj.AddComponent<Button>();
		button.colors = new ColorBlock { selectedColor = SelectedColor, disabledColor = DisabledColor };
		return button;
	}

	static Text MakeText(string name)
	{
		return Make(name, null, new Vector3()).AddComponent<Text>();
	}
}
