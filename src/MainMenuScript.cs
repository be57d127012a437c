/*
 * Runs the main menu and its level-selection panel. Awake reads a saved preference to decide
 * whether ads are on and, on Android or iOS, starts analytics and preloads a banner and two
 * interstitials. Start looks up the menu's buttons by name and hooks their touch events to the
 * handlers below. A mission button either selects an unlocked mission, storing it in
 * GameConstants.levelNo, or opens a locked-mission dialog that switches off every Button-tagged
 * control until its OK button is pressed. Escape opens an exit dialog, and Update hides the
 * remove-ads button once the remove-ads preference reads 1.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	/// <summary>
	/// Binds to a native function linked into the player build itself, as iOS plugins are.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "sendMail")]
	private static extern void sendMail(string subject);

	private DialogButton button_likeit;
	private DialogButton button_notnow;
    private DialogButton removeAdsButton;
    private DialogButton restoreButton;

    public PurchaseHandler Ph;

	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;

	void OnApplicationQuit(){
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called"); // gets called on quiting the game
		}

	}

    /// <summary>
    /// Analytics is initialised again on Android or iOS whenever the app resumes, which is when
    /// pauseStatus is false.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(!pauseStatus)
			{
				AGameUtils.initAnalytics();
			}
		}
	}

	/// <summary>
	/// Level prefix used in the mission-unlock keys "l{index}m{n}". For example, index 1 and
	/// mission 3 read key "l1m3".
	/// </summary>
	private int index = 1;
	private int missionIndex = 1;
	
	
	// Use this for initialization
	void Awake ()
	{

		// Ads default to on. Only a stored showAds of -1 turns them off, and a missing key reads
		// as 0, so ads stay on.
		GameConstants.isAdsEnabled = true;

		if (PlayerPrefs.GetInt("showAds") == -1) {
			GameConstants.isAdsEnabled = false;
		}

		if (GameConstants.isAdsEnabled) 
		{		
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				AGameUtils.initAnalytics();
				// The interstitials are only loaded here, so later showAd calls for these ids can
				// present them at once.
				MoPubAds.initBanner(MoPubAds._bannerAdUnitId,MoPubAdPosition.TopLeft);
				
				MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
				MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
			}        
        }

	}

    /// <summary>
    /// Unity calls OnEnable before Start, so restoreButton is still null on the first enable. The
    /// check only takes effect when the menu is enabled again later.
    /// </summary>
    void OnEnable() {
        if (restoreButton != null) {
            if (GameConstants.isRestoreButtonDisabled()) {
                restoreButton.gameObject.SetActive(false);
            }
            Debug.Log("MainMenu OnEnable()");
        }
    }

	GameObject PlayButton;

	/*Scene switcher script*/
	SceneSwitcher sceneSwitcher;
	// Use this for initialization
	void Start ()
	{
		// GameObject.Find returns null for a missing name, so PlayButton, more, SceneSwitcher,
		// RateusButton, StoreButton and ModeButton must exist. Feedback, Restore and RemoveAds are
		// looked up first and skipped if absent.
		PlayButton  = GameObject.Find("PlayButton"); 
		PlayButton.GetComponent<DialogButton> ().TouchDown_Click_Event += playButton_OnClickListener;

        GameObject.Find("more").GetComponent<DialogButton>().TouchDown_Click_Event += moreButton_OnClickListener;
		if(GameObject.Find("FeedbackButton"))
		{
       	 	GameObject.Find("FeedbackButton").GetComponent<DialogButton>().TouchDown_Click_Event += feedbackButton_OnClickListener;
		}

        if (GameObject.Find("RestoreButton")) {
            restoreButton = GameObject.Find("RestoreButton").GetComponent<DialogButton>();
            restoreButton.TouchDown_Click_Event += RestoreButton_OnClick;
            // The restore and remove-ads buttons are visible only while ads are enabled.
            restoreButton.gameObject.SetActive(GameConstants.isAdsEnabled);
        }

        if (GameObject.Find("RemoveAdsButton")) {
            removeAdsButton = GameObject.Find("RemoveAdsButton").GetComponent<DialogButton>();
            removeAdsButton.TouchDown_Click_Event += RemoveAdsButton_OnClick;
            removeAdsButton.gameObject.SetActive(GameConstants.isAdsEnabled);
        }

		ButtonSoundObject = GameObject.Find("ButtonSound");
		sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		// Mission 1 of the current level is written as available on every start, so at least one
		// mission can always be selected.
		PlayerPrefs.SetInt("l"+index+"m1",1);
		GameConstants.levelNo = 1;
		// The default selection matches levelNo = 1 set just above.
		selectedMission = levelSelectionScene.transform.FindChild("MissionButton1").gameObject;
		// Expects children MissionButton1 through MissionButton{totalLevels}. A missing child
		// makes GetComponent throw on null.
		for (int i = 1; i <= GameConstants.totalLevels; i++)
			levelSelectionScene.transform.FindChild("MissionButton"+i).GetComponent<DialogButton>().TouchDown_Click_Event += missionSelectionButton_OnClickListener;
		levelSelectionScene.transform.FindChild("GameStartButton").GetComponent<DialogButton>().TouchDown_Click_Event += GameStartButton_OnClickListener;
		lockedMissionDialog = levelSelectionScene.transform.FindChild("LockedMissionDialog").gameObject;
		lockedMissionDialog.transform.FindChild("LockedOkButton").GetComponent<DialogButton>().TouchDown_Click_Event += lockedMissionOkButton_OnClickListener;
		GameObject.Find("RateusButton").GetComponent<DialogButton>().TouchDown_Click_Event += RateusButton_OnClickListener;
		GameObject.Find("StoreButton").GetComponent<DialogButton>().TouchDown_Click_Event += storeButton_OnClickListener;
		// These lambdas ignore the sender and forward to fixed actions.
		GameObject.Find("ModeButton").GetComponent<DialogButton>().TouchDown_Click_Event += sender => sceneSwitcher.LoadModeSelectionScene(MainMenuScene);
		exitdialog.transform.FindChild("YesButton").GetComponent<DialogButton>().TouchDown_Click_Event += sender => yespressed();
		exitdialog.transform.FindChild("NoButton").GetComponent<DialogButton>().TouchDown_Click_Event += sender => nopressed();

	}

    // Unity IAP
    public void RestoreButton_OnClick(GameObject sender) {
            // Restoring purchases is delegated to the inspector-assigned PurchaseHandler.
            Ph.Restore();
    }

    public void RemoveAdsButton_OnClick(GameObject sender) {
            // Buys the product id "removeAds". Update later hides the button once the remove-ads
            // preference is 1.
            Ph.Purchase("removeAds");
    }


	/*To select and  deselect the Mission*/
	void missionSelectionButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		
		// The button's Tagging value is its mission number.
		int selectedMissionNumber = sender.GetComponent<DialogButton> ().Tagging;

		//----------------Checking Mission Availablity
		int missionStat =  PlayerPrefs.GetInt("l"+index+"m"+selectedMissionNumber);

		if(missionStat == 1)//Mission is available
		{
			GameConstants.levelNo = selectedMissionNumber;
			// The old selection is reset before the new one is highlighted. If the same button is
			// tapped again, Normal then Selected leaves it highlighted.
			selectedMission.GetComponent<DialogButton> ().Normal ();//Deselecting last selection
			sender.GetComponent<DialogButton> ().Selected ();
			selectedMission = sender;
		}
		else//Mission is not available which should be a locked mission
		{ 
			//Lock this mission
			sender.GetComponent<DialogButton> ().Normal ();
			lockedMissionDialog.SetActive(true);

			// FindGameObjectsWithTag returns only active objects. Their GameObjects stay active
			// and only their DialogButton gets SetActive(false), so the OK handler finds the same
			// set again.
			GameObject[]  allButtons = GameObject.FindGameObjectsWithTag("Button");

			foreach (var btn in allButtons ) {
				btn.gameObject.GetComponent<DialogButton>().SetActive(false);
			}
		}
	}

	private GameObject lockedMissionDialog;
	/// <summary>
	/// Closes the locked dialog and calls SetActive(true) on the DialogButton of every active
	/// Button-tagged object, undoing the lock.
	/// </summary>
	public void lockedMissionOkButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		GameObject[]  allButtons = GameObject.FindGameObjectsWithTag("Button");
		int allButtonsLength = allButtons.Length;
		
		lockedMissionDialog.SetActive(false);

		for (int k = 0; k<allButtonsLength; k++) {
			allButtons[k].gameObject.GetComponent<DialogButton>().SetActive(true);
		}
	}



	public void RateusButton_OnClickListener(GameObject sender)
	{
		// On Android this opens the store page for AGameUtils.PACKAGE_NAME. Other platforms only
		// hear the click sound.
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id="+AGameUtils.PACKAGE_NAME);       	
		}
		else
		{
			PlayButtonSound();
		}
	}


	public GameObject exitdialog;
	// Update is called once per frame
	void Update ()
	{
        // Polled every frame, so the button disappears in the same session that the preference
        // becomes 1.
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1) {
            if (removeAdsButton != null && removeAdsButton.gameObject.activeSelf) {
                removeAdsButton.gameObject.SetActive(false);            
            }
        }

		// Each Escape release opens the exit dialog and, when the remove-ads preference is 0,
		// shows the start interstitial again.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			exitdialog.SetActive(true);			
			
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) {
				MoPubAds.showAd(MoPubAds._interstitialOnStartId);
			}
		}
	}

	public GameObject levelSelectionScene;
	public GameObject MainMenuScene;

	private void playButton_OnClickListener(GameObject obj)
	{
		
		// Play forces career mode and swaps the main panel for the level-selection panel within
		// this scene.
		GameConstants.CurrentGameMode = GameMode.CareerMode;
		
		MainMenuScene.SetActive (false);
		levelSelectionScene.SetActive (true);
		
		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		}

		PlayButtonSound();

	}

	void GameStartButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		// Stores "Level"+index, for example "Level1". Save writes it to disk before the
		// weapon-selection scene loads.
		PlayerPrefs.SetString("selectedLevel","Level"+index);
		
		PlayerPrefs.Save ();
        
		Application.LoadLevel ("WeaponSelectionScene");
	}
	
	void storeButton_OnClickListener(GameObject sender)
	{
		// The store opens the weapon-selection scene via SceneSwitcher, passing the main-menu
		// scene as its argument.
		sceneSwitcher.LoadWeaponSelectionScene (sceneSwitcher.GetMainMenuScene ());
		PlayButtonSound ();
	}

    private void moreButton_OnClickListener(GameObject obj) {
        Debug.Log("more");
		AGameUtils.moreAppsLink();

		if(Application.platform != RuntimePlatform.Android && Application.platform == RuntimePlatform.IPhonePlayer)
		{
              
		}
	}
	
	private void feedbackButton_OnClickListener(GameObject obj)
	{
		PlayButtonSound();

		AGameUtils.SendFeedbackMail ();
		
		if(Application.platform != RuntimePlatform.Android && Application.platform == RuntimePlatform.IPhonePlayer)
		{

            
		}
	}
	
	//-------------------For Android Native Feedback only
	public void SendFeedbackMail ()
	{
		AndroidJavaClass emailClass = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject jo;
		jo = emailClass.CallStatic<AndroidJavaObject>("instance");      
		jo.Call("sendEmail",AGameUtils.EMAIL_SUBJECT,AGameUtils.PACKAGE_NAME,AGameUtils.EMAIL_VERSION,AGameUtils.EMAIL_ID);
	}

	private void PlayButtonSound()
	{
        // ButtonSoundObject is found in Start, so calling this earlier throws. audio is the legacy
        // shortcut to the object's AudioSource.
        ButtonSoundObject.audio.Play();
	}
	
	GameObject ButtonSoundObject;
	GameObject Logo;

    private TextMesh text_cash;
    private TextMesh text_rank;

	private GameObject selectedMission;

	public void yespressed()
	{
		// Quits the application. nopressed only hides the dialog and leaves the game running.
		Application.Quit();
	}

    public void nopressed() {
        exitdialog.SetActive(false);
	}
}
