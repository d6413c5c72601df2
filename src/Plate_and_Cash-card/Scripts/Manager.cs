/*
 * Plays a two-sided card game against the PC. On each enable, it shuffles the card objects and
 * shows the chosen card. Each call deals the next card, alternating west for the player and east
 * for the PC. The PC calls on its own 2 s after the player's card, while the call button is shown
 * for the player's turn. The side that deals the card named CardIndexNo wins. Result then shows
 * both totals shifted by twice the stake, and only the text changes; PlayerPrefs stay as they are.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour {

   
public	GameObject[] CardArray;
	public Image CompitveCard;
	/// <summary>
	/// Starting at -1 makes the first cardThrow deal index 0, which goes to the player's side.
	/// </summary>
	int CallNumber=-1;

	public Sprite[]  CC_Sprite;
	public Text player,apponet;

	public GameObject cardpanle;
	public GameObject callbtn;
	public GameObject playagin;
	public GameObject Callbutton;
	public GameObject PotAddedPanle;

	int playpoint;
	public Text playerPot,PcPot;
	public Text TotalPot;
	public Text TotalPcPoint;
	public Text TotalPlayerPoint;
	int PlayerPoint;
	int PcPoint;
	// Use this for initialization
	void Start () {
	 
		PlayerPoint=PlayerPrefs.GetInt("_SetPlayerPoint");
        	TotalPlayerPoint.text=string.Empty+PlayerPoint;
			PcPoint=PlayerPrefs.GetInt("_SetPCPoint");
	 	TotalPcPoint.text=string.Empty+PcPoint;
			
	}
	void OnEnable()
	{
		
		 callbtn.SetActive(true); 
		
		 playagin.SetActive(false);
		
		Shuffle (CardArray);
		int number=PlayerPrefs.GetInt("CardNo");		 
		CompitveCard.sprite=CC_Sprite[number-1];
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}

	void Result()
	{
		if (player.enabled == true)
		{
			PlayerPoint=PlayerPrefs.GetInt("_SetPlayerPoint");

			// Example: a stake of 30 shows the player 500 → 560 and the PC 1000 → 940, or the
			// reverse if the PC wins.
			TotalPlayerPoint.text=string.Empty+(PlayerPoint+ (playpoint*2));
			PcPoint=PlayerPrefs.GetInt("_SetPCPoint",1000);
			TotalPcPoint.text=string.Empty+(PcPoint- (playpoint*2));
		} 
		else if (apponet.enabled == true)
		{
			PlayerPoint=PlayerPrefs.GetInt("_SetPlayerPoint");
			TotalPlayerPoint.text=string.Empty+(PlayerPoint-(playpoint*2));
			PcPoint=PlayerPrefs.GetInt("_SetPCPoint",1000);
			TotalPcPoint.text=string.Empty+(PcPoint+ (playpoint*2));
		}
		
	}
	public void OnCardClickCall()
	{
		cardThrow ();
		// An odd CallNumber means the PC just dealt, so the player's button comes back. Otherwise
		// the PC answers after 2 s.
		if (CallNumber % 2!= 0)
		{
			Callbutton.SetActive(true);
		} 
		else 
		{
			Callbutton.SetActive(false);
			StartCoroutine(waitforPcCall());
		}
	}
	
	
	
	IEnumerator waitforPcCall()
	{
		yield return new WaitForSeconds(2f);
		// The PC keeps calling only while neither side has won.
		if (player.enabled == false && apponet.enabled == false)
		{
			TotalPcPoint.text=string.Empty+(PcPoint -playpoint);
			PcPot.text=string.Empty+ playpoint;
			OnCardClickCall();
		}
		
	}
	
	void cardThrow()
	{
		CallNumber++;
		if (CallNumber % 2 == 0)
		{
			CardArray[CallNumber].SetActive(true);
			CardArray[CallNumber].GetComponent<Animator>().Play("CardWest");
			// Each dealt card is moved under the object named CardHolderClone, which is looked up
			// by name on every throw.
			CardArray[CallNumber].transform.parent = GameObject.Find ("CardHolderClone").transform;
			string CardIndexNo=PlayerPrefs.GetString("CardIndexNo");
			if(CardIndexNo==CardArray[CallNumber].name)
			{
				player .enabled=true;
				callbtn.SetActive(false);
				playagin.SetActive(true);
			}
		}
		else
		{
			CardArray[CallNumber].SetActive(true);
			CardArray[CallNumber].GetComponent<Animator>().Play("CardEast");
			CardArray[CallNumber].transform.parent =GameObject.Find ("CardHolderClone").transform;
			string CardIndexNo=PlayerPrefs.GetString("CardIndexNo");
			if(CardIndexNo==CardArray[CallNumber].name)
			{
				apponet .enabled=true;
				callbtn.SetActive(false);
				playagin.SetActive(true);
			}
		}
		Result();
	}
	void Shuffle (GameObject[] a)
	{
		for (int i = a.Length - 1; i > 0; i--)
		{
			
			int r = Random.Range(0, i + 1);
			
			GameObject tmp = a[i];
			a[i] = a[r];
			a[r] = tmp;
		}
	}
	
	
	
	
	public void PlayAgain()
	{
		gameObject.SetActive(false);
		Application.LoadLevel("Main");
	}
	public void PotEnable()
	{
		
		PotAddedPanle.SetActive(true);
	}

	public void Potclose()
	{
		PotAddedPanle.SetActive(false);
	}

	public void OnclickPotPlus()
	{
		// The check runs before adding, so the stake grows in steps of 10 up to at most 260.
		if (playpoint <= 250) 
		{
			playpoint =playpoint+10;
			playerPot.text=" "+playpoint;
			// This only changes the displayed remainder; PlayerPoint itself stays the same.
			TotalPlayerPoint.text=string.Empty+(PlayerPoint-playpoint);
		}
	
	}
}
