/*
 * Each time the object is enabled, a coroutine resets its scale to one, shrinks it to one minus
 * the curve value at elapsed over duration, then calls Recycle.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

	public AnimationCurve animationCurve;
	public float duration;

	void OnEnable()
	{
		StartCoroutine(Shrink());
	}
	IEnumerator  Shrink() {
		transform.localScale = Vector3.one;
		float elapsed = 0.0f;
		
		while (elapsed < duration)
		{
			float scale = 1 - animationCurve.Evaluate(elapsed / duration);
			transform.localScale = new Vector3(scale,scale,scale);
			elapsed += Time.deltaTime;
			
			yield return null;
		}
		
		this.Recycle();
	}
}
