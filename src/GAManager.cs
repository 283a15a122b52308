/*
 * Sends business, design and error analytics events to the GA API. Each method returns without
 * sending anything when Constants.isAmazonBuild is set. Start keeps the object alive across scene
 * loads with DontDestroyOnLoad.
 */
using UnityEngine;
using SyvoFen;

public class GAManager : SingeltonBase<GAManager>
{
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void LogBusinessEvent(string eventName, string currency, int price)
	{
		if(Constants.isAmazonBuild)
		{
			return;
		}
		GA.API.Business.NewEvent (eventName, currency, price);
	}

	public void LogDesignEvent(string eventName)
	{
		if(Constants.isAmazonBuild)
		{
			return;
		}
		GA.API.Design.NewEvent (eventName);
	}

	public void LogErrorEvent(global::GA_Error.SeverityType serverityType, string error)
	{
		if(Constants.isAmazonBuild)
		{
			return;
		}
		GA.API.Error.NewEvent (serverityType, error);
	}
}
