/*
 * Stores the tapped card in PlayerPrefs and opens the panel that shows the chosen card.
 */
using UnityEngine;

public class CardSelection : MonoBehaviour {
    public GameObject SelectedCardPanel;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnCardClick(int number)
    {
        // Manager compares CardIndexNo (this object's name) against the names of dealt cards,
        // while CardNo picks the preview sprite.
        PlayerPrefs.SetString("CardIndexNo", gameObject.transform.name);
        PlayerPrefs.SetInt("CardNo",number);
        print("My selection"+gameObject.transform.name);
        SelectedCardPanel.SetActive(true);
    }
	public void onFingerExit()
	{gameObject.transform.localScale =new Vector3(1f, 1f, 1f);
	
	}
}
