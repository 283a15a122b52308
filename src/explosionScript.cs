/*
 * Destroys its GameObject one second after Awake, first detaching its children if detachChildren
 * is set (false by default).
 */
using UnityEngine;

public class explosionScript : MonoBehaviour {

	float timeOut = 1.0f;

	bool detachChildren = false;

	void Awake () {
		Invoke("DestroyNow", timeOut);
	}
	
	void DestroyNow () {
		if (detachChildren) {
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
}
