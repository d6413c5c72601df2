/*
 * Shows the sprite for the card picked on the selection screen and resets both starting point
 * totals whenever this panel appears. Its buttons either return to card selection or hide both
 * selection panels and open the main game panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSelctionHandle : MonoBehaviour {
 
	public GameObject CardSelectPanel;
	public GameObject MainGamePanel;
	public Sprite[] selectedcardsprite;
	public Image CardImage;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		
		int number=PlayerPrefs.GetInt("CardNo");
		 
		// CardNo is read as 1-based, so card 1 shows selectedcardsprite[0].
		CardImage.sprite=selectedcardsprite[number-1];
		// These totals are rewritten every time the panel is enabled, and Manager.Start reads them
		// as the starting scores.
		PlayerPrefs.SetInt("_SetPlayerPoint",500);
		PlayerPrefs.SetInt("_SetPCPoint",1000);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClickSelectOther()
	{
		gameObject.SetActive(false);
		CardSelectPanel.SetActive(true);


	}
	public void OnClickPlayGame()
	{
		gameObject.SetActive(false);
		CardSelectPanel.SetActive(false);
		MainGamePanel.SetActive(true);
	}
}
