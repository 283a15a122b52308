using UnityEngine;

/// <summary>
/// An enemy's health bar. renderObject is the bar; it shows while this script is enabled and
/// hides while it is disabled.
/// </summary>
public class HealthScript : MonoBehaviour
{
	public GameObject renderObject;

	void OnEnable()
	{
		if (renderObject != null)
		{
			renderObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		if (renderObject != null)
		{
			renderObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the bar's width to the health left, from 0 (empty) to 1 (full).
	/// </summary>
	public void setHealth(float fraction)
	{
		Vector3 scale = renderObject.transform.localScale;
		renderObject.transform.localScale = new Vector3(Mathf.Clamp01(fraction), scale.y, scale.z);
	}
}
