/*
 * Drives the weapon shop screen. Start reads the saved coins, the per-weapon "weapon"+i ownership
 * flags and the chosen weapon from PlayerPrefs, shows that weapon, and hooks the label, buy, gun
 * pass and back buttons to the handlers here. Browsing by label tap or next/previous moves the
 * shared index, swaps which model and highlight are shown, and refreshes the price text and lock
 * marker from the saved flags. A coin purchase deducts from totalCash and saves the balance, the
 * ownership flag and the selected weapon. The purchase-related handlers return early while
 * GameConstants.purchasingWeapon is set.
 */
using UnityEngine;

public class WeaponSelectionScript : MonoBehaviour {
	/// <summary>
	/// Values run from 0 to 4, matching the positions used in the per-weapon arrays below.
	/// </summary>
	public enum WeaponType{
		Rifle=0,
		Dragonov,
		Hawk,
		MK11,
		Mini
	};
	
	AudioClip buttonClick;
	GameObject selectButton;
	GameObject selectedButton;
	GameObject backButton;
	 
	 /// <summary>
	 /// One model per weapon index; the handlers keep only the one at index active.
	 /// </summary>
	 public GameObject[] weaponsArray;
	 Camera cam;
	 public AudioClip music_background;
	/// <summary>
	/// Only its Length is read, as the wrap bound in nextButton_OnClickListener, while previous
	/// wraps by weaponsArray.Length, so the two arrays should keep the same size.
	/// </summary>
	WeaponType[] weapons={WeaponType.Rifle,WeaponType.Dragonov,WeaponType.Hawk, WeaponType.MK11,WeaponType.Mini};
	
	/// <summary>
	/// Coin price per weapon index; for example, index 2 costs 9700, which is shown in text_Cost
	/// while locked and deducted when bought.
	/// </summary>
	int[] priceArray=new int[]{950,4500,9700,12500,16300};
	int[] weaponPointsArray=new int[]{2,2,2,3,3};
	int[] weaponKillPowerArray=new int[]{13,13,10,10,10};
	 public GameObject[] weaponsLabelButtons;
	 public GameObject[] powerBarsArray;
	
	/// <summary>
	/// Weapon currently on screen; every browse and buy handler uses it to pick the model,
	/// highlight, price and "weapon"+index key.
	/// </summary>
	int index;
	int unlockedIndex;
	int limit;
	
	/// <summary>
	/// Last owned weapon picked; it is saved as "selectedWeapon" when a weapon is bought or
	/// selected.
	/// </summary>
	int lastSelectedIndex;
	
	AudioClip sound_buttonClick;
	AudioSource audio_button;
	
	GameObject GunPassButton;
	GameObject UnlockAllButton;
	GameObject LOCKED;
	GameObject BuyButton;
	GameObject GunPassBuyButton;
	GameObject RestoreButton;
	
	GameObject notEnoughCoinsDialog;
	GameObject obj_Buy;
	GameObject obj_Cost;
	
	TextMesh text_Cost;
	TextMesh text_total_cash;
	TextMesh text_rank;
	bool isUnlockAll;
	int totalCash;
	int totalRank;
	/// <summary>
	/// Copy of index taken on each label tap.
	/// </summary>
	int lockedWeaponNum;
	
	SceneSwitcher sceneSwitcher;
	void Start () {
		sceneSwitcher=GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		// Weapon 0 is always owned, so its flag is forced to 1 on every load.
		PlayerPrefs.SetInt("weapon0",1);
		
		// isUnlockAll starts from the saved unlock_all flag, but the loop below clears it again if
		// any weapon's flag is 0.
		if(PlayerPrefs.GetInt("unlock_all")==1)
			isUnlockAll=true;
		
		// The saved choice defaults to 0 when absent, and it indexes weaponsArray and
		// weaponsLabelButtons directly, so it must be within their range.
		index=lastSelectedIndex=PlayerPrefs.GetInt("selectedWeapon");
		
		// Child 0 of each label button is its highlight; only the current weapon's highlight is
		// shown.
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);

		obj_Buy=GameObject.Find("text_Buy");
		obj_Buy.SetActive(false);
		
