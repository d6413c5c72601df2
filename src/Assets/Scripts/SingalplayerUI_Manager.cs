/*
 * Fills the name and coin labels for both seats: index 0 is the human, read from PlayerPrefs, and
 * index 1 is an AI with a random name. After 8.6 seconds it takes a 500-coin entry from both seats
 * and shows the coin texts for two seconds. One second later it gives the first turn to the
 * Single_PlayManager on the same object through NowCall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SingalplayerUI_Manager : MonoBehaviour
{
    public Text[] Nametext;
    public Text[] AIplayercoins;
    public GameObject TextCoinP;
    public GameObject TextCoinAI;
    private string aIcoins;
    string[] names = new string[] { "Sophia", "Isabella", "Olivia", "Amit", "Raman", "Max", "Shairly", "Anjali", "Prisha", "Riya", "Saanvi", "Advik", "Jack", "William", "Lucas", "Oliver", "Prnav"};
    // Start is called before the first frame update

    public string AIcoins
    {
        get
        {
            return aIcoins;
        }
        set
        {
            aIcoins = value;
        }
    }
    void Start()
    {
        Nametext[1].text = ""+names[Random.Range(0,names.Length)];
        // The AI's coins are a random integer from the player's total up to, but not including,
        // twice that total; with 2000 coins the result falls between 2000 and 3999.
        aIcoins = (Random.Range(PlayerPrefs.GetInt("PlayerTotalCoins"), PlayerPrefs.GetInt("PlayerTotalCoins") * 2)).ToString();
        AIplayercoins[1].text = "" + aIcoins;
        // AITempCoin holds the AI balance after the entry fee, and player_B later takes matched
        // raises from it.
        PlayerPrefs.SetInt("AITempCoin", int.Parse(aIcoins) - 500);
        Nametext[0].text = "" + PlayerPrefs.GetString("PlayerName");
        AIplayercoins[0].text = ""+ PlayerPrefs.GetInt("PlayerTotalCoins");
        StartCoroutine(waitformoneySubmit());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator waitformoneySubmit()
    {
        yield return new WaitForSeconds(8.6f);
        AIplayercoins[1].text = "" + (int.Parse(aIcoins) -500);
        AIplayercoins[0].text = "" + (PlayerPrefs.GetInt("PlayerTotalCoins") - 500);
        PlayerPrefs.SetInt("PlayerTotalCoins", PlayerPrefs.GetInt("PlayerTotalCoins") - 500);
        TextCoinP.SetActive(true);
        TextCoinAI.SetActive(true);
        yield return new WaitForSeconds(2f);
        TextCoinP.SetActive(false);
        TextCoinAI.SetActive(false);
        yield return new WaitForSeconds(1f);
        GetComponent<Single_PlayManager>().NowCall = true;
    }
}
