/*
 * Runs a four-seat card game. Start builds 52 card objects from one prefab and shuffles them.
 * Coroutines then deal 13 cards to each seat after 2 s and reveal a random target card after 6 s.
 * Each time nowCall is set, Update moves to the next seat (1–4) and reveals that seat's next card.
 * Seat 1 waits for OnCallClick from PlayerUI, and the other seats play at once. A card whose name
 * differs from the target sets nowCall again after 1 s through waitforcall. A match shows the
 * winner, ends the chain and leads to the win or loss screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FourPlayerManager : MonoBehaviour
{


	public GameObject PrefebObject;
	GameObject PrefebObjectClone;
	GameObject ObjectParent;

	public	GameObject[] cardArray;

	public GameObject[] setofPos;
	int playerACount=0;
	int playerBCount=0;
	int playerCCount=0;
	int playerDCount=0;
	int	GlobleClickCount=0;
	int loopcall =0;
	bool nowCall=false;
	public GameObject PlayerUI;

	public GameObject	FinalComapreCard;
	int CardNumber;
	int  PlayerPotSelectNo;

	string CartdnumberName;
	
	public GameObject[] CapHighlight;
	public GameObject WinnerImage;

	public GameObject[] lostcube;

	public AudioClip CardCenterSound;
	public AudioClip CardPlaced;
	public AudioClip  CongratulationsSound;
	public AudioClip YouLostSound;
	public AudioClip GameOverSound;
	public AudioClip YouWinsound;
	public GameObject	Congratulationscreen; 
	public GameObject	LostScreen; 
	public GameObject gameoverparent;
	
	public Canvas cs;
	// Use this for initialization
	void Start ()
	{
		
		 PlayerPotSelectNo= PlayerPrefs.GetInt("PlayerPotCoins");
		ObjectParent = new GameObject();
		// The array is replaced here, so any cards assigned in the inspector are not used.
		cardArray = new GameObject[52];
		ObjectParent.name = "PlayersCardObject";
		for (int i = 0; i < 52; i++) 
		{
			PrefebObjectClone = Instantiate (PrefebObject);
			// Cards are named "0".."51", matching their Resources sprite, so later turns can
			// compare names with CartdnumberName.
			PrefebObjectClone.GetComponent<Image> ().sprite = Resources.Load<Sprite> (i + "");
			PrefebObjectClone.name=""+i;
			PrefebObjectClone.transform.parent = ObjectParent.transform;
			cardArray[i] =PrefebObjectClone ;
			
		}


		// The two coroutines run side by side: dealing at 2 s, layout reset at 3 s, the target
		// card at 6 s and the first turn at 8.5 s.
		Shuffle (cardArray);
		
		StartCoroutine(waitforChangPosition());
		StartCoroutine(Waitforcard());
		
	}
	IEnumerator LostCubeActive(int click)
	{
		yield return new WaitForSeconds(2f);
		for(int i=0;i<4;i++)
		{ 
			lostcube[i].SetActive(true);
		}
		// Every seat except the winner (click is 1-based) gets its lost marker.
		lostcube[click-1].SetActive(false);
		gameObject.GetComponent<AudioSource>().PlayOneShot(GameOverSound);
		yield return new WaitForSeconds(2f);
		cs.renderMode=RenderMode.ScreenSpaceOverlay;
		// Only seat 1, the human seat, gets the congratulations screen.
		if(click==1)
			{
				gameoverparent.SetActive(true);
				Congratulationscreen.SetActive(true); 
				gameObject.GetComponent<AudioSource>().PlayOneShot(CongratulationsSound);
				yield return new WaitForSeconds(.8f);
 					gameObject.GetComponent<AudioSource>().PlayOneShot(YouWinsound);
			}
		else
			{  gameoverparent.SetActive(true);
				LostScreen.SetActive(true);
					gameObject.GetComponent<AudioSource>().PlayOneShot(YouLostSound);
		}
	}
	IEnumerator Waitforcard()
	{
		yield return new WaitForSeconds(6f);
		FinalComapreCard.SetActive(true) ;
		gameObject.GetComponent<AudioSource>().PlayOneShot(CardCenterSound);
		// The target is drawn from 0–51 on its own, independent of the shuffle. Because every card
		// name is a number in that range, exactly one dealt card matches it.
		CardNumber= Random.Range (0, 52);
		CartdnumberName=CardNumber.ToString();
		 FinalComapreCard.GetComponent<Image>().sprite = Resources.Load<Sprite> (""+CardNumber);
		yield return new WaitForSeconds(2.5f);
			gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
		nowCall=true;

	}
	/// <summary>
	/// Other scripts can start or hold the next turn through this property.
	/// </summary>
	public bool NowCall
		{
			get { return nowCall;}
			set{nowCall= value;}
				}
	// Update is called once per frame
	void Update ()
	{



		if(nowCall)
		{
		// The turn counter goes 1, 2, 3, 4 and then resets to 0, so the next increment brings it
		// back to seat 1.
		GlobleClickCount++;
		nowCall=false;
		MainGamePlayLogic(GlobleClickCount);

		if(GlobleClickCount==4)
		{
			GlobleClickCount=0;
		}
	}
}

void Shuffle (GameObject[] a)
	{
		
		// This is a Fisher–Yates shuffle: each position swaps with a random index at or before it.
		for (int i = a.Length - 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			GameObject tmp = a[i];
			a[i] = a[r];
			a[r] = tmp;
			
		}
	}
	IEnumerator waitforChangPosition ()
	{
		yield return new WaitForSeconds(2f);
		for (int j = 0; j < 4; j++)
		{
			// Entries already dealt are set to null, so the growing bound still gives seat j only
			// indices 13j..13j+12. For example, j = 1 scans 0–25 but finds 0–12 already null.
			for (int k = 0; k < 13*(j + 1); k++)
			{
				if (cardArray[k] != null)
				{
					cardArray[k].transform.parent = setofPos[j].transform; 
					
					cardArray[k] = null;
					
				}
				
			}
			
		}

		yield return new WaitForSeconds(1f);
		for (int j = 0; j < 4; j++)
		{
			for (int k = 0; k < 13; k++)
			{
				// Each card is centered, unrotated and hidden. It becomes visible again only when
				// its seat plays it.
				setofPos[j].transform.GetChild(k).transform.localPosition=new Vector3(0f,0f,0f);
				setofPos[j].transform.GetChild(k).transform.localRotation=Quaternion.Euler(0f,0f,0f);
				setofPos[j].transform.GetChild(k).gameObject.SetActive(false);
				setofPos[j].transform.GetChild(k).gameObject.AddComponent<ObjectReverseLerp>();
				
			}
		}
	}
	
	
	
	public void MainGamePlayLogic(int click)
	{
		switch (click)
		{
			case 1:
				player_A ();
			break;
			case 2:
				player_B ();
			break;
			case 3:
				player_C ();
			break;
			case 4:
				player_D ();
			break;
			
			default:
			break;
		}
		
		// Highlights only the cap of the seat whose turn this is.
		PlayerCapHighlight(click);
		
	}
	
	
	void PlayerCapHighlight(int click)
	{ 	for(int i=0;i<4;i++)
		{
			CapHighlight[i].SetActive(false);
		}
		CapHighlight[click-1].SetActive(true);
	}
	void player_A ()
	{
		PlayerUI.SetActive(true);
		
		
	}
	
	void player_B ()
	{	gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
		setofPos[1].transform.GetChild(playerBCount).gameObject.SetActive(true);
		Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
		// A mismatch schedules the next seat. A match never sets nowCall again, so no more turns
		// follow.
		if( CartdnumberName!= setofPos[1].transform.GetChild(playerBCount).gameObject.name)
		{
			StartCoroutine(waitforcall());
		}
		else
		{
			setofPos[1].transform.GetChild(playerBCount).gameObject.SetActive(true);
			playerBCount++;
			Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
			 WinnerImage.SetActive(true);
			WinnerImage.transform.position=GameObject.Find("cap_2").transform.position;
			StartCoroutine(LostCubeActive(2));
		}
		
		playerBCount++;
		
	}
	
	void player_C ()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
		setofPos[2].transform.GetChild(playerCCount).gameObject.SetActive(true);
		Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
		if(CartdnumberName!= setofPos[2].transform.GetChild(playerCCount).gameObject.name)
		{
			StartCoroutine(waitforcall());
		}
		else
		{   setofPos[2].transform.GetChild(playerCCount).gameObject.SetActive(true);
			playerCCount++;
			Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
				WinnerImage.SetActive(true);
			WinnerImage.transform.position=GameObject.Find("cap_3").transform.position;
			StartCoroutine(LostCubeActive(3));
		}
		
		playerCCount++;
	}
	void player_D ()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
		setofPos[3].transform.GetChild(playerDCount).gameObject.SetActive(true);
		Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
		if(CartdnumberName!= setofPos[3].transform.GetChild(playerDCount).gameObject.name)
		{
			StartCoroutine(waitforcall());
		}
		else
		{
			setofPos[3].transform.GetChild(playerDCount).gameObject.SetActive(true);
			playerDCount++;
			Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
				WinnerImage.SetActive(true);
			WinnerImage.transform.position=GameObject.Find("cap_4").transform.position;
			
			StartCoroutine(LostCubeActive(4));
		}
		
		playerDCount++;
	}
	/// <summary>
	/// The human seat's turn, triggered from PlayerUI after player_A has shown it.
	/// </summary>
	public void OnCallClick()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
		setofPos[0].transform.GetChild(playerACount).gameObject.SetActive(true);
		Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
		
		PlayerUI.SetActive(false);
		if(CartdnumberName!= setofPos[0].transform.GetChild(playerACount).gameObject.name)
		{
			StartCoroutine(waitforcall());
		}
		else
		{   setofPos[0].transform.GetChild(playerACount).gameObject.SetActive(true);
			playerACount++;
			Destroy(GameObject.Find ("Collection").transform.GetChild(0).gameObject);
			
			int coins=PlayerPrefs.GetInt("PlayerTotalCoins");
			 
			// A win pays four times the stake, e.g. a stake of 100 adds 400.
			PlayerPrefs.SetInt("PlayerTotalCoins", coins+PlayerPotSelectNo *4);
			WinnerImage.SetActive(true);
			WinnerImage.transform.position=GameObject.Find("cap_1").transform.position;
			 StartCoroutine(LostCubeActive(1));
		}
		
		playerACount++;
		
	}
	
	/// <summary>
	/// The 1-second pause spaces the turns out before Update picks up nowCall.
	/// </summary>
	IEnumerator waitforcall()
	{
		
		yield return new WaitForSeconds(1f);
		nowCall=true;
	}
}
