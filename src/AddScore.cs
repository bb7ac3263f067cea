/*
 * Prompt that, when confirmed, flags the ad as watched, adds 100 to the GameManager score and
 * closes. Cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddScore : MonoBehaviour
{
    public Button btnOk, btnCancel;
    public bool watchAd;
    public GameManager GM;

    void Start()
    {
        btnOk.onClick.AddListener(() => {
            watchAd = true;
            GM.score += 100;
            // Both buttons clear GM.isUI before hiding the prompt.
            GM.isUI = false;
            gameObject.SetActive(false);
        });
        btnCancel.onClick.AddListener(() => {
            GM.isUI = false;
            gameObject.SetActive(false);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
