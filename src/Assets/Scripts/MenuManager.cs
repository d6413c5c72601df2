/*
 * Drives the main menu by switching panel GameObjects on and off from button callbacks, and spins
 * a decorative object while the main panel shows. Forward buttons hide the main panel and show one
 * sub-panel. The shared back handler hides the panel its key names and then reshows the main
 * panel. Game launches check the coin balance in PlayerPrefs and either load a scene or flash a
 * message box that a coroutine hides later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject HelpMenu;
    public GameObject AboutMenu;
    public GameObject MainMenu;
    public GameObject SettingMenu;
    public GameObject GameState;
    public GameObject PotTableSelectionMenu;
    public GameObject RayObject;
    public GameObject MessageBox;
    /// <summary>
    /// Subject and text that shareApp attaches to the send intent.
    /// </summary>
    private string subject = "Ek Patti Poker,PLAY THIS AWESOME GAME. GET IT ON THE PLAYSTORE AT THIS LINK";
    private string body = "https://play.google.com/store/apps/details?id=com.example.ekpattipoker&hl=en";

    // Start is called before the first frame update
    void Start()
    {
         
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is scaled by frame time, so it turns 30 degrees per second around the
        // forward axis; at 60 fps that is 0.5 degrees per frame.
        if (MainMenu.activeSelf)
        {
            RayObject.transform.Rotate(Vector3.forward * 30.0f * Time.deltaTime);
        }
        
        
        
    }
    public void OnPlayClick()
    {
        GameState.SetActive(true);
        MainMenu.SetActive(false);
    }
    public void OnAboutClick()
    {
        MainMenu.SetActive(false);
        AboutMenu.SetActive(true);
    }
    public void OnHelpClick()
    {
        HelpMenu.SetActive(true);
        MainMenu.SetActive(false);
    }
    public void OnSettingClick()
    {
        MainMenu.SetActive(false);
        SettingMenu.SetActive(true);
    }
    /// <summary>
    /// Callback is a key string set on the button. An unmatched key hides nothing but still brings
    /// the main panel back.
    /// </summary>
    public void OnBackClick(string Callback)
    {
        switch (Callback)
        {
            case "HelpBack":
                HelpMenu.SetActive(false);
                break;
            case "AboutBack":
                AboutMenu.SetActive(false);
                break;
            case "SettingBack":
                SettingMenu.SetActive(false);
                break;
            case "GameStateBack":
                GameState.SetActive(false);
                break;
            case  "PotMenuBack":
                PotTableSelectionMenu.SetActive(false);
                break;
        }
        MainMenu.SetActive(true);
    }
    public void OnGameStateclick(string gamestate)
    {
        switch (gamestate)
        {
            case "OnePlayer":
                // This needs at least 500 stored coins but deducts none of them; a missing key
                // reads as 0 and fails the check.
                if (PlayerPrefs.GetInt("PlayerTotalCoins") >=500)
                {
                    SceneManager.LoadScene("SinglePlayer");
                }
                else
                {
                    MessageBox.SetActive(true);
                    StartCoroutine(waitMessageBoxFalse());
                }
                break;
            case "FourPlayer":
                PotTableSelectionMenu.SetActive(true);
                GameState.SetActive(false);
                break;


        }

    }
    /// <summary>
    /// Commits the pot before the scene loads: with 1200 coins and POT 500, PlayerPotCoins becomes
    /// 500 and the balance 700.
    /// </summary>
    public void OnPotCoinSelectClick(int POT)
    {
        if(PlayerPrefs.GetInt("PlayerTotalCoins") >= POT)
        {
            PlayerPrefs.SetInt("PlayerPotCoins",POT);

            int i = PlayerPrefs.GetInt("PlayerTotalCoins");
            PlayerPrefs.SetInt("PlayerTotalCoins", i-POT);
            SceneManager.LoadScene("FourPlayerScene");
        }
        else
        {
            MessageBox.SetActive(true);
            StartCoroutine(waitMessageBoxFalse());
        }
    }
    /// <summary>
    /// Hides the message box two seconds after a shortfall; each failed attempt starts its own
    /// timer.
    /// </summary>
    IEnumerator waitMessageBoxFalse()
    {
        yield return new WaitForSeconds(2f);
        MessageBox.SetActive(false);
    }
    /// <summary>
    /// Builds a plain-text ACTION_SEND intent through Unity's Java bridge and starts it from the
    /// current Unity activity, so it only works on Android.
    /// </summary>
    public void shareApp()
    { 
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