		obj_Cost=GameObject.Find("text_Cost");
		text_Cost=obj_Cost.GetComponent<TextMesh>();
		
		text_total_cash=GameObject.Find("text_total_cash").GetComponent<TextMesh>();
		text_rank=GameObject.Find("text_total_rank").GetComponent<TextMesh>();
		
		totalCash=PlayerPrefs.GetInt("totalcash");
		text_total_cash.text=totalCash+"";	

		totalRank=PlayerPrefs.GetInt("rank");
		// The rank text shows the unlocked level count, defaulting to 1, rather than the rank
		// value read above.
		text_rank.text=PlayerPrefs.GetInt ("unlockedlevels",1)+"";		
		
		// Hides every model first so that only the one at index is turned on below.
		for(int i=0;i<weaponsArray.Length;i++)
		{
			weaponsArray[i].SetActive(false);
			
			if(PlayerPrefs.GetInt("weapon"+i)==0)
				isUnlockAll=false;
		}

		powerBarsArray[index].SetActive(true);
		for(int a=0;a<weaponsLabelButtons.Length;a++)
		{

			// Each label's DialogButton reports taps to the selection handler, which reads the
			// weapon index from the button's Tagging value.
			weaponsLabelButtons[a].GetComponent<DialogButton>().TouchDown_Click_Event+=WeaponSelectionButton_OnClick;
		}
		
		weaponsArray[index].SetActive(true);
		limit=weaponsArray.Length;
		
		cam=GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		
		backButton=GameObject.Find("BackButton");
		
		UnlockAllButton=GameObject.Find("UnlockAll");

		GunPassButton=GameObject.Find("GunPassButton");
		
		// The looping color tween is named colorTween so that the gun pass handler can stop it by
		// that name.
		iTween.ColorTo(GunPassButton,iTween.Hash("name","colorTween","color",Color.blue,"time",0.8f,"looptype",iTween.LoopType.pingPong));	
		iTween.PunchScale(GunPassButton,iTween.Hash("x",GunPassButton.transform.localScale.x+1.0f,"y",GunPassButton.transform.localScale.y+1.0f,"time",0.9f));

		LOCKED=GameObject.Find("Locked");
		LOCKED.SetActive(false);
		UnlockAllButton.SetActive(false);

		if(isUnlockAll)
			GunPassButton.SetActive(false);
		BuyButton=GameObject.Find("BuyButton");
		BuyButton.GetComponent<DialogButton>().TouchDown_Click_Event+=WeaponUnlockButton_OnClick;
		
		RestoreButton=GameObject.Find("RestoreButton");
		RestoreButton.SetActive(false);
		GunPassBuyButton=GameObject.Find("GunpassBuyButton");
		GunPassBuyButton.SetActive(false);
		
		GunPassBuyButton.GetComponent<DialogButton>().TouchDown_Click_Event+=BuyAllWeapons_OnClick;
		
		GunPassButton.GetComponent<DialogButton>().TouchDown_Click_Event+=GunPassButton_OnClickListener;
		backButton.GetComponent<DialogButton>().TouchDown_Click_Event+=backButton_OnClickListener;
		notEnoughCoinsDialog=transform.FindChild("NotEnoughCoinsDialog").gameObject;
		notEnoughCoinsDialog.transform.FindChild("OkButton").GetComponent<DialogButton>().TouchDown_Click_Event+=OkButton_OnClick;
		GameObject.Find("NextButton").GetComponent<DialogButton>().TouchDown_Click_Event+=nextButton_OnClickListener;
		GameObject.Find("PreviousButton").GetComponent<DialogButton>().TouchDown_Click_Event+=previousButton_OnClickListener;
		selectButton=transform.FindChild("SelectButton").gameObject;
		selectedButton=transform.FindChild("SelectedButton").gameObject;
		selectButton.GetComponent<DialogButton>().TouchDown_Click_Event+=sender=>selectButton_OnClickListener();
		GameObject.Find("WeaponPlayButton").GetComponent<DialogButton>().TouchDown_Click_Event+=playButton_OnClickListener;
		
