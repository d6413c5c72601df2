/*
 * Deals 52 card objects, one every 0.1 seconds, from the center card's position into ObjectParent,
 * which is renamed "Collection". Clones are named 1 to PlayerCount in turn, so ObjectLerp pulls
 * each one towards its matching Cube marker. That marker is nudged 0.1 along x for each card,
 * which spreads the pile. After the last deal the table UI appears and the clones are renamed 0 to
 * 51.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShuffleManager : MonoBehaviour
{
    public GameObject CenterCubePrefeb;
    GameObject ObjectClone;
    int count = 0;
    Vector3 cubePos;
    public GameObject ObjectParent;
    public GameObject CenterCardObject;
    public GameObject[] cardplaces;
    public GameObject PotBox;
    public AudioClip CardPlaced;
    protected int PlayerCount = 4;
    // Start is called before the first frame update
    void Start()
    {
        ObjectParent.name = "Collection";
        for (int i = 0; i < 52; i++)
        {
            StartCoroutine(WaitforSpwn(i * 0.1f));
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator WaitforSpwn(float delay)
    {
        
        yield return new WaitForSeconds(delay);
        
        // count is shared by all 52 coroutines and wraps at PlayerCount, so the order runs 1, 2,
        // 3, 4, 1, and card 5 goes to Cube1 again.
        count++;
       
        gameObject.GetComponent<AudioSource>().PlayOneShot(CardPlaced);
        ObjectClone = Instantiate(CenterCubePrefeb, CenterCardObject.transform.position, CenterCardObject.transform.rotation);
        ObjectClone.transform.Rotate(0, 0, 0);
        ObjectClone.name = "" + count;
        cubePos = GameObject.Find("Cube" + count).transform.position;
        cubePos.x = cubePos.x + 0.1f;   
        GameObject.Find("Cube" + count).transform.position = cubePos;
        ObjectClone.AddComponent<ObjectLerp>();
        
        ObjectClone.transform.parent = ObjectParent.transform;
       
        if (count == PlayerCount)
        {
            count = 0;
        }
        yield return new WaitForSeconds(1f);
        // delay times ten recovers the loop index, so this check picks out the coroutine started
        // with i = 51 (delay 5.1, the last card), one second after its deal.
        float GlobleCount = delay * 10;

        if (GlobleCount == 51)
        {
            CenterCardObject.SetActive(false);

            for(int j=0; j<PlayerCount; j++)
            {
                cardplaces[j].SetActive(true);
            }
            PotBox.SetActive(true);
            for(int j=0; j <52; j++)
            {
                ObjectParent.GetComponent<Transform>().GetChild(j).name = "" + j;
            }
        }
        // This runs in every deal coroutine, 9.4 seconds plus its delay after start, so the pot
        // text is written once per card.
        yield return new WaitForSeconds(8.4f);
        PotBox.transform.GetChild(1).GetComponent<Text>().text = "" + PlayerPot();

    } 
    protected virtual int PlayerPot()
    {
        return PlayerPrefs.GetInt("PlayerPotCoins") * 4;
    }
}
