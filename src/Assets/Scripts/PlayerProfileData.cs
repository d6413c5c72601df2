/*
 * Fills the profile labels with stored statistics each time the object is enabled. It reads single
 * and multiplayer totals and wins, the coin balance and the player name from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileData : MonoBehaviour
{
    public Text S_Win, S_Lost, S_Total;
    public Text M_Win, M_Lost, M_Total;
    public Text TotalCoins;
    public Text PlayerName;
    void OnEnable()
    {
        S_Total.text = "" + PlayerPrefs.GetInt("SingalPlayingTotal");
        S_Win.text = "" + PlayerPrefs.GetInt("SingalPlayerWin");
        // Losses are derived, not stored: 10 games played with 4 wins shows 6 lost. Missing keys
        // read as 0.
        int i = PlayerPrefs.GetInt("SingalPlayingTotal") -PlayerPrefs.GetInt("SingalPlayerWin");
        S_Lost.text = "" + i;

        M_Total.text = "" + PlayerPrefs.GetInt("MultiPlayingTotal");
        M_Win.text = "" + PlayerPrefs.GetInt("MultiPlayerWin");
        int j = PlayerPrefs.GetInt("MultiPlayingTotal") - PlayerPrefs.GetInt("MultiPlayerWin");
        M_Lost.text = "" + j;

        TotalCoins.text = "" + PlayerPrefs.GetInt("PlayerTotalCoins");
        PlayerName.text = "" + PlayerPrefs.GetString("PlayerName");


    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
