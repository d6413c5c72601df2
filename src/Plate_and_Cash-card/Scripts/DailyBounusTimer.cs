/*
 * Runs a slot-machine style bonus with a cooldown that survives restarts. It saves a
 * DateTime.ToBinary timestamp in "sysString" and the remaining seconds in "time". On Start,
 * ResetTimer subtracts the real time passed since that save from the remaining seconds. A spin
 * flags BonusReceived, starts a 6-hour cooldown and spins the digits for 8 seconds through
 * CoinsGenrate. It then rolls three digits and adds them to PlayerTotalCoins as one number. Update
 * counts the cooldown down and opens the spin again at zero, and OnApplicationQuit saves the
 * current countdown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyBounusTimer : MonoBehaviour {



	public Text hoursLabel;

	public Text minLabel;

	public Text secLabel;



	public float time;
	
	private  System.DateTime currentDate;
	
	private  System.DateTime oldDate;
	


	public Text CoinsCount;
	public    Text StatusText;
	public int daycounts;
	int clickcheck;
	int BonusReceivedcheck;
	int coins;
	int coindisplay;
	int daysss;
	public Button SpinButton;
	public Text[] SlotMachine_text;
	bool IsSpinStart;
	int score=0;
	public AudioClip jackpotsound;
  public AudioClip twingsound;
	void OnEnable()
	{
		
		SlotMachine_text[0].text="0"; 
		SlotMachine_text[1].text="0";
			SlotMachine_text[2].text="0";
		CoinsCount.text = "0"; 
		StatusText.text="Please wait, your JACKPOT will be active after some time, Thank You!";
	}

	void Start () 
	{
		 daycounts=PlayerPrefs.GetInt("daysss");
		 BonusReceivedcheck=PlayerPrefs.GetInt("BonusReceived");

		 // BonusReceived stays 1 from a spin until the countdown in Update clears it, so it
		 // decides whether the button starts enabled.
		 if(PlayerPrefs.GetInt("BonusReceived")<1)
			{
			SpinButton.interactable=true;
		StatusText.text="Try your luck click on TAP TO SPIN button and Get your JACKPOT";
		}
		else
		{
			SpinButton.interactable=false;
			StatusText.text="Please wait, your JACKPOT will be active after some time, Thank You!";
		}
		ResetTimer ();
	}

	void ResetTimer()
	{ 
		currentDate = System.DateTime.Now;
		long temp = System.Convert.ToInt64(PlayerPrefs.GetString("sysString", "0"));
		System.DateTime oldDate = System.DateTime.FromBinary(temp);
		System.TimeSpan difference = currentDate.Subtract(oldDate);		
		
		// Adding the difference to today's midnight and formatting it gives the hours, minutes and
		// seconds inside a day, and whole days are added separately. For example, a gap of 1 day
		// 2:03:04 formats as "02 03 04", which gives 4 + 180 + 7200 + 86400 = 93784 seconds.
		string elapsedTime = (System.DateTime.Today + difference).ToString ("HH mm ss");
		string sec = elapsedTime.Substring(6, 2);
		string min = elapsedTime.Substring(3, 2);
		string hours = elapsedTime.Substring(0, 2);

		int sec1 = int.Parse (sec);
		int min1 = int.Parse (min) * 60;
		int hour1 = int.Parse (hours) * 60 * 60;

		long  elapsedSeconds = sec1 + min1 + hour1 + difference.Days * 86400L;
		 
		// The result can be negative after a long absence. Update treats that as expired, because
		// every part of the hour/min/sec split comes out at zero or below.
		time = PlayerPrefs.GetInt("time") - elapsedSeconds;
	}

	public void OnSpinCollect()
	{
        StartCoroutine(WaitForCollectBtn());
		 
	}
	
	/// <summary>
	/// The short delay comes first, then the cooldown state is saved before the 8-second spin.
	/// Quitting during the spin still keeps the cooldown.
	/// </summary>
	IEnumerator WaitForCollectBtn()
	{
      yield return new WaitForSeconds(.1f);
             gameObject.GetComponent<AudioSource>().PlayOneShot(jackpotsound);
			PlayerPrefs .SetInt("BonusReceived",1);
			
			SpinButton.interactable = false;
			StatusText.text="Please wait !";
			IsSpinStart =true;
		PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
		// 21600 seconds is the 6-hour cooldown.
		PlayerPrefs .SetInt ("time", 21600);
		 time=21600;
		 
		PlayerPrefs.SetInt("click",0);
		  
 		daycounts++;
	 	
      // For these 8 seconds IsSpinStart is true, and CoinsGenrate changes the displayed digits on
      // every frame.
      yield return new WaitForSeconds(8f);
	       IsSpinStart =false;	

		gameObject.GetComponent<AudioSource>().PlayOneShot(twingsound);
	 
		StatusText.text="Congratulations "+PlayerPrefs.GetString("PlayerName");
		
		// The integer Random.Range excludes its upper bound, so each digit is 0–8.
		int number1=Random.Range(0,9);

		SlotMachine_text[0].text=string.Empty+number1;

		int number2=Random.Range(0,9);
		
		SlotMachine_text[1].text=string.Empty+number2;

		int number3=Random.Range(0,9);

		SlotMachine_text[2].text=string.Empty+number3;

		// The three digits are joined and parsed as the prize. For example, 3, 0 and 7 give 307
		// coins, while 0, 4 and 2 give "042", which parses as 42.
		CoinsCount.text=string.Empty+number1+string.Empty+number2+string.Empty+number3;

		int coins=PlayerPrefs.GetInt("PlayerTotalCoins");
		
		int totalCoins=coins+int.Parse(CoinsCount.text);
		
		PlayerPrefs.SetInt("PlayerTotalCoins",totalCoins);
    
    }

	void Update () {

	 CoinsGenrate();
		if (PlayerPrefs.GetInt("BonusReceived") >0) 
		{
			time -= Time.deltaTime;
	
		// Example: time = 3725.4 gives hour 1, min 2, sec 5.
		int hour = (int)time / 60 / 60 ;
		int min = (int)time / 60 % 60;
		int sec = (int)time % 60;

		// The colon inside the custom format is printed after the two-digit value, e.g. "01:".
		hoursLabel.text =  string.Format ("{0:00:}",hour);
		minLabel.text =  string.Format ("{0:00:}",min);
		secLabel.text = string.Format ("{0:00}",sec);

		// When the cooldown expires, a fresh timestamp and the full 21600 are set again and the
		// spin is re-enabled.
		if (hour <= 0 && min <= 0 && sec <= 0)
			{
					PlayerPrefs .SetInt("BonusReceived",0);
					PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
					time=21600;
					hoursLabel.text="00";
					minLabel.text="00";
					secLabel.text="00";
					SpinButton.interactable=true;
					StatusText.text="Try your luck click on TAP TO SPIN button and Get your JACKPOT";
			}
		}

	}
	void OnApplicationQuit()
	{
				PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
				// The fractional seconds are truncated when saved.
				PlayerPrefs .SetInt ("time", (int)time);
	}
	void CoinsGenrate()
	{
		// While spinning, score climbs from 1 to 9 and then wraps, so the reels show 1–9 over and
		// over.
		if (IsSpinStart) 
		{
			score++;
			SlotMachine_text[0].text=string.Empty+score;
			SlotMachine_text[1].text=string.Empty+score;
			SlotMachine_text[2].text=string.Empty+score;
			if (score == 9)
			{
				score=0;
			} 
				}
	}
	
}
