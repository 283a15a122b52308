using UnityEngine;

/// <summary>
/// Sits on the object tagged "UpsightManager" and hands content requests to Upsight, which shows
/// them at once.
/// </summary>
public class UpsightAdmanager : MonoBehaviour
{
	public void SendContentRequest(string placement)
	{
		Upsight.sendContentRequest(placement, true);
	}
}