		sound_buttonClick=(AudioClip)Resources.Load("Sound/Button Click2",typeof(AudioClip));
		audio_button=this.gameObject.AddComponent<AudioSource>();
		audio_button.clip=sound_buttonClick;
		audio_button.playOnAwake=false;
		audio_button.Stop();
		audio_button.loop=false;
		audio_button.volume=1.0f;
		audio_button.rolloffMode=AudioRolloffMode.Linear;
		
		// The buy controls stay hidden until a weapon is tapped or the gun pass button is pressed.
		BuyButton.SetActive(false);
		GunPassBuyButton.SetActive(false);
		
		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Switches to the unlock-all offer. It hides the current model and highlight, shows the offer
	/// and its buy button, swaps the cost text for the buy text, and stops the pulsing tween by
	/// fading the button back to white.
	/// </summary>
	public void GunPassButton_OnClickListener(GameObject sender)
	{
		if(GameConstants.purchasingWeapon)
			return;
		if(GunPassBuyButton)
		GunPassBuyButton.SetActive(true);
		weaponsArray[index].SetActive(false);	
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);
		UnlockAllButton.SetActive(true);
		
		PlayButtonSound();
		
		obj_Cost.gameObject.SetActive(false);
		obj_Buy.gameObject.SetActive(true);
		
		LOCKED.SetActive(false);
		iTween.StopByName("colorTween");
		iTween.ColorTo(GunPassButton,iTween.Hash("color",Color.white,"time",0.4f));
		
