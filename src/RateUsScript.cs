using UnityEngine;

/// <summary>
/// The rate dialog. Rate opens the game's store page and stops further prompts; Later just closes
/// it.
/// </summary>
public class RateUsScript : MonoBehaviour
{
	public void OnRate()
	{
		PreferenceManager.HasRatedUs = true;
		Application.OpenURL("market://details?id=" + Constants.PACKAGE_NAME);
		close();
	}

	public void OnLater()
	{
		close();
	}

	void close()
	{
		gameObject.SetActive(false);
	}
}
