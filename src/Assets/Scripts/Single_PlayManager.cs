/*
 * Runs a two-seat matching game. Fifty-two card images, each named by its index, are shuffled and
 * split 26 to each of two holders, and a random target card is shown. Update consumes the nowCall
 * flag, so turns alternate: turn 1 opens the human's call and raise UI and waits for OnCallClick,
 * and turn 2 plays the AI at once. Each turn reveals that seat's next card and removes a dealt
 * card from "Collection". A card whose name equals the target's ends the game for that seat;
 * otherwise waitforcall queues the next turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Single_PlayManager : MonoBehaviour
{
    public GameObject PrefebObject;
    GameObject PrefebObjectClone; 
    GameObject ObjectParent;
    public GameObject[] cardArray;
    public GameObject[] setofPos;
    int playerACount;
    int playerBCount;
    int playerCCount;
    int playerDCount;
    int GlobleClickCount;
    int loopcall;
    private bool nowCall;
    public GameObject PlayerUI, PotIncreaseUI, FinalComapreCard;
    int CardNumber;
    int PlayerPotSelectNo;
    string CartdnumberName;
    public GameObject[] CapHighlight;
    public GameObject WinnerImage;
    public GameObject[] lostcube;
    public AudioClip CardCenterSound;
    public AudioClip CardPlaced;
    public AudioClip CongratulationsSound;
    public AudioClip YouLostSound;
    public AudioClip GameOverSound, YouWinsound;
    public GameObject Congratulationscreen;
    public GameObject LostScreen;
    public GameObject gameoverparent;
    public Canvas cs;
    public SingalplayerUI_Manager SUM;
    public Singleplayershufful SPS;
    int MoneyPlusCount;
    int plusmoney = 1000;
    // Start is called before the first frame update
    void Start()
    {
        

        PlayerPrefs.SetInt("PotMoneyTotal", plusmoney);
        PlayerPotSelectNo = PlayerPrefs.GetInt("PlayerPotCoins");
        ObjectParent = new GameObject();

        cardArray = new GameObject[52];
        ObjectParent.name = "PlayersCardObject";
        for (int i = 0; i < 52; i++)
        {
            PrefebObjectClone = Instantiate(PrefebObject);
            // Both the sprite and the object name come from the index, so a card's name is what
            // the target check compares against.
            PrefebObjectClone.GetComponent<Image>().sprite = Resources.Load<Sprite>("" + i);
            PrefebObjectClone.name = "" + i;
            PrefebObjectClone.transform.parent = ObjectParent.transform;
            cardArray[i] = PrefebObjectClone;
        }
        // Shuffling reorders only cardArray; waitforChangPosition reparents the cards in array
        // order, so this order decides each card's holder and slot.
        Shuffle(cardArray);
        StartCoroutine(waitforChangPosition());
        StartCoroutine(Waitforcard());
      
    }

    /// <summary>
    /// click is the winning seat, 1 or 2. Both lost cubes are turned on and then the winner's cube
    /// is turned off, so only the loser's cube shows. ScreenSpaceOverlay then draws the end screen
    /// over the scene: seat 1 gets the congratulations screen and seat 2 gets the lost screen.
    /// </summary>
    IEnumerator LostCubeActive(int click)
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < 2; i++)
        {
            lostcube[i].SetActive(true);
        }
        lostcube[click - 1].SetActive(false);
        gameObject.GetComponent<AudioSource>().PlayOneShot(GameOverSound);
        yield return new WaitForSeconds(2f);
        cs.renderMode = RenderMode.ScreenSpaceOverlay;
        if (click==1)
        {
            gameoverparent.SetActive(true);
            Congratulationscreen.SetActive(true);
            gameObject.GetComponent<AudioSource>().PlayOneShot(CongratulationsSound);
            yield return new WaitForSeconds(0.8f);
            gameObject.GetComponent<AudioSource>().PlayOneShot(YouWinsound);
        }
        else
        {
            gameoverparent.SetActive(true);
            LostScreen.SetActive(true);
            gameObject.GetComponent<AudioSource>().PlayOneShot(YouLostSound);
        }

        
        
    }
    IEnumerator Waitforcard()
    {
        yield return new WaitForSeconds(6.0f);
        FinalComapreCard.SetActive(true);
        gameObject.GetComponent<AudioSource>().PlayOneShot(CardCenterSound);
        // Random.Range with ints excludes 52, so the target is one of the indices 0 to 51, kept as
        // a string to match card names.
        CardNumber = Random.Range(0,52);
        CartdnumberName = ""+CardNumber;
        FinalComapreCard.GetComponent<Image>().sprite = Resources.Load<Sprite>("" + CardNumber);
        yield return new WaitForSeconds(2.5f);
        gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
        
        

    }
    public bool NowCall
    {
        get
        {
            return nowCall;

        }
        set
        {
            nowCall = value;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (nowCall)
        {
            // GlobleClickCount runs 1, 2 and then resets to 0, so turns alternate between the
            // human and the AI. nowCall is cleared before the call, so the turn code can set it
            // again for the next turn.
            GlobleClickCount++;
            nowCall = false;
            MainGamePlayLogic(GlobleClickCount);
            if(GlobleClickCount == 2)
            { GlobleClickCount = 0; }
        }
    }
    
    void Shuffle(GameObject[] a)
    {
        for(int i= a.Length - 1; i>0; i--)
        {
            // Fisher–Yates shuffle: each slot, starting from the end, swaps with a random slot at
            // or before it; the upper bound i + 1 is exclusive, so i itself can be chosen.
            int rnd = Random.Range(0, i + 1);
            GameObject temp = a[i];
            a[i] = a[rnd];
            a[rnd] = temp;
        }
    }
    IEnumerator waitforChangPosition()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 1; i < 3; i++)
        {
            // Pass i = 1 moves entries 0 to 25 into setofPos[0] and nulls them. Pass i = 2 walks 0
            // to 51, skips the nulls and moves 26 to 51 into setofPos[1].
            for (int k = 0; k < 13 * (i * 2); k++)
            {
                if (cardArray[k] != null)
                {
                    cardArray[k].transform.parent = setofPos[i - 1].transform;
                    cardArray[k] = null;

                }
           
            }
        }
        yield return new WaitForSeconds(1f);
        // Each card is reset to its holder's origin and hidden until its turn reveals it.
        // ObjectReverseLerp then pulls it towards the Cube_ object named after the holder.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 26; j++)
            {
                setofPos[i].transform.GetChild(j).transform.localPosition = new Vector3(0,0,0);
                setofPos[i].transform.GetChild(j).transform.localRotation = Quaternion.Euler(0, 0, 0);
                setofPos[i].transform.GetChild(j).gameObject.SetActive(false);
                setofPos[i].transform.GetChild(j).gameObject.AddComponent<ObjectReverseLerp>();
            } 
        }

    }

    public void MainGamePlayLogic(int click)
    {
        switch (click)
        {
            case 1: player_A(); break;
            case 2: player_B(); break;
            

        }
        PlayerCapHighlight(click);
    }
    void PlayerCapHighlight(int click)
    {
        for (int i = 0; i < 2; i++)
        {
            CapHighlight[i].SetActive(false);

        }
        CapHighlight[click-1].SetActive(true);
    }

    public void PlusMoneyInPot()
    {
        // A raise happens only when the player has at least 500 coins. Example: a pot of 1000 and
        // a player total of 3000 become 1500 and 2500, and MoneyPlusCount records the raise so the
        // AI can match it.
        if(PlayerPrefs.GetInt("PlayerTotalCoins") >= 500)
        {
            MoneyPlusCount = MoneyPlusCount + 1;
            SUM.TextCoinP.SetActive(true);

            plusmoney += 500;

            SPS.PotBox.transform.GetChild(1).GetComponent<Text>().text = "" + plusmoney;
            PlayerPrefs.SetInt("PotMoneyTotal", plusmoney);
            int i = PlayerPrefs.GetInt("PlayerTotalCoins");
            i = i - 500;
            SUM.AIplayercoins[0].text = "" + i;
            PlayerPrefs.SetInt("PlayerTotalCoins", i);
            StartCoroutine(waitforfalseTextCoinP());
        }
        
    }
    IEnumerator waitforfalseTextCoinP()
    {
        yield return new WaitForSeconds(1f);
        SUM.TextCoinP.SetActive(false);
    }

    void player_A()
    {
        PlayerUI.SetActive(true);
        PotIncreaseUI.SetActive(true);
    }
    void player_B()
    {
        // The AI matches every raise made since its last turn: after two raises it pays 1000 from
        // AITempCoin, and the pot grows by the same 1000.
        if (MoneyPlusCount > 0)
        {
            SUM.AIplayercoins[1].text = "" + (PlayerPrefs.GetInt("AITempCoin") - (MoneyPlusCount * 500));
            PlayerPrefs.SetInt("AITempCoin" , PlayerPrefs.GetInt("AITempCoin") - (MoneyPlusCount * 500));
            plusmoney += MoneyPlusCount * 500;
            SPS.PotBox.transform.GetChild(1).GetComponent<Text>().text = "" + plusmoney;
            PlayerPrefs.SetInt("PotMoneyTotal", plusmoney);
            MoneyPlusCount = 0;
        }
        gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
        // playerBCount is the AI's next card slot in setofPos[1]; it advances by one after each
        // turn.
        setofPos[1].transform.GetChild(playerBCount).gameObject.SetActive(true);
        Destroy(GameObject.Find("Collection").transform.GetChild(0).gameObject);
        // A mismatch schedules the human's turn one second later. A match puts the winner marker
        // on cap_3 and starts the end sequence with seat 2 as winner.
        if (CartdnumberName != setofPos[1].transform.GetChild(playerBCount).gameObject.name)
        {
            StartCoroutine(waitforcall());
        }
        else
        {
            setofPos[1].transform.GetChild(playerBCount).gameObject.SetActive(true);
            playerBCount++;
            Destroy(GameObject.Find("Collection").transform.GetChild(0).gameObject);
            WinnerImage.SetActive(true);
            WinnerImage.transform.position = GameObject.Find("cap_3").transform.position;
            StartCoroutine(LostCubeActive(2));
        }
        playerBCount++;



    }
    public void OnCallClick()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
       // The human's next card in setofPos[0] is revealed, and the call and raise panels close
       // until player_A opens them again.
       setofPos[0].transform.GetChild(playerACount).gameObject.SetActive(true);
        Destroy(GameObject.Find("Collection").transform.GetChild(0).gameObject);
        PlayerUI.SetActive(false);
        PotIncreaseUI.SetActive(false);


        // A mismatch passes the turn to the AI after one second. A match puts the winner marker on
        // cap_1 and ends the game with seat 1 as winner.
        if (CartdnumberName != setofPos[0].transform.GetChild(playerACount).gameObject.name)
        {
            StartCoroutine(waitforcall());
        }
        else
        {
            setofPos[0].transform.GetChild(playerACount).gameObject.SetActive(true);
            playerACount++;
            Destroy(GameObject.Find("Collection").transform.GetChild(0).gameObject);
            WinnerImage.SetActive(true);
            WinnerImage.transform.position = GameObject.Find("cap_1").transform.position;
            StartCoroutine(LostCubeActive(1));

        }
        playerACount++;

    }
    /// <summary>
    /// Update picks up nowCall on the next frame and starts the other seat's turn.
    /// </summary>
    IEnumerator waitforcall()
    {
        yield return new WaitForSeconds(1f);
        nowCall = true;
    }

}
