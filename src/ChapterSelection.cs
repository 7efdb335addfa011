/*
 * Chapter menu: Start swaps the background track and unlocks entries 0 through ChapterNum, and the
 * first chapter's button pushes a gameplay state chosen by a PlayerPrefs flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterSelection : BaseMenu
{
    
    public GameObject[] chapters;
    public int ChapterNum;


	// Use this for initialization
	void Start () {

        Singleton<SoundManager>.Instance.StopBgs();
        Singleton<SoundManager>.Instance.PlayBackGround(2);
       


        // The bound is inclusive: a ChapterNum of 1 unlocks chapters[0] and chapters[1], so the
        // array needs ChapterNum + 1 entries.
        for (int i = 0; i <= ChapterNum; i++)
        {
            chapters[i].GetComponent<SpriteAnimation>().enabled = false;
            chapters[i].transform.Find("text").gameObject.SetActive(true);
            chapters[i].GetComponent<SpriteButton>().enabled = true;
            chapters[i].GetComponent<TweenPosition>().enabled = false;
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChapterOneButtonPress()
    {
        // Only a stored 1 picks GamePlayC1_L1; an unset key reads as 0 and picks GamePlayC1_L2.
        if (PlayerPrefs.GetInt("chapOne") == 1)
        {
            
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.GamePlayC1_L1);
        }
        else
        {
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.GamePlayC1_L2);
        }

        
        
    }

    public void ChapterTwoButtonPress()
    {
        
    }
}
