/*
 * Kept alive across scene loads. In Start, unless the Constants build flag is set, it creates the
 * Tapstream SDK with a default config.
 */
using UnityEngine;


public class TapStreamManager : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad(this);

	}

	void Start () 
	{
		if(!Constants.isAmazonBuild)
		{
			Debug.Log ("********tapstream*******");
			Tapstream.Config config = new Tapstream.Config();
			
			Tapstream.Create ("Brilaro", "YOUR_TAPSTREAM_SDK_SECRET", config);
		}
	}
}
