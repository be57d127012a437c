/*
 * 
 * 
 * 
 * Handles Mode Selection Buttons Event onclick
 * 
 * 
 * 
 * 
 * */

using UnityEngine;

public class ModeSelection : MonoBehaviour {

    public GameObject CareerModeButton;
	public GameObject FreeModeButton;
	public GameObject BackButton;

	public SceneSwitcher SceneSwitcher;

	private AudioSource audio_button;
	private AudioSource sound_buttonClick;

	private GameObject ButtonSoundObject;

	// Use this for initialization
	void Start () {
		// Replaces the inspector value with the SceneSwitcher found by name, then makes the same
		// LoadMainMenuScene call with this panel that Back uses.
		SceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();
		SceneSwitcher.LoadMainMenuScene (this.transform.gameObject);
		ButtonSoundObject = GameObject.Find ("ButtonSound");
		CareerModeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += CareerModeButton_OnClick;
		FreeModeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += FreeModeButton_OnClick;
		BackButton.GetComponent<DialogButton> ().TouchDown_Click_Event += BackButton_OnClick;
	}
	
	public void CareerModeButton_OnClick(GameObject sender)
	{
		ButtonSoundObject.audio.Play();
			
		GameConstants.CurrentGameMode = GameMode.CareerMode;

		// Career mode stays in this scene and moves on to level selection.
		SceneSwitcher.LoadLevelSelectionScene (this.transform.gameObject);
	}
	
	public void FreeModeButton_OnClick(GameObject sender)
	{
		ButtonSoundObject.audio.Play();
		 
		// The banner is hidden only when the remove-ads preference is 0. Free mode then loads the
		// Game scene directly, skipping level selection.
		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0 ) {
			MoPubAds.hideBanner();
			Debug.Log("moide");
		}

		GameConstants.CurrentGameMode =  GameMode.FreeMode;
		Application.LoadLevel("Game");
	}
	
	public void BackButton_OnClick(GameObject sender)
	{
		ButtonSoundObject.audio.Play();
		SceneSwitcher.LoadMainMenuScene (this.transform.gameObject);
	}
	
	
}
