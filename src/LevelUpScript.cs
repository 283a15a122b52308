using UnityEngine;

/// <summary>
/// Slides the level-up panel in to position 0 when it is shown; confirming slides it to position 1
/// and disables the panel.
/// </summary>
public class LevelUpScript : MonoBehaviour
{

    private AnimateTweenUsingPositionArray tweenObject;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        tweenObject = gameObject.GetComponent<AnimateTweenUsingPositionArray>();
        tweenObject.MoveToPostion(0,false,0);
    }

    void OnYes()
    {
        tweenObject.MoveToPostion(1,true,0);
    }
}
