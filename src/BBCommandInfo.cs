/*
 * Draws an immediate-mode menu: a button that shows or hides a centred panel, a fixed flight tip,
 * and an optional slider. When enabled, that slider writes a tilt factor straight into the
 * move-forward input component. The panel offers quality presets 0 to 3, a switch for the mobile
 * control overlay, a key list shown only off mobile platforms, and a return to the start scene.
 */
using UnityEngine;
	
	public class BBCommandInfo : MonoBehaviour {
		
		private bool toggleViewCommand;
	    public Rect windowRect = new Rect(20, 20, 400, 500);
		public GUISkin _skin;
		public GameObject MobileCommands;
	
		private bool showSliderTilt;
		private float hSliderValueTiltFactor;
		public bool activateTiltSliderCheck = false;
		private getMUIEvents _getMUIEvents;
	    /// <summary>
	    /// Starts true, so the panel stays hidden until the Toggle GUI button is pressed.
	    /// </summary>
	    private bool hideGUI = true;
	
		void Start () {
			if(activateTiltSliderCheck){
				// Looked up only when the slider is enabled, because OnGUI only touches it in that
				// case. An object named MUI_MoveForward with this component must exist, or the
				// lookup throws.
				_getMUIEvents = GameObject.Find("MUI_MoveForward").GetComponent<getMUIEvents>();
				// Seeds the slider with the component's current factor, so the first write-back
				// leaves it unchanged.
				hSliderValueTiltFactor = _getMUIEvents.accelerationDeviceInclinationVerticalFactor;
			}
			Debug.Log("Quality Level : "+QualitySettings.GetQualityLevel());
			hideGUI = true;
			
			if(MobileCommands == null){
				MobileCommands = GameObject.Find("MUICompleto");
			}
		}
		
		void Update () {
	
		}
		
		/// <summary>
		/// Unity can call OnGUI more than once per frame, for layout and for repaint, so every
		/// control here is redrawn and re-read on each call.
		/// </summary>
		void OnGUI() {
		
	        if (GUI.Button(new Rect(10, 10, 150, 25), "Toggle GUI")) {
	            hideGUI = !hideGUI;
	        }
			
			GUI.Label(new Rect(250, 10, 500, 25), "For better driveability takes off <W key> "+"then <Z> key to maintain altitude");
			
			
			
			if(activateTiltSliderCheck){
				if (GUI.Button(new Rect(10, 50, 200, 25), "Toggle Tilt Slider(Mobile only)")) {
					showSliderTilt = !showSliderTilt;
				}
				
				// Applied before the slider so it picks up the custom skin. The skin is set again
				// below for the panel, for when this branch is off.
				GUI.skin = _skin;
				if(showSliderTilt){
					// The slider keeps the factor between 0.5 and 2.0.
					hSliderValueTiltFactor = GUI.HorizontalSlider(new Rect(10, 100, 300, 50), hSliderValueTiltFactor, 0.5f, 2.0f);
					GUI.Label(new Rect(10, 160, 300, 50), "tilt factor value : "+hSliderValueTiltFactor);
				}
				
				// Written on every OnGUI call, even while the slider is hidden, so the component
				// always holds the last slider value.
				_getMUIEvents.accelerationDeviceInclinationVerticalFactor = hSliderValueTiltFactor;
			}
			
			
			GUI.skin = _skin;
			if (!hideGUI) {
	            // Centres the panel on screen. For example, the default 400x500 rect on a
	            // 1920x1080 screen starts at (760, 290).
	            GUILayout.BeginArea(new Rect(Screen.width / 2 - windowRect.width / 2, Screen.height / 2 - windowRect.height / 2,
	                windowRect.width, windowRect.height));
	            GUILayout.BeginVertical("box");
	            //begin toggle
	            toggleViewCommand = GUILayout.Toggle(toggleViewCommand, "Show Command List");
				
				if (GUILayout.Button("Quality Level 0")) { 
	                QualitySettings.SetQualityLevel(0);
	            }
				if (GUILayout.Button("Quality Level 1")) { 
	                QualitySettings.SetQualityLevel(1);
	            }
				if (GUILayout.Button("Quality Level 2")) { 
	                QualitySettings.SetQualityLevel(2);
	            }
				if (GUILayout.Button("Quality Level 3")) { 
	                QualitySettings.SetQualityLevel(3);
	            }
				
				if(MobileCommands != null){
					if (GUILayout.Button("Toggle Mobile Commands")) { 
		                // Flips the active state of the overlay, including the MUICompleto object
		                // found in Start when none was assigned.
		                if(MobileCommands.activeSelf){
							MobileCommands.SetActive(false);
						}else{
							MobileCommands.SetActive(true);
						}
		            }
				}
				
				//output toggle label
	            if (toggleViewCommand) {
	                
					// Keyboard help is listed only when the player is not Android, iPhone or BB10.
					if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.BB10Player){
					}else{
						GUILayout.Label("KEY - W - Power UP");
		                GUILayout.Label("KEY - S - Power Down (Keep down stop engine)");
		                GUILayout.Label("KEY - D - Tilted Rotation Right");
		                GUILayout.Label("KEY - A - Tilted Rotation Left");
		                GUILayout.Label("KEY - ARROWS - <UP Down Left Right> No Power But affect the flight behavior");
						GUILayout.Label("KEY - SPACE - Rocket Launcher");
		                GUILayout.Label("KEY - B - Machine Gun");
		                GUILayout.Label("KEY - X - Bomb");
		                GUILayout.Label("KEY - C - Change Camera(Only 3D)");
						GUILayout.Label("KEY - Z - Keep Altitude (very useful for players satisfaction");
						GUILayout.Label("KEY - L - Start/Stop Engine");
						GUILayout.Label("KEY - K - Hide/Show DashBoard");
						GUILayout.Label("KEY - H - Hide/Show Camera UnderView");
	                  	GUILayout.TextArea("Use W with care, if you keep it pressed for a long time the helicopter climbs too much in altitude");
					}
	            }
				
				if(GUILayout.Button("Main Menu")){ 
	                // Loads by name, so a scene called startScene must be in the build.
	                Application.LoadLevel("startScene");
	            }
				
	
	            GUILayout.EndVertical();
	            GUILayout.EndArea();
	        }
			
	
		}
	}
