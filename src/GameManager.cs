/*
 * Runs one shooting level at a time: it spawns the current planet, fires the selected bullet
 * prefab on a timer, and lets the player change the aim by clicking and buy mass, speed and
 * fire-rate levels with score. Start looks up the twelve bullet buttons by name and fills
 * `buttons`, wires every listener and spawns the first planet. Update then runs once per frame in
 * a fixed order: it sets the upgrade button states, turns levels into stats through SetLevel,
 * repaints locked buttons, runs down ad timers, keeps the chosen button selected, recomputes
 * costs, handles clicks and fires. The next-level handler advances `currentLevel` (wrapping 4 to
 * 0) and swaps in the planet for that level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	[Header("총알 목록")]
	public GameObject[] bulletPrefab;
	/// <summary>
	/// Index into `bulletPrefab`, from 0 to 11. Button N sets it to N-1, and CheckBullet and
	/// CheckTime read it back to find the matching button.
	/// </summary>
	public int bulletNumber;

	[Header("행성 목록")]
	public GameObject[] planets;

	[Header("발사 방향 리스트")]
	public List<Transform> targets;

	[Header("")]
	public List<Vector3> positions;

	[Header("총알 버튼")]
	public Button button1;
	public Button button2;
	public Button button3;
	public Button button4;
	public Button button5;
	public Button button6;
	public Button button7;
	public Button button8;
	public Button button9;
	public Button button10;
	public Button button11;
	public Button button12;
	public Button btnLevelUp;
	public Button btnMassUp;
	public Button btnSpeedUp;
	public Button btnAttackSpeedUp;
	public Button btnScoreUp;
	/// <summary>
	/// Start appends button1 to button12 in order, so index k holds button k+1 only if this list
	/// starts empty. The next-level handler depends on that order.
	/// </summary>
	public List<Button> buttons;

	[Header("레벨 표시")]
	public Text txtMass;
	public Text txtSpeed;
	public Text txtAttackSpeed;
	public Text txtScore;
	public GameObject gameOver;
	public GameObject adPanel;
	public GameObject levelUpPanel;
	public GameObject scoreUpPanel;
	public Ad ad;

	/// <summary>
	/// While true, Update shows the game-over panel, blocks clicks and stops firing. The next-level
	/// button clears it.
	/// </summary>
	public bool over;
	public Button btnNextNevel;
	/// <summary>
	/// Set true after each shot and false when the level changes.
	/// </summary>
	public bool move;

	[Header("Colors")]
	public Color selectColor;
	public Color unselectColor;
	public Color disableColor;
	/// <summary>
	/// Drives the planet choice, the unlock gates on buttons 5 to 12, CheckLevel's colouring and
	/// the level indicator colours.
	/// </summary>
	public int currentLevel;
	public Image[] levels;
	/// <summary>
	/// Seconds since the last shot. It grows each frame and is reset to 0 when a shot fires.
	/// </summary>
	public float nowTime;
	public int score;
	public Vector3 collisionPoint;
	public LevelUp panelLevelUp;

	// 레벨
	public int levelUpScore;
	public int massScore;
	public int speedScore;
	public int attackSpeedScore;
	public Text massTxt;
	public Text speedTxt;
	public Text attackSpeedTxt;

	/// <summary>
	/// Y of the last click's raycast hit. The starting value of -100 is below the -14 threshold, so
	/// before any click the triple volley treats the aim as low.
	/// </summary>
	public float y=-100;
	/// <summary>
	/// Mass, speed and fire interval are rewritten by SetLevel every frame, so these starting
	/// values only last until the first Update.
	/// </summary>
	public float mass = 100;
	public float speed = 5f;
	public float AttackSpeed = 3f; // 레벨과 관계있음 (공격속도)

	public int bulletLevel = 1;
	public int massLevel = 1;
	public int speedLevel = 1;
	public int attackSpeedLevel = 1;

	/// <summary>
	/// Per-bullet countdowns in seconds that run only while the matching `ad.watchAdN` flag is
	/// true. CheckTime resets each one to 10 when it expires.
	/// </summary>
	public float adTime5 = 10;
	public float adTime6 = 10;
	public float adTime7 = 10;
	public float adTime8 = 10;
	public float adTime9 = 10;
	public float adTime10 = 10;
	public float adTime11 = 10;
	public float adTime12 = 10;
	public float adTimeLevelUp = 10;

	/// <summary>
	/// While true, mouse clicks in Update are ignored. It is set by the score panel and the
	/// game-over state, and cleared by the next-level button.
	/// </summary>
	public bool isUI;

	#region 버튼 목록
	/// <summary>
	/// Every clickButtonN follows this pattern: set `bulletNumber` to N-1, select button N, and
	/// paint it `selectColor` and the other eleven `unselectColor`. CheckLevel may repaint locked
	/// buttons with the disabled colour later in the same frame.
	/// </summary>
	public void clickButton1()
	{
		bulletNumber = 0;
		button1.gameObject.GetComponent<Button>().Select();
		button1.gameObject.GetComponent<Image>().color = selectColor;

		button2.gameObject.GetComponent<Image>().color = unselectColor;
		button3.gameObject.GetComponent<Image>().color = unselectColor;
		button4.gameObject.GetComponent<Image>().color = unselectColor;
		button5.gameObject.GetComponent<Image>().color = unselectColor;
		button6.gameObject.GetComponent<Image>().color = unselectColor;
		button7.gameObject.GetComponent<Image>().color = unselectColor;
		button8.gameObject.GetComponent<Image>().color = unselectColor;
		button9.gameObject.GetComponent<Image>().color = unselectColor;
		button10.gameObject.GetComponent<Image>().color = unselectColor;
		button11.gameObject.GetComponent<Image>().color = unselectColor;
		button12.gameObject.GetComponent<Image>().color = unselectColor;
	}

	public void clickButton2()
	{
		bulletNumber = 1;
		button2.gameObject.GetComponent<Button>().Select();

		button1.gameObject.GetComponent<Image>().color = unselectColor;
		button2.gameObject.GetComponent<Image>().color = selectColor;

		button3.gameObject.GetComponent<Image>().color = unselectColor;
		button4.gameObject.GetComponent<Image>().color = unselectColor;
		button5.gameObject.GetComponent<Image>().color = unselectColor;
		button6.gameObject.GetComponent<Image>().color = unselectColor;
		button7.gameObject.GetComponent<Image>().color = unselectColor;
		button8.gameObject.GetComponent<Image>().color = unselectColor;
		button9.gameObject.GetComponent<Image>().color = unselectColor;
		button10.gameObject.GetComponent<Image>().color = unselectColor;
		button11.gameObject.GetComponent<Image>().color = unselectColor;
		button12.gameObject.GetComponent<Image>().color = unselectColor;
	}

	public void clickButton3()
	{
		bulletNumber = 2;
		button3.gameObject.GetComponent<Button>().Select();

		button1.gameObject.GetComponent<Image>().color = unselectColor;
		button2.gameObject.GetComponent<Image>().color = unselectColor;
		button3.gameObject.GetComponent<Image>().color = selectColor;

		button4.gameObject.GetComponent<Image>().color = unselectColor;
		button5.gameObject.GetComponent<Image>().color = unselectColor;
		button6.gameObject.GetComponent<Image>().color = unselectColor;
		button7.gameObject.GetComponent<Image>().color = unselectColor;
		button8.gameObject.GetComponent<Image>().color = unselectColor;
		button9.gameObject.GetComponent<Image>().color = unselectColor;
		button10.gameObject.GetComponent<Image>().color = unselectColor;
		button11.gameObject.GetComponent<Image>().color = unselectColor;
		button12.gameObject.GetComponent<Image>().color = unselectColor;
	}

	public void clickButton4()
	{
		bulletNumber = 3;
		button4.gameObject.GetComponent<Button>().Select();

		button1.gameObject.GetComponent<Image>().color = unselectColor;
		button2.gameObject.GetComponent<Image>().color = unselectColor;
		button3.gameObject.GetComponent<Image>().color = unselectColor;
		button4.gameObject.GetComponent<Image>().color = selectColor;

		button5.gameObject.GetComponent<Image>().color = unselectColor;
		button6.gameObject.GetComponent<Image>().color = unselectColor;
		button7.gameObject.GetComponent<Image>().color = unselectColor;
		button8.gameObject.GetComponent<Image>().color = unselectColor;
		button9.gameObject.GetComponent<Image>().color = unselectColor;
		button10.gameObject.GetComponent<Image>().color = unselectColor;
		button11.gameObject.GetComponent<Image>().color = unselectColor;
		button12.gameObject.GetComponent<Image>().color = unselectColor;
	}
	/// <summary>
	/// Buttons 5 and 6 unlock at level 1, or while their ad flag is set. Otherwise a click stores the
	/// button in the ad prompt and shows it.
	/// </summary>
	public void clickButton5()
	{
		if (currentLevel >= 1 || ad.watchAd5)
		{
			bulletNumber = 4;
			button5.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = selectColor;

			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(5, button5, unselectColor);
			adPanel.SetActive(true);
		}
	}

	public void clickButton6()
	{
		if (currentLevel >= 1 || ad.watchAd6)
		{
			bulletNumber = 5;
			button6.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = selectColor;

			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(6, button6, unselectColor);
			adPanel.SetActive(true);
		}
	}
	/// <summary>
	/// Buttons 7 and 8 unlock at level 2.
	/// </summary>
	public void clickButton7()
	{
		if(currentLevel >= 2 || ad.watchAd7)
		{
			bulletNumber = 6;
			button7.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = selectColor;

			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(7, button7, unselectColor);
			adPanel.SetActive(true);
		}
	}
	public void clickButton8()
	{
		if (currentLevel >= 2 || ad.watchAd8)
		{
			bulletNumber = 7;
			button8.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = selectColor;

			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(8, button8, unselectColor);
			adPanel.SetActive(true);
		}
	}
	/// <summary>
	/// Buttons 9 and 10 unlock at level 3.
	/// </summary>
	public void clickButton9()
	{
		if (currentLevel >= 3 || ad.watchAd9)
		{
			bulletNumber = 8;
			button9.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = selectColor;

			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(9, button9, unselectColor);
			adPanel.SetActive(true);
		}
	}
	public void clickButton10()
	{
		if (currentLevel >= 3 || ad.watchAd10)
		{
			bulletNumber = 9;
			button10.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = selectColor;

			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(10, button10, unselectColor);
			adPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Buttons 11 and 12 unlock at level 4, the last level before the wrap back to 0.
	/// </summary>
	public void clickButton11()
	{
		if (currentLevel >= 4 || ad.watchAd11)
		{
			bulletNumber = 10;
			button11.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = selectColor;

			button12.gameObject.GetComponent<Image>().color = unselectColor;
		}
		else
		{
			ad.click(11, button11, unselectColor);
			adPanel.SetActive(true);
		}
	}

	public void clickButton12()
	{
		if (currentLevel >= 4 || ad.watchAd12)
		{
			bulletNumber = 11;
			button12.gameObject.GetComponent<Button>().Select();

			button1.gameObject.GetComponent<Image>().color = unselectColor;
			button2.gameObject.GetComponent<Image>().color = unselectColor;
			button3.gameObject.GetComponent<Image>().color = unselectColor;
			button4.gameObject.GetComponent<Image>().color = unselectColor;
			button5.gameObject.GetComponent<Image>().color = unselectColor;
			button6.gameObject.GetComponent<Image>().color = unselectColor;
			button7.gameObject.GetComponent<Image>().color = unselectColor;
			button8.gameObject.GetComponent<Image>().color = unselectColor;
			button9.gameObject.GetComponent<Image>().color = unselectColor;
			button10.gameObject.GetComponent<Image>().color = unselectColor;
			button11.gameObject.GetComponent<Image>().color = unselectColor;
			button12.gameObject.GetComponent<Image>().color = selectColor;
		}
		else
		{
			ad.click(12, button12, unselectColor);
			adPanel.SetActive(true);
		}
	}
	#endregion

	/// <summary>
	/// The order matters: `ad` must be read from the panel before it is hidden, and the buttons
	/// must be found and listed before their colours are read and the next-level handler indexes
	/// `buttons`.
	/// </summary>
	private void Start()
	{
		isUI = false;
		btnMassUp.interactable = false;
		btnSpeedUp.interactable = false;
		btnAttackSpeedUp.interactable = false;
		ad = adPanel.GetComponent<Ad>();
		adPanel.SetActive(false);
		levelUpPanel.SetActive(false);
		scoreUpPanel.SetActive(false);
		bulletLevel = 1;
		massLevel = 1;
		speedLevel = 1;
		attackSpeedLevel = 1;
		y = -100;
		// `planet` is a local captured by the next-level lambda below. The lambda reassigns it on
		// each click, so the following click destroys the most recent planet rather than the first
		// one.
		var planet = Instantiate(planets[currentLevel]);
		planet.name = planets[currentLevel].name;
		button1 = GameObject.Find("btn1").GetComponent<Button>();
		button2 = GameObject.Find("btn2").GetComponent<Button>();
		button3 = GameObject.Find("btn3").GetComponent<Button>();
		button4 = GameObject.Find("btn4").GetComponent<Button>();
		button5 = GameObject.Find("btn5").GetComponent<Button>();
		button6 = GameObject.Find("btn6").GetComponent<Button>();
		button7 = GameObject.Find("btn7").GetComponent<Button>();
		button8 = GameObject.Find("btn8").GetComponent<Button>();
		button9 = GameObject.Find("btn9").GetComponent<Button>();
		button10 = GameObject.Find("btn10").GetComponent<Button>();
		button11 = GameObject.Find("btn11").GetComponent<Button>();
		button12 = GameObject.Find("btn12").GetComponent<Button>();
		// Appended in button order, so `buttons[k]` is button k+1. The next-level handler depends
		// on this.
		buttons.Add(button1);
		buttons.Add(button2);
		buttons.Add(button3);
		buttons.Add(button4);
		buttons.Add(button5);
		buttons.Add(button6);
		buttons.Add(button7);
		buttons.Add(button8);
		buttons.Add(button9);
		buttons.Add(button10);
		buttons.Add(button11);
		buttons.Add(button12);
		// The colours come from button1's own ColorBlock and its current Image tint, so the
		// unselected colour is whatever button1 shows when the scene loads.
		selectColor = button1.colors.selectedColor;
		unselectColor = button1.GetComponent<Image>().color;
		disableColor = button1.colors.disabledColor;
		// Only buttons 1 to 4 are painted here. Buttons 5 to 12 get their colour from CheckLevel
		// in the first Update.
		button1.gameObject.GetComponent<Button>().Select();
		button1.gameObject.GetComponent<Image>().color = selectColor;
		button2.gameObject.GetComponent<Image>().color = unselectColor;
		button3.gameObject.GetComponent<Image>().color = unselectColor;
		button4.gameObject.GetComponent<Image>().color = unselectColor;

		button1.onClick.AddListener(() => { clickButton1(); });
		button2.onClick.AddListener(() => { clickButton2(); });
		button3.onClick.AddListener(() => { clickButton3(); });
		button4.onClick.AddListener(() => { clickButton4(); });
		button5.onClick.AddListener(() => { clickButton5(); });
		button6.onClick.AddListener(() => { clickButton6(); });
		button7.onClick.AddListener(() => { clickButton7(); });
		button8.onClick.AddListener(() => { clickButton8(); });
		button9.onClick.AddListener(() => { clickButton9(); });
		button10.onClick.AddListener(() => { clickButton10(); });
		button11.onClick.AddListener(() => { clickButton11(); });
		button12.onClick.AddListener(() => { clickButton12(); });

		// The three upgrade listeners only spend score when it covers the current cost. For
		// example, with score 12 and mass cost 10, the score becomes 2 and `massLevel` rises by
		// one.
		btnLevelUp.onClick.AddListener(() => { bulletLevel++; });
		btnMassUp.onClick.AddListener(() => { if(score >= massScore) { score -= massScore; massLevel++; } });
		btnSpeedUp.onClick.AddListener(() => { if(score>= speedScore) { score -= speedScore; speedLevel++; } });
		btnAttackSpeedUp.onClick.AddListener(() => { if(score >= attackSpeedScore) { score -= attackSpeedScore; attackSpeedLevel++; } });
		// Opening the score panel sets `isUI` so that clicks on the panel do not also retarget
		// shots.
		btnScoreUp.onClick.AddListener(() => { scoreUpPanel.SetActive(true); isUI = true; });

		gameOver = GameObject.Find("PanelGameOver");
		btnNextNevel = GameObject.Find("btnGameOver").GetComponent<Button>();
		// Resets the game-over state, advances the level, repaints the two newly unlocked buttons,
		// replaces the planet and restores the Direct waypoints and the planet as the aim.
		btnNextNevel.onClick.AddListener(() =>
		{
			over = false;
			gameOver.SetActive(false);
			isUI = false;
            move = false;
            // Level 4 wraps to 0, so `currentLevel` stays within the five-entry range expected by
            // `planets` and `levels`.
            if (currentLevel == 4)
                currentLevel = 0;
			else
				currentLevel++;
            // Repaints the pair of buttons the new level unlocks, because CheckLevel stops
            // painting them disabled but never repaints them itself. Level 1 gives indices 4 and 5
            // (buttons 5 and 6), level 4 gives 10 and 11, and the wrap to 0 gives 2 and 3.
            buttons[currentLevel * 2 + 2].gameObject.GetComponent<Image>().color = unselectColor;
            buttons[currentLevel * 2 + 3].gameObject.GetComponent<Image>().color = unselectColor;
            // Destroys the planet held by the captured local, then stores the new instance in that
            // same local for the next click.
            Destroy(planet);
            planet = Instantiate(planets[currentLevel]);
			planet.name = planets[currentLevel].name;
            // The waypoint transforms are looked up again by name, and slot 3 aims at the new
            // planet. This undoes any Left or Right choice and any click marker from the previous
            // level.
            targets[0] = GameObject.Find("Direct 1").transform;
            targets[1] = GameObject.Find("Direct 2").transform;
            targets[2] = GameObject.Find("Direct 3").transform;
            targets[3] = planet.transform;
        });
		// The panel is hidden only after `GameObject.Find` has located it, because Find does not
		// return inactive objects.
		gameOver.SetActive(false);
		targets[0] = GameObject.Find("Direct 1").transform;
		targets[1] = GameObject.Find("Direct 2").transform;
		targets[2] = GameObject.Find("Direct 3").transform;
		targets[3] = planet.transform;
		// Fires one bullet of the default type straight away. The timer in Update handles the
		// shots after that.
		Instantiate(bulletPrefab[bulletNumber], targets[0].position, targets[0].rotation);
		move = true;
	}

	/// <summary>
	/// Runs the per-frame loop: upgrade button states, stats, colours, ad timers, selection, costs,
	/// labels, click handling, timed firing, level indicators and the game-over panel.
	/// </summary>
	private void Update()
	{
        // 레벨 (질량 최대)
        if (score > massScore)
		{
			btnMassUp.interactable = true;
		}
		else
		{
			btnMassUp.interactable = false;
		}
        // 레벨 (스피드 최대)
        if (score > speedScore)
        {
			btnSpeedUp.interactable = true;
        }
        else
        {
			btnSpeedUp.interactable = false;
		}
        // 레벨 (어택스피드 최대)
        if (score > attackSpeedScore)
        {
			btnAttackSpeedUp.interactable = true;
        }
        else
        {
			btnAttackSpeedUp.interactable = false;

		}

		// SetLevel must run before the fire check below, so that a fire-rate purchase changes
		// `AttackSpeed` in the same frame.
		SetAd();
		SetLevel();
		CheckLevel();
		CheckTime();
		CheckBullet();
		txtMass.text = "LV" + massLevel;
		txtSpeed.text = "LV" + speedLevel;
		txtAttackSpeed.text = "LV" + attackSpeedLevel;
		txtScore.text = score.ToString();

		// Each cost is 5 per level, so level 3 costs 15. At level 30 or above the cost becomes 0,
		// and SetAd has already disabled the button.
		if(massLevel >= 30)
        {
			massScore = 0;

        }
        else
        {
			massScore = massLevel * 5;
		}

		if (speedLevel >= 30)
		{
			speedScore = 0;

		}
		else
		{
			speedScore = speedLevel * 5;
		}
		if (attackSpeedLevel >= 30)
		{
			attackSpeedScore = 0;

		}
		else
		{
			attackSpeedScore = attackSpeedLevel * 5;
		}

		massTxt.text = massScore.ToString();
		speedTxt.text = speedScore.ToString();
		attackSpeedTxt.text = attackSpeedScore.ToString();

		// Time is accumulated even while `over` is true, so the first shot after a level change
		// can fire at once if enough time has built up.
		nowTime += Time.deltaTime;
		RaycastHit hit;
		// Clicks are ignored during game over and while a panel sets `isUI`. A click on empty
		// space with no raycast hit leaves the targets unchanged.
		if (Input.GetMouseButtonDown(0) && !over && !isUI)
		{
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                y = hit.point.y;

                // Chooses the waypoint set from the hit point. For example, (3, -5) uses Right,
                // (-2, 0) uses Left and (1, -20) uses Direct. The Direct set is also used when
                // slot 3 equals the transform stored in `planets` for this level.
                if (targets[3] != planets[currentLevel].transform && hit.point.x >= 0 && hit.point.y > -14)
                {
                    targets[0] = GameObject.Find("Right 1").transform;
                    targets[1] = GameObject.Find("Right 2").transform;
                    targets[2] = GameObject.Find("Right 3").transform;
                }
                else if (targets[3] != planets[currentLevel].transform && hit.point.x < 0 && hit.point.y > -14)
                {
                    targets[0] = GameObject.Find("Left 1").transform;
                    targets[1] = GameObject.Find("Left 2").transform;
                    targets[2] = GameObject.Find("Left 3").transform;
                }
                else if (hit.point.y <= -14 || targets[3] == planets[currentLevel].transform)
                {
                    targets[0] = GameObject.Find("Direct 1").transform;
                    targets[1] = GameObject.Find("Direct 2").transform;
                    targets[2] = GameObject.Find("Direct 3").transform;
                }

                // A click on an object named "Cube" or "Core" creates a new empty GameObject at
                // the hit point and aims slot 3 at it. Each such click creates another object.
                if (hit.collider.gameObject.name == "Cube" || hit.collider.gameObject.name == "Core")
				{
                    GameObject targetObject = new GameObject();
                    targetObject.transform.position = hit.point;
                    targets[3] = targetObject.transform;
                }
            }
        }

		// Fires when the elapsed time exceeds the interval. At fire-rate level 1 that is 2.94
		// seconds, and at level 30 it is 1.2 seconds.
		if (nowTime > AttackSpeed && !over && currentLevel <= 4)
		{
			// These two prefabs fire a volley of three bullets at x = -1, 0 and 1 (y = -18)
			// instead of one bullet at the current waypoint.
			if(bulletPrefab[bulletNumber].name == "Bullet6" || bulletPrefab[bulletNumber].name == "Bullet9")
            {
                // This moves the waypoint object itself, so after the volley slot 0's transform
                // stays at (1, -18, 0). When the last click was low (y <= -14), slots 1 and 2 are
                // also pinned to (-1, -18, 0).
                targets[0].position = new Vector3(-1, -18, 0);
                if (y <= -14)
                {
                    targets[1].position = new Vector3(-1, -18, 0);
                    targets[2].position = new Vector3(-1, -18, 0);
                }
                Instantiate(bulletPrefab[bulletNumber], targets[0].position, targets[0].rotation);
                targets[0].position = new Vector3(0, -18, 0);
                if (y <= -14)
                {
                    targets[1].position = new Vector3(-1, -18, 0);
                    targets[2].position = new Vector3(-1, -18, 0);
                }
                Instantiate(bulletPrefab[bulletNumber], targets[0].position, targets[0].rotation);
                targets[0].position = new Vector3(1, -18, 0);
                if (y <= -14)
                {
                    targets[1].position = new Vector3(-1, -18, 0);
                    targets[2].position = new Vector3(-1, -18, 0);
                }
                Instantiate(bulletPrefab[bulletNumber], targets[0].position, targets[0].rotation);
            }
            else
            {
                Instantiate(bulletPrefab[bulletNumber], targets[0].position, targets[0].rotation);
            }
            // Resetting `nowTime` here starts the next interval from this shot, not from the
            // scheduled time.
            move = true;
			nowTime = 0;
		}

		// The label is rewritten every frame, so any text set in the editor is replaced.
		btnNextNevel.GetComponentInChildren<Text>().text = "NEXT LEVEL";
		// Levels before the current one are green, the current one is yellow and later ones are
		// red. For example, with `currentLevel` 2 the indicators are green, green, yellow, red,
		// red.
		for (int i = 0; i < levels.Length; i++)
		{
			if (i < currentLevel)
				levels[i].color = Color.green;
			else if (i == currentLevel)
				levels[i].color = Color.yellow;
			else if (i > currentLevel)
				levels[i].color = Color.red;
        }
		// Showing the panel also sets `isUI`, which keeps clicks blocked until the next-level
		// button clears both flags.
		if (over)
		{
			gameOver.SetActive(true);
			isUI = true;
		}
		else
		{
			gameOver.SetActive(false);
		}
	}

	/// <summary>
	/// Turns the levels into stats. Mass runs from 106 at level 1 to 280 at level 30, speed from
	/// 4.7 to 10.5, and the fire interval from 2.94 to 1.2 seconds.
	/// </summary>
	private void SetLevel()
	{
		mass = 100 + 6 * massLevel;
		speed = 4.5f + 0.2f * speedLevel;
		AttackSpeed = 3f - 0.06f * attackSpeedLevel;
	}
    /// <summary>
    /// Enables each upgrade button below level 30 and disables it at 30 or above. Because it runs
    /// after the score checks in Update, its result is the one that stands each frame.
    /// </summary>
    private void SetAd()
    {
        // (질량)
        if (massLevel < 30)
        {
            btnMassUp.interactable = true;
        }
        else if (massLevel >= 30)
        {
            btnMassUp.interactable = false;
        }
        // (스피드)
        if (speedLevel < 30)
        {
            btnSpeedUp.interactable = true;
        }
        else if (speedLevel >= 30)
        {
            btnSpeedUp.interactable = false;
        }
        // (어택 스피드)
        if (attackSpeedLevel < 30)
        {
            btnAttackSpeedUp.interactable = true;
        }
        else if (attackSpeedLevel >= 30)
        {
            btnAttackSpeedUp.interactable = false;
        }
    }

	/// <summary>
	/// Each frame, paints the buttons still locked at the current level with `disableColor`, unless
	/// that bullet's ad flag is set. At level 0 that is buttons 5 to 12, at level 1 buttons 7 to
	/// 12, at level 2 buttons 9 to 12, at level 3 buttons 11 and 12, and at level 4 none.
	/// </summary>
	void CheckLevel()
	{
        if (currentLevel == 0)
        {
			if (!ad.watchAd5)
			{
			button5.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd6)
        {
            button6.gameObject.GetComponent<Image>().color = disableColor;

            }
			if (!ad.watchAd7)
        {
            button7.gameObject.GetComponent<Image>().color = disableColor;

        }
			if (!ad.watchAd8)
			{
			button8.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd9)
        {
            button9.gameObject.GetComponent<Image>().color = disableColor;

        }
			if (!ad.watchAd10)
        {
            button10.gameObject.GetComponent<Image>().color = disableColor;

        }
			if (!ad.watchAd11)
        {
            button11.gameObject.GetComponent<Image>().color = disableColor;
        }
			if (!ad.watchAd12)
			{
            button12.gameObject.GetComponent<Image>().color = disableColor;
            }
        }
		else if(currentLevel == 1)
        {
			if (!ad.watchAd7)
			{
				button7.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd8)
			{
				button8.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd9)
			{
				button9.gameObject.GetComponent<Image>().color = disableColor;

			}
			if (!ad.watchAd10)
			{
				button10.gameObject.GetComponent<Image>().color = disableColor;

			}
			if (!ad.watchAd11)
			{
				button11.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd12)
			{
                button12.gameObject.GetComponent<Image>().color = disableColor;
			}
		}
		else if (currentLevel == 2)
		{
			if (!ad.watchAd9)
			{
				button9.gameObject.GetComponent<Image>().color = disableColor;

			}
			if (!ad.watchAd10)
			{
				button10.gameObject.GetComponent<Image>().color = disableColor;

			}
			if (!ad.watchAd11)
			{
				button11.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd12)
			{
                button12.gameObject.GetComponent<Image>().color = disableColor;
			}
		}
		else if (currentLevel == 3)
		{
			if (!ad.watchAd11)
			{
				button11.gameObject.GetComponent<Image>().color = disableColor;
			}
			if (!ad.watchAd12)
			{
                button12.gameObject.GetComponent<Image>().color = disableColor;
			}
		}
		else if (currentLevel != 4)
        {
            button1.gameObject.GetComponent<Image>().color = unselectColor;
            button2.gameObject.GetComponent<Image>().color = unselectColor;
            button3.gameObject.GetComponent<Image>().color = unselectColor;
            button4.gameObject.GetComponent<Image>().color = unselectColor;
            button5.gameObject.GetComponent<Image>().color = unselectColor;
            button6.gameObject.GetComponent<Image>().color = unselectColor;
            button7.gameObject.GetComponent<Image>().color = unselectColor;
            button8.gameObject.GetComponent<Image>().color = unselectColor;
            button9.gameObject.GetComponent<Image>().color = unselectColor;
            button10.gameObject.GetComponent<Image>().color = unselectColor;
            button11.gameObject.GetComponent<Image>().color = unselectColor;
            button12.gameObject.GetComponent<Image>().color = unselectColor;
        }
	}

	/// <summary>
	/// Each ad flag from 5 to 12 has its own timer that counts down only while the flag is true.
	/// When a timer reaches 0, the flag is cleared, the timer goes back to 10, and the selection
	/// falls back to bullet 1 if that bullet was selected. The timers are `adTime5` for
	/// `bulletNumber` 4 through `adTime12` for 11.
	/// </summary>
	public void CheckTime()
	{
		if (ad.watchAd5)
        {
			adTime5 -= Time.deltaTime;
        }
		// The check uses `<= 0` because a frame's `deltaTime` can carry the timer past zero. A
		// timer that stops partway (flag cleared elsewhere) keeps its remaining time for the next
		// ad.
		if(adTime5 <= 0)
        {
			ad.watchAd5 = false;
			if(bulletNumber == 4)
				clickButton1();
			adTime5 = 10;
        }
        if (ad.watchAd6)
        {
            adTime6 -= Time.deltaTime;
        }
        if (adTime6 <= 0)
        {
            ad.watchAd6 = false;
            if (bulletNumber == 5)
				clickButton1();
			adTime6 = 10;
        }
        if (ad.watchAd7)
        {
            adTime7 -= Time.deltaTime;
        }
        if (adTime7 <= 0)
        {
            ad.watchAd7 = false;
            if (bulletNumber == 6)
				clickButton1();
			adTime7 = 10;
        }
        if (ad.watchAd8)
        {
            adTime8 -= Time.deltaTime;
        }
        if (adTime8 <= 0)
        {
            ad.watchAd8 = false;
            if (bulletNumber == 7)
                clickButton1();
            adTime8 = 10;
        }
        if (ad.watchAd9)
        {
            adTime9 -= Time.deltaTime;
        }
        if (adTime9 <= 0)
        {
            ad.watchAd9 = false;
            if (bulletNumber == 8)
                clickButton1();
            adTime9 = 10;
        }
        if (ad.watchAd10)
        {
            adTime10 -= Time.deltaTime;
        }
        if (adTime10 <= 0)
        {
            ad.watchAd10 = false;
			if (bulletNumber == 9)
                clickButton1();
            adTime10 = 10;
        }
        if (ad.watchAd11)
        {
            adTime11 -= Time.deltaTime;
        }
        if (adTime11 <= 0)
        {
            ad.watchAd11 = false;
            if (bulletNumber == 10)
                clickButton1();
            adTime11 = 10;
        }
        if (ad.watchAd12)
        {
            adTime12 -= Time.deltaTime;
        }
        if (adTime12 <= 0)
        {
            ad.watchAd12 = false;
            if (bulletNumber == 11)
                clickButton1();
            adTime12 = 10;
        }
    }

	/// <summary>
	/// Re-selects the button for `bulletNumber` every frame, so clicking elsewhere in the UI does
	/// not leave the chosen bullet unselected. A value outside 0 to 11 selects nothing.
	/// </summary>
	public void CheckBullet()
	{
		if(bulletNumber == 0)
			button1.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 1)
			button2.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 2)
			button3.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 3)
			button4.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 4)
			button5.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 5)
			button6.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 6)
			button7.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 7)
			button8.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 8)
			button9.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 9)
			button10.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 10)
			button11.gameObject.GetComponent<Button>().Select();
		if (bulletNumber == 11)
			button12.gameObject.GetComponent<Button>().Select();
    }
}
