/*
 * Shows LMC.g_enemyUnitsRemaining, slides cam in and pauses the game on enable; onYes resumes,
 * slides cam away, then deactivates itself.
 */
using UnityEngine;

public class TotalUnitsScript : MonoBehaviour {

    public TextMesh totalEnemies;
    public GameObject cam;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
    void OnEnable()
    {
        totalEnemies.text = LMC.g_enemyUnitsRemaining.ToString();
        // Estimated time keeps the tween moving while the game is paused.
        LeanTween.moveLocalY(cam, 273, 1.5f).setUseEstimatedTime(true);
        Methods.pauseGame();
    }
    void onYes()
    {
        Methods.resumeGame();
        LeanTween.moveLocalY(cam, -500, 1.5f).setUseEstimatedTime(true).setOnComplete(ontweenDone);
    }
    void ontweenDone()
    {
        gameObject.SetActive(false);
    }
}
