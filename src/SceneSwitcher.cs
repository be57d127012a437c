/*
 * Switches between menu panels. Each Load method hides the panel passed in and activates its
 * target. Start leaves the main menu as the only active panel among main menu, level selection and
 * mode selection. It does not touch weapon selection or the loading background.
 */
using UnityEngine;

public class SceneSwitcher : MonoBehaviour {

	public GameObject MainMenuScene;
	public GameObject LevelSelectionScene;
	public GameObject ModeSelectionScene;
	public GameObject WeaponSelectionScene;
	public GameObject LoadingBackground;



	// Use this for initialization
	void Start () {
		MainMenuScene.SetActive(false);
		LevelSelectionScene.SetActive(false);
		ModeSelectionScene.SetActive(false);
		MainMenuScene.SetActive(true);
	}


	public void ShowLoading(bool s){
		LoadingBackground.SetActive(s);
	}
	
	/// <summary>
	/// currentScene must not be null. Passing the main menu itself hides it and then shows it
	/// again, so it ends up visible.
	/// </summary>
	public void LoadMainMenuScene(GameObject currentScene){
		currentScene.SetActive(false);
		MainMenuScene.SetActive(true);

	}
	
	public void LoadLevelSelectionScene(GameObject currentScene){
		currentScene.SetActive(false);
		LevelSelectionScene.SetActive(true);
		if(GameConstants.isAdsEnabled){
		}
	}

	public void LoadModeSelectionScene(GameObject currentScene){
		currentScene.SetActive(false);
		ModeSelectionScene.SetActive(true);
	}
	public void LoadWeaponSelectionScene(GameObject currentScene){
		currentScene.SetActive(false);
		WeaponSelectionScene.SetActive(true);
	}

	/// <summary>
	/// Only hides the current panel; no other panel is activated here.
	/// </summary>
	public void LoadGamePlayScene(GameObject currentScene){
		currentScene.SetActive(false);
	}

	public GameObject GetMainMenuScene(){
		return MainMenuScene;
	}

	public GameObject GetLevelSelectionScene(){
		return LevelSelectionScene;
	}

	public GameObject GetWeaponSelectionScene(){
		return WeaponSelectionScene;
	}

}
