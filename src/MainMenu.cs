/*
 * Main menu screen. Start resets the frame rate, time scale and audio pause, which gameplay scenes
 * leave changed. It then decides whether to show the rate prompt from two stored preference
 * counters and shows ads. Buttons open the mode panel, load scenes, open store pages or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.iOS;
public class MainMenu : MonoBehaviour
{
    [Header("UI Panels")]
    public GameObject RateUs;
    public GameObject ExitDialog,Modes;
    void Awake()
    {
        MopubMediation.Instance.RequestBanner();
    }

    void Start()
    {
        Application.targetFrameRate = 60;
        // Gameplay scenes can exit with timeScale 0 and audio paused, so both are restored here.
        Time.timeScale = 1;
        AudioListener.pause = false;
        // RateUs counts menu visits and is incremented after this check, so the prompt is hidden
        // on the first visit. After RateUsBtn sets isRate to 1, it shows only on visits divisible
        // by 7, for example the 14th. After RateLater sets isRate to 0, the final branch shows it
        // on every visit.
        if (Preferences.Instance.RateUs == 0)
        {
            RateUs.SetActive(false);
        }
        else if (Preferences.Instance.isRate == 1)
        {
            if (Preferences.Instance.RateUs % 7 == 0 )
            {
                RateUs.SetActive(true);
            }
            else
            {
                RateUs.SetActive(false);
            }
        }
        else
        {
            RateUs.SetActive(true);
        }
        
        MopubMediation.Instance.ShowBanner();
        MopubMediation.Instance.ShowMainMenuInterstitial();
        Preferences.Instance.RateUs++;        
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                ExitDialog.SetActive(true);
            }
        }
    }
   
    public void PlayBtn() {
       
            Modes.SetActive(true);
    }

    public void PlayBack()
    {
        Modes.SetActive(false);
    }
    public void FreeMode()
    {
        Application.LoadLevel(4);
        // CurrentLevel 9 marks free mode, which VehicleSelection.BackBtn checks to return here.
        GameManager.Instance.CurrentLevel = 9;
    }
    public void CarrierMode()
    {
                Application.LoadLevel(3);
        
    }
    public void Exit() {
       
        Application.Quit();
    }
    public void MoreFunBtn() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Dradenor");
    }
    public void SendMail() {
        
    }
    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as "+", and this swaps them for "%20".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    /// <summary>
    /// RateUs Pannel Function
    /// </summary>
    public void RateUsBtn()
    {
        Preferences.Instance.isRate = 1;
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void RateLater()
    {
        Preferences.Instance.isRate = 0;
    }
    public void RemoveAdsUp()
    {
    }
    public void RestorePurchases()
    {
    }
}
