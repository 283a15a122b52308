/*
 * Moves this object, in local space and with iTween, to one of the positionTarget points picked by
 * index, optionally after a delay, and can deactivate it on arrival. Each request first stops this
 * component's coroutines, so a new move cancels a delayed one that is still waiting. With zero
 * delay and no callback, the tween starts at once and iTween deactivates the object through
 * disable. Otherwise a coroutine waits out the delay, starts the tween, then waits the tween's
 * length before it runs the callback and deactivates.
 */
using UnityEngine;
using System.Collections;
using System;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{


    public Vector3[] positionTarget;
    /// <summary>
    /// Tween length in seconds. The coroutine path also waits this long before its callback and
    /// deactivation, so changing it moves both.
    /// </summary>
    public float time = 0.7f;
    public iTween.EaseType easetype = iTween.EaseType.linear;

    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay)
    {
        // An index at or past the array length makes the call do nothing.
        if (i < positionTarget.Length)
        {
            StopAllCoroutines();
            if (delay == 0)
            {
                startWithoutDelay(i, shouldDisableAfterFinish);
            }
            else
            {
                StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish, delay, () => { }));
            }


        }
    }

    /// <summary>
    /// Unlike the other overload, this one goes through the coroutine even when delay is 0, so
    /// onComplete runs only after time seconds.
    /// </summary>
    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay, Action onComplete)
    {
        if (i < positionTarget.Length)
        {
            StopAllCoroutines();
            StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish, delay, onComplete));
        }
    }

    /// <summary>
    /// iTween.Stop cancels any move still running on this object so two moves do not fight, and a
    /// new request stops a delayed one still pending. The callback and the disable are timed by
    /// waiting the tween's own length instead of using an iTween callback.
    /// </summary>
    IEnumerator startAfterDelay(int i, bool shouldDisable, float delay, Action onComplete)
    {
        yield return new WaitForSeconds(delay);
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget[i],
                                               "time", time,
                                               "islocal", true,
                                               "easetype", easetype)

                                               );
        yield return new WaitForSeconds(time);
        onComplete();
        if (shouldDisable)
        {
            gameObject.SetActive(false);
        }

    }

    void startWithoutDelay(int i, bool shouldDisable)
    {
        iTween.Stop(gameObject);
        if (shouldDisable)
        {
            // The oncomplete entry names disable, which iTween calls by name when the tween ends;
            // the else branch has none, so the object stays active.
            iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget[i],
                                              "time", time,
                                              "islocal", true,
                                              "easetype", easetype,
                                              "oncomplete", "disable")

                                              );
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget[i],
                                              "time", time,
                                              "islocal", true,
                                              "easetype", easetype)

                                              );
        }
    }

    /// <summary>
    /// Reached only through the method name given to iTween, so renaming it stops deactivation on
    /// the no-delay path.
    /// </summary>
    void disable()
    {
        gameObject.SetActive(false);
    }


}
