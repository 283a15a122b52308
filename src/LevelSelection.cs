/*
 * Shows the level map, where 15 buttons stand for the current cycle of stages and only the current
 * one can be pressed. Enabling it records the previous scene and shows the back button. Earlier
 * buttons get sprite 16 with no collider, the current one gets sprite 16 and the dot marker, and
 * later ones get sprite 14. Pressing the button raises OnContinuePressed when a result panel is
 * attached and there is a listener. With no result panel attached, it loads the loading scene
 * instead.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public GameObject[] levels;
	public float tweenTime;

	int currentLevel ;
	public GameObject levelCompletefail;
    public GameObject Dot;

    public AnimateTweenUsingPositionArray tweenObject;
    public StoreScript store;

    public static event System.Action OnContinuePressed;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){
		Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;

        if (store.topBar.levelComplete != null)
        {
            Constants.prevScene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        }
        else if (store.topBar.MainMenu != null)
        {
            Constants.prevScene = Constants.Android_Scene.MENU;
        }
        store.topBar.btnBack.SetActive(true);
        tweenObject.MoveToPostion(0, false, 0f);
		AdManager.loadLeadBolt ();
        // Level numbers wrap into 1..15. For example, 17 becomes 2, and multiples of 15 such as 30
        // give 0, which is mapped back to 15.
        currentLevel = PreferenceManager.getLevelNumber();
        if (currentLevel > 15)
        {
            currentLevel = currentLevel % 15;
        }
        if (currentLevel == 0)
        {
            currentLevel = 15;
        }


        // After wrapping, currentLevel % 16 equals currentLevel. For level 4, indices 0-2 are
        // disabled, index 3 is enabled and gets the dot, and indices 4-14 are locked.
        for (int i = 0; i < 15; i++)
        {
            if (i < (currentLevel % 16) - 1)
            {
                levels[i].collider.enabled = false;
                levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(16);
            }
            else if (i == (currentLevel % 16) - 1)
            {
                levels[i].collider.enabled = true;
                levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(16);
                
                Dot.transform.parent = levels[i].transform;
                Dot.transform.position = levels[i].transform.position;
                LeanTween.moveLocalZ(Dot, -1f, 0.2f);
                
                Dot.SetActive(true);
                
            }
            else if (i > currentLevel % 16 - 1)
            {
                levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(14);
                levels[i].collider.enabled = false;
            }

        }
    }

	public void onLevelButton(){
		Constants.totalSpawn = 0;
		Constants.reset ();
        store.topBar.btnBack.SetActive(false);
		if( levelCompletefail != null  )
        {
            if (OnContinuePressed != null)
            {
                tweenObject.MoveToPostion(1, false, 0f);
                this.gameObject.SetActive(false);
                Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
                OnContinuePressed();

            }
		}
		else
        {
            tweenObject.MoveToPostion(1, false, 0f);
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
            Application.LoadLevel("LoadingScene");
            }
	}
}