		BuyButton.SetActive(false);
		
	}
	
	/// <summary>
	/// Only plays the click and logs; the unlock-all flags are written only by
	/// StoreSuccessfullPurchaseEventListener.
	/// </summary>
	public void BuyAllWeapons_OnClick(GameObject sender)
	{
		if(GameConstants.purchasingWeapon)
			return;
		
		Debug.Log("Buy All Weapons ");
		
		PlayButtonSound();
		GetComponent<PurchaseHandler>().Purchase("unlock_all");
	}
	
	/// <summary>
	/// Grants every weapon by setting each "weapon"+i flag and unlock_all to 1 and saving them,
	/// then hides the lock marker and all gun pass and buy controls.
	/// </summary>
	public void StoreSuccessfullPurchaseEventListener(string productId)
	{
		//enabling gunpass and purchased weapons status in player prefs
		isUnlockAll=true;
		
		for(int i=0;i<weaponsArray.Length;i++)
		{
			PlayerPrefs.SetInt("weapon"+i,1);
		}
		
		PlayerPrefs.SetInt("unlock_all",1);
		PlayerPrefs.Save();
		
		//removing locked object from selected weapon
		if(LOCKED)
		LOCKED.SetActive(false);
		
		//remove GunPass Button from scene
		GunPassButton.SetActive(false);
		GunPassBuyButton.SetActive(false);
		UnlockAllButton.SetActive(false);
	
		BuyButton.SetActive(false);
	}
	
	/// <summary>
	/// While the dialog is up, it hides the model and highlights and disables input on the labels,
	/// the back and buy buttons, and, unless everything is unlocked, the gun pass buttons.
	/// OkButton_OnClick reverses these steps.
	/// </summary>
	public void ShowInsufficientPointDialog()
	{
		notEnoughCoinsDialog.SetActive(true);
		weaponsArray[index].SetActive(false);	
		LOCKED.SetActive(false);
		for(int i=0;i<weaponsLabelButtons.Length;i++)
		{
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(false);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
		}
	
		backButton.GetComponent<DialogButton>().SetActive(false);
		BuyButton.GetComponent<DialogButton>().SetActive(false);
		
		if(!isUnlockAll)
		{
			GunPassButton.GetComponent<DialogButton>().SetActive(false);
			GunPassBuyButton.GetComponent<DialogButton>().SetActive(false);
			LOCKED.SetActive(false);
			UnlockAllButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets GameConstants.purchasingWeapon, and the guarded handlers here return early for as long
	/// as it stays set.
	/// </summary>
	public void RestorButton_OnClick(GameObject sender)
	{
		if(GameConstants.purchasingWeapon)
			return;
		
		PlayButtonSound();
		
		GameConstants.purchasingWeapon=true;
	}
	
	/// <summary>
	/// Buys the weapon at index with coins when totalCash covers priceArray[index]; otherwise it
	/// only shows the buy button and cost. For example, with 10000 coins, buying index 2 at 9700
	/// leaves 300, which is saved to totalcash along with weapon2 set to 1.
	/// </summary>
	public void WeaponUnlockButton_OnClick(GameObject sender)
	{
		
		if(GameConstants.purchasingWeapon || PlayerPrefs.GetInt("weapon"+index)==1)
			return;
		obj_Cost.gameObject.SetActive(true);
		obj_Buy.gameObject.SetActive(false);
		Debug.Log("WeaponUnlockButton_OnClick");
		BuyButton.SetActive (true);
		//purchase this weapon with index=index
		if(totalCash<priceArray[index])
		{
			ShowInsufficientPointDialog();
		}
		else
		{
			totalCash-=priceArray[index];
			
			// The branch is entered only when totalCash is at least the price, so the result of
			// the subtraction is already 0 or more.
			if(totalCash<0)
				totalCash=0;
			
			LOCKED.SetActive(false);
			BuyButton.SetActive(false);
			obj_Cost.SetActive(false);
			
			PlayerPrefs.SetInt("totalcash",totalCash);
			PlayerPrefs.SetInt("weapon"+index,1);	
			PlayerPrefs.Save();
			
			// Copies the saved balance into the shared GameConstants.totalCash.
			GameConstants.totalCash=PlayerPrefs.GetInt("totalcash",0);
			
			text_total_cash.text=totalCash+"";
		
			// If every flag is now 1, the gun pass offer is hidden, using the same test as Start.
			bool found=true;
			//set also gun pass purchased status;
			for(int i=0;i<weaponsArray.Length;i++)
			{
				if(PlayerPrefs.GetInt("weapon"+i)==0)
					found=false;
			}
			
			if(found)
				GunPassButton.SetActive(false);
			
			text_Cost.text="0";
			// Saves the bought weapon, the one shown at index, as the selected one.
			lastSelectedIndex=index;
			PlayerPrefs.SetInt("selectedWeapon",lastSelectedIndex);
			
		}
		
		PlayButtonSound();
	}
	
	/// <summary>
	/// Closes the insufficient-coins dialog, re-enables the inputs that ShowInsufficientPointDialog
	/// turned off, restores the current model and highlight, and refreshes the lock marker.
	/// </summary>
	public void OkButton_OnClick(GameObject sender)
	{
		notEnoughCoinsDialog.SetActive(false);
		weaponsArray[index].SetActive(true);	

		//enable all weapons buttons and back buttons
		for(int i=0;i<weaponsLabelButtons.Length;i++)
		{
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(true);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.GetComponent<DialogButton>().SetActive(true);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.GetComponent<DialogButton>().SetActive(true);
		}
		
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);
		
		
		backButton.GetComponent<DialogButton>().SetActive(true);
		BuyButton.GetComponent<DialogButton>().SetActive(true);
		
		if(!isUnlockAll)
		{
			GunPassButton.GetComponent<DialogButton>().SetActive(true);
			GunPassBuyButton.GetComponent<DialogButton>().SetActive(true);
			LOCKED.SetActive(false);
		}
		
		checkedLockedStatus();
		
		PlayButtonSound();
	}
	
	
	/// <summary>
	/// Hides the previous weapon's model, highlight and power bar, takes the new index from the
	/// sender's Tagging, and shows the new weapon. An owned weapon (flag 1) hides buy and cost and
	/// becomes lastSelectedIndex, while a locked one keeps buy visible. checkSelectedWeapon then
	/// sets the price text and lock marker.
	/// </summary>
	public void WeaponSelectionButton_OnClick(GameObject sender)
	{
		BuyButton.SetActive(true);
		obj_Cost.SetActive(true);
		if(GunPassBuyButton)
		GunPassBuyButton.SetActive(false);
		obj_Buy.SetActive(false);
		
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);	
		//turning off the current weapon
		weaponsArray[index].SetActive(false);
		powerBarsArray[index].SetActive(false);
		
		index=sender.GetComponent<DialogButton>().Tagging;
		lockedWeaponNum=index;
		
		if(PlayerPrefs.GetInt("weapon"+index)==1)
		{
			BuyButton.SetActive(false);
			obj_Cost.SetActive(false);
			lastSelectedIndex=index;
		}
			
		weaponsArray[index].SetActive(true);	
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);	
		powerBarsArray[index].SetActive(true);
		
		
		PlayButtonSound();
		
		checkSelectedWeapon();
	}
	
	/// <summary>
	/// Marks the shown weapon as chosen and saves it as selectedWeapon right away.
	/// </summary>
	public void selectButton_OnClickListener()
	{
		selectedButton.SetActive(true);
		selectButton.SetActive(false);
		
		//updating last selectedWeapon
		
		lastSelectedIndex=index;
		PlayButtonSound();
		 
		PlayerPrefs.SetInt("selectedWeapon",lastSelectedIndex);
		PlayerPrefs.Save();
	}
	public void playButton_OnClickListener( GameObject sender)
	{
		PlayButtonSound();
		Application.LoadLevel(PlayerPrefs.GetString("selectedLevel","Level1"));
	}
	
	public void backButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		
		if(Application.loadedLevelName=="MainMenu")
			sceneSwitcher.LoadMainMenuScene(sceneSwitcher.GetWeaponSelectionScene());
		else
			Application.LoadLevel("MainMenu");
	}
	
	
	/// <summary>
	/// Escape is handled only on the WP8 player, where it closes the coins dialog if it is open and
	/// otherwise acts as back.
	/// </summary>
	void Update()
	{
		
		if(Input.GetKeyUp(KeyCode.Escape)&&Application.platform==RuntimePlatform.WP8Player)
		{
			
			if(notEnoughCoinsDialog.activeSelf)
			{
				OkButton_OnClick(null);	
			}
			else
			{
				backButton_OnClickListener(null);
			}
			
		}
	}
	
	/// <summary>
	/// Steps to the next weapon and wraps past the end, so with five weapons index 4 goes to 0.
	/// </summary>
	public void nextButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		
		weaponsArray[index].SetActive(false);	
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);	
		
		index++;
		
		if(index>=weapons.Length)
			index=0;
	
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);	
		weaponsArray[index].SetActive(true);
		
		checkSelectedWeapon();
	}
	
	/// <summary>
	/// Steps back and wraps from 0 to weaponsArray.Length-1, which is 4 with five weapons.
	/// </summary>
	public void previousButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		
		
		weaponsArray[index].SetActive(false);	
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);
		
		index--;
		
		if(index<0)
			index=weaponsArray.Length-1;
		
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);	
		weaponsArray[index].SetActive(true);
		
		checkSelectedWeapon();
	}
	
	/// <summary>
	/// Shows the lock marker only when the current weapon's flag is 0 or missing; the null check
	/// skips the marker when LOCKED is absent.
	/// </summary>
	public void checkedLockedStatus()
	{
		if(LOCKED)
		{
			LOCKED.SetActive(false);
			
			if((PlayerPrefs.GetInt("weapon"+index,0)==0))
			{
				LOCKED.SetActive(true);
			}
			
		}
	}
	
	/// <summary>
	/// Sets the cost text to the price of a locked weapon or to 0 for an owned one, then refreshes
	/// the lock marker and hides the unlock-all offer.
	/// </summary>
	public void checkSelectedWeapon()
	{
		if((PlayerPrefs.GetInt("weapon"+index)==0))
		{
			text_Cost.text=""+priceArray[index];
		}
		else
		{
			text_Cost.text="0";
		}
		
		checkedLockedStatus();
		
		UnlockAllButton.SetActive(false);
	}
	
	/// <summary>
	/// Hides every purchase control and moves RestoreButton to the gun pass button's position.
	/// </summary>
	public void weaponUnlockedAfterPurchase()
	{
		LOCKED.SetActive(false);
		BuyButton.SetActive(false);
		GunPassButton.SetActive(false);
		GunPassBuyButton.SetActive(false);
		
		obj_Buy.SetActive(false);
		obj_Cost.SetActive(false);
		
		RestoreButton.transform.position=GunPassButton.transform.position;
	}
	
	private void PlayButtonSound()
	{
		audio_button.PlayOneShot(sound_buttonClick);
	}


}
