/*
 * On enable, shows the new unit's name, slides cam to local Y 273 and pauses the game; onYes
 * resumes, slides cam to -500 and hides this panel once that tween ends.
 */
using UnityEngine;

public class NewUnitsScript : MonoBehaviour
{
    public TextMesh newUnitName;
    public GameObject cam;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        newUnitName.text = Constants.NEW_UNIT_NAME.ToString();
        LeanTween.moveLocalY(cam, 273f, 1.5f).setUseEstimatedTime(true);
        Methods.pauseGame();
    }

    void onYes()
    {
        Methods.resumeGame();
        LeanTween.moveLocalY(cam, -500f, 1.5f).setUseEstimatedTime(true).setOnComplete(ontweenDone);
    }
    void ontweenDone()
    {
        gameObject.SetActive(false);
    }

}
