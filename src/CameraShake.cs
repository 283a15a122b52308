using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.
	public Transform camTransform;
	
	// How long the object should shake for.
	public float shake = 0;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.7f;
	/// <summary>
	/// Seconds of shake removed per second; 2 halves the duration.
	/// </summary>
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake() {
		if (camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	/// <summary>
	/// Captured on enable, so every shake returns the camera here. Moving its local position while
	/// enabled is overwritten.
	/// </summary>
	void OnEnable() {
		originalPos = camTransform.localPosition;
	}

	void Update() {
		if (shake > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			// Example: shake 0.5 with decreaseFactor 1 lasts half a second.
			shake -= Time.deltaTime * decreaseFactor;
		} else {
			shake = 0.0f;
			camTransform.localPosition = originalPos;
		}
	}
}
