/*
 * Ends a match: counts games played for each mode chosen by scenecount (0 single, 1 multi).
 * Whichever of the first two child panels is active decides the win or loss display and the coin
 * updates. Its buttons return to the menu or restart the mode if the player has enough coins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Over : MonoBehaviour {
public int scenecount;
public Text PlayerName0;
	public Text PlayerName1;
	public Text PlayerCoinsText0;
	public Text PlayerCoinsText1;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("AITempCoin",0);

		if (scenecount == 0)
			{
				PlayerPrefs.SetInt("SingalPlayingTotal",PlayerPrefs.GetInt("SingalPlayingTotal")+1);
			}
		else if (scenecount == 1)
				{
					PlayerPrefs.SetInt("MultiPlayingTotal",PlayerPrefs.GetInt("MultiPlayingTotal")+1);
					}

		// Child 0 is taken as the win panel and child 1 as the loss panel. If neither is active,
		// nothing more is shown or saved.
		if(transform.GetChild(0).gameObject.activeSelf==true)
		{
			PlayerName0.text=string.Empty+PlayerPrefs.GetString("PlayerName");
					if (scenecount == 0)
						{
							int PotMoneyTotal=PlayerPrefs.GetInt("PotMoneyTotal");  
																
							// In single-player, a win adds PotMoneyTotal to the saved coins, e.g.
							// a pot of 200 and 1000 coins shows and saves 1200.
							PlayerCoinsText0.text= " "+( PotMoneyTotal+PlayerPrefs.GetInt("PlayerTotalCoins"));
							PlayerPrefs.SetInt("PlayerTotalCoins",PotMoneyTotal+PlayerPrefs.GetInt("PlayerTotalCoins") );    

							PlayerPrefs.SetInt("SingalPlayerWin",PlayerPrefs.GetInt("SingalPlayerWin")+1);
						}
					else if (scenecount == 1)
						{
							int coins=PlayerPrefs.GetInt("PlayerTotalCoins");   

							PlayerCoinsText0.text=string.Empty+coins;
							PlayerPrefs.SetInt("PlayerTotalCoins",coins );    
				
							PlayerPrefs.SetInt("MultiPlayerWin",PlayerPrefs.GetInt("MultiPlayerWin")+1);
						}
		}
		else if(transform.GetChild(1).gameObject.activeSelf==true)
		{
			PlayerName1.text=string.Empty+PlayerPrefs.GetString("PlayerName");
					if (scenecount == 0)
						{
							PlayerCoinsText1.text=" "+PlayerPrefs.GetInt("PlayerTotalCoins");
							PlayerPrefs.SetInt("PlayerTotalCoins",PlayerPrefs.GetInt("PlayerTotalCoins") );    
						}
					else if (scenecount == 1)
						{
							PlayerCoinsText1.text=string.Empty+PlayerPrefs.GetInt("PlayerTotalCoins");
						}
					}
			}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClickQuit()
	{
		SceneManager.LoadScene("Menu");

	}
	public void OnClickPlayAgain(int i)
	{
		// Single-player only needs at least 500 coins and takes nothing. The four-player mode
		// takes the stake before loading, e.g. 350 coins with a stake of 100 leaves 250. With too
		// few coins, the button does nothing.
		if (i == 0) 
		{
			int coins=PlayerPrefs.GetInt("PlayerTotalCoins");
			if(coins>=500)
			{
				SceneManager.LoadScene("SinglePlayer");
			}

		}
		else
		{
			int PotMoney=PlayerPrefs.GetInt("PlayerPotCoins");
			int coins=PlayerPrefs.GetInt("PlayerTotalCoins");
		    if(coins>=PotMoney)
			{
				PlayerPrefs.SetInt("PlayerTotalCoins",coins-PotMoney);  
				SceneManager.LoadScene("FourPlayerScene");
			}
		}
	}
}
