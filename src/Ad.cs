/*
 * Confirmation prompt for watching an ad to use one of eight buttons. The caller first calls click
 * to store the pending index, button and colour. OK then marks that index as watched, hides the
 * prompt, restores the button colour and runs the matching GameManager action. Cancel only hides
 * the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ad : MonoBehaviour
{
    public Button btnOk, btnCancel, btnClick;
    public Color unclickColor;
    public GameManager GM;
    public int clickButton;
    public Button btn5, btn6, btn7, btn8, btn9, btn10, btn11, btn12;
    public bool watchAd5, watchAd6, watchAd7, watchAd8, watchAd9, watchAd10, watchAd11, watchAd12;

    void Start()
    {
        btnOk.onClick.AddListener(() =>
        {
            // Marks the watched flag by index. buttonClick below instead picks its action by
            // button reference, so the two are chosen independently.
            watch(clickButton);

            gameObject.SetActive(false);
            // Needs btnClick set through click first, otherwise there is no button to recolour.
            btnClick.gameObject.GetComponent<Image>().color = unclickColor;
            buttonClick();
        });
        btnCancel.onClick.AddListener(() => { gameObject.SetActive(false); });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void buttonClick()
    {
        // Matches by reference. If btnClick is none of the eight buttons, no GameManager action
        // runs.
        if (btnClick == btn5)
            GM.clickButton5();
        else if (btnClick == btn6)
            GM.clickButton6();
        else if (btnClick == btn7)
            GM.clickButton7();
        else if (btnClick == btn8)
            GM.clickButton8();
        else if (btnClick == btn9)
            GM.clickButton9();
        else if (btnClick == btn10)
            GM.clickButton10();
        else if (btnClick == btn11)
            GM.clickButton11();
        else if (btnClick == btn12)
            GM.clickButton12();
    }

    public void click(int btn, Button click, Color color)
    {
        clickButton = btn;
        btnClick = click;
        unclickColor = color;
    }

    public void watch(int btn)
    {
        switch (btn)
        {
            case 5:
                watchAd5 = true;
                break;
            case 6:
                watchAd6 = true;
                break;
            case 7:
                watchAd7 = true;
                break;
            case 8:
                watchAd8 = true;
                break;
            case 9:
                watchAd9 = true;
                break;
            case 10:
                watchAd10 = true;
                break;
            case 11:
                watchAd11 = true;
                break;
            case 12:
                watchAd12 = true;
                break;
            // An index outside 5 to 12 leaves every flag unchanged.
            default:
                break;
        }
    }
}
