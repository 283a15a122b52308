using UnityEngine;


	public class SwitchScreenScript : MonoBehaviour {
		
		
		// Use this for initialization
		void Start () {
			// The event path embeds the saved level, so level 3 gives "...:Level3:LoadingStart".
			GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:PlayButtonMainMenu:Level"+PreferenceManager.getLevelNumber()+":LoadingStart");
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			Application.LoadLevel("Zombies Driving 01");		
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		
	}
