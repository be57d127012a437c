using UnityEngine;

/// <summary>
/// A plain class, not a component, so its owner must call OnGUI every frame. Show and Hide only set
/// isShown. While shown, OnGUI dims the whole screen, draws the dialog centred and raises an event
/// when either button is pressed.
/// </summary>
public class RateUsDialog {


	public delegate void OnClickEvent();
	public event OnClickEvent RateUs_Button_Sure_OnClick;
	public event OnClickEvent RateUs_Button_Later_OnClick;
	

	GUISkin button_sure;
	GUISkin button_notNow;

	Texture2D dialog,bg_transparent;
	public bool isShown = false;
	Rect rect;
	public RateUsDialog(){
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus");
		bg_transparent = (Texture2D)Resources.Load("bg_transparent");
		button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure");
		button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow");
		// The centred rectangle is worked out once, here, from the screen size at construction.
		// For example, a 600-wide dialog on a 960-wide screen starts at x 180.
		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2,Screen.height/2-Utils.getY(dialog.height)/2,
		                Utils.getX(dialog.width),Utils.getY(dialog.height));
	}
	
	public void Show(){
		isShown = true;
	}
	
	public void Hide(){
		isShown = false;
	}
	
	public void OnGUI(){
		if(isShown){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bg_transparent);
			GUI.DrawTexture(rect,dialog);
			// Each button takes its own skin, and its pressed-state background sets the button's
			// size in design units. After this method, GUI.skin is left set to the not-now skin.
			GUI.skin = button_sure;
			if(GUI.Button(new Rect(Utils.getX(210),
			                       Utils.getY(305),
			                       Utils.getX(button_sure.button.active.background.width),
			                       Utils.getY(button_sure.button.active.background.height)),
			              string.Empty)){
				// Both events are raised without a subscriber check, so each needs a handler
				// before the dialog is shown.
				RateUs_Button_Sure_OnClick();
			}
			
			GUI.skin = button_notNow;
			if(GUI.Button(new Rect(Utils.getX(450),
			                       Utils.getY(305),
			                       Utils.getX(button_notNow.button.active.background.width),
			                       Utils.getY(button_notNow.button.active.background.height))
			              ,string.Empty)){
				RateUs_Button_Later_OnClick();
			}
		}
	}


}
