/*
 * Drives one on-screen touch button, receiving the messages that sendMUIEvents sends after
 * raycasting touches: OnMouseOverMOBILE for stationary holds, OnMouseMovedMOBILE for drags,
 * OnMouseBeganMOBILE for taps, OnMouseExitMOBILE for releases, and gotAccelerationData for tilt.
 * Hold and drag commands publish axis values into PlayerPrefs under keys named after the isOVER_
 * fields, where other scripts can read them; in acceleration mode, left and forward instead write
 * straight into the player's BBHelicopterScript. Tap commands are forwarded as messages to the
 * player object. A press raises the button's alpha to 1, and a release zeroes its values and
 * restores disabledAlphaValue. Start must run first, since it finds the UI camera, the player and
 * the joystick origin.
 */
using UnityEngine;

public class getMUIEvents : MonoBehaviour {

	public bool doLog=true;

	/// <summary>
	/// Selects the branch each handler takes; a command with no case in a handler does nothing
	/// there.
	/// </summary>
	public enum MUICommand {
		moveForward,
		moveForward_NOF, //NOF must be just used if player is "on the floor" but still he can walk, for getting a diferent direction reference scheme. it must be implemented depending on the editor demo game logic
		moveBack,
		moveBack_NOF,
		moveLeft,
		moveLeft_NOF,
		moveRight,
		moveRight_NOF,
		
		camera_RotateUp,
		camera_RotateDown,
		camera_RotateRight,
		camera_RotateLeft,
		
		jump,
		punch,
		shoot,
		shootAutomatic,
		changeWeapon,
		genericTouchOver,
		moveJoystick,
		changeCamera,
		bomb,

		keepQuote
	}
	
	/// <summary>
	/// sendMUIEvents forwards stationary touches only to stationaryOver buttons, moved touches only
	/// to moveOver buttons and began touches only to tapOver buttons; ended and cancelled touches
	/// reach a button of any type.
	/// </summary>
	public enum MUICommandButtType {
		tapOver,
		stationaryOver,
		moveOver
	}
	
	public MUICommand _MUICommand;
	public MUICommandButtType _MUICommandButtType;
	
	
	/// <summary>
	/// Alpha shown while the button is idle or released; pressing sets alpha to 1.
	/// </summary>
	public float disabledAlphaValue=0.2f;
	
	public string PlayerTAG="Player";
	/// <summary>
	/// Axis values, either -1, 0 or 1 from a plain press or an acceleration component in tilt mode,
	/// each also written to the PlayerPrefs key of the same name.
	/// </summary>
	private float isOVER_moveLeft_button;
	private float isOVER_moveRight_button;
	private float isOVER_moveForward_button;
	private float isOVER_moveBack_button;
	/// <summary>
	/// The _NOF values are written to PlayerPrefs only in acceleration mode; with plain presses
	/// only these public fields change.
	/// </summary>
	public float isOVER_moveLeft_button_NOF;
	public float isOVER_moveRight_button_NOF;
	public float isOVER_moveForward_button_NOF;
	public float isOVER_moveBack_button_NOF;
	private float isOVER_cameraRotateLeft_button;
	private float isOVER_cameraRotateRight_button;
	private float isOVER_cameraRotateUP_button;
	private float isOVER_cameraRotateDown_button;
	private float isOVER_genericTouchOver_button;
	private float isOVER_shoot_button;
	

	public GameObject playerMoveController;
	
	public float joystickHorizSensibility=0.3f;
	public float joystickHorizRotationSpeed=0.1f;
	
	public bool useAccelerationToMove;
	/// <summary>
	/// Remapped tilt from gotAccelerationData: x holds the device y plus the inclination factor,
	/// and y holds the device x.
	/// </summary>
	private Vector3 _acceleration;
	public float accelerationDeviceInclinationVerticalFactor=0.4f;
	/// <summary>
	/// Read by sendMUIEvents at start to decide whether this button switches to acceleration mode
	/// and hides its renderer.
	/// </summary>
	public bool canUseAcceleration=false;
	
	private Camera muiCamera;
	
	/// <summary>
	/// Joystick origin: drag offsets are measured from it, and the joystick is moved back to it on
	/// release.
	/// </summary>
	private Vector3 buttonStartPosition;
	
	public bool joyStickInvertForwardDirection=false;
	public bool joystickOnlyForwardBackward=false;
	

	
	public BBHelicopterScript _BBHeliScript;
	
	// Use this for initialization
	void Start () {
		
		// Captured before any drag can move the button.
		buttonStartPosition=transform.position;
		
		muiCamera=GameObject.Find("MUI_Camera").GetComponent<Camera>();
		
		
		if(muiCamera==null){
			UnityEngine.Debug.LogError("MUI_Camera component not found!");
		}
		
		if(doLog)UnityEngine.Debug.Log("buttonStartPosition : " + buttonStartPosition + " ScreenToWorldPoint transform : " + muiCamera.ScreenToWorldPoint(transform.position));
		
		
		// Falls back to a tag lookup when no player is assigned in the Inspector.
		if(playerMoveController==null){
			playerMoveController=GameObject.FindGameObjectWithTag(PlayerTAG);
			
		}
		
		// The helicopter script is needed in acceleration mode, where moveLeft and moveForward
		// write into it directly.
		if(useAccelerationToMove){
			_BBHeliScript=playerMoveController.GetComponent<BBHelicopterScript>();
		}
		
		
		
		if(playerMoveController==null){
			UnityEngine.Debug.LogError("Player Controller NOT Found, assign manually or TAG PlayerController as <Player>");
			gameObject.SetActive(false);
		}
		
		// In a 2D game these two buttons lose their collider and renderer, so the raycasts in
		// sendMUIEvents no longer hit them and they are not drawn.
		if(gameObject.name=="MUI_MoveLeftNOF" || gameObject.name=="MUI_MoveRight"){
			BBHelicopterScript _BBHeliScript=playerMoveController.GetComponent<BBHelicopterScript>();
			if(_BBHeliScript.is2DGame){
				BoxCollider bc=gameObject.GetComponent<BoxCollider>();
				MeshRenderer mr=gameObject.GetComponent<MeshRenderer>();
				bc.enabled=false;
				mr.enabled=false;
			}
		}
		
		//save aspect transparency and make it invisible
		
		renderer.material.color=new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, disabledAlphaValue);

	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Runs every frame a stationary touch stays on the button, and from gotAccelerationData every
	/// frame in tilt mode. Example: moveBack without acceleration stores -1 under
	/// "isOVER_moveBack_button"; with acceleration it stores -_acceleration.x.
	/// </summary>
	public void _OnMouseOverMOBILE(){
		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,1f);
		if(doLog)UnityEngine.Debug.Log("OnMouseOverMOBILE : " + _MUICommand);	
		switch (_MUICommand) {
		case MUICommand.moveLeft:
			if(useAccelerationToMove){
				
				// Tilt steers only while the helicopter reports it is flying; h takes the lateral
				// tilt.
				if(_BBHeliScript._isFlying){
					_BBHeliScript.h=_acceleration.y;
					
				}
			}else{
				// Left is the negative direction, so a held left button publishes -1.
				isOVER_moveLeft_button=-1f;
				
				PlayerPrefs.SetFloat("isOVER_moveLeft_button",isOVER_moveLeft_button);
			}
			break;
		case MUICommand.moveLeft_NOF:
			if(useAccelerationToMove){
				isOVER_moveLeft_button_NOF=-_acceleration.y;
				PlayerPrefs.SetFloat("isOVER_moveLeft_button_NOF",isOVER_moveLeft_button_NOF);
			}else{
				isOVER_moveLeft_button_NOF=-1f;
			}
			break;
		case MUICommand.moveRight:
			if(useAccelerationToMove){
				isOVER_moveRight_button=_acceleration.y;

				PlayerPrefs.SetFloat("isOVER_moveRight_button",isOVER_moveRight_button);
			}else{
				isOVER_moveRight_button=1f;
				
				PlayerPrefs.SetFloat("isOVER_moveRight_button",isOVER_moveRight_button);
			}
			break;
		case MUICommand.moveRight_NOF:
			if(useAccelerationToMove){
				isOVER_moveRight_button_NOF=-_acceleration.y;
				PlayerPrefs.SetFloat("isOVER_moveRight_button_NOF",isOVER_moveRight_button_NOF);
			}else{
				isOVER_moveRight_button_NOF=1f;
			}
			break;	
		case MUICommand.moveForward:
			if(useAccelerationToMove){
				
				if(_BBHeliScript._isFlying){
					// Example: device y of -0.4 with the default factor 0.4 gives x = 0, so the
					// engine input is 0 at that resting inclination.
					_BBHeliScript.engineInputValue=_acceleration.x;
				}
			}else{
				isOVER_moveForward_button=1f;
				
				PlayerPrefs.SetFloat("isOVER_moveForward_button",isOVER_moveForward_button);
			}
			break;
			
		case MUICommand.moveForward_NOF:
			if(useAccelerationToMove){
				isOVER_moveForward_button_NOF=_acceleration.x;
				
				PlayerPrefs.SetFloat("isOVER_moveForward_button_NOF",isOVER_moveForward_button_NOF);
			}else{
				isOVER_moveForward_button_NOF=1f;
			}
			break;
			
		case MUICommand.moveBack:
			if(useAccelerationToMove){
				isOVER_moveBack_button=-_acceleration.x;
				
				PlayerPrefs.SetFloat("isOVER_moveBack_button",isOVER_moveBack_button);
			}else{
				isOVER_moveBack_button=-1f;
				
				PlayerPrefs.SetFloat("isOVER_moveBack_button",isOVER_moveBack_button);
			}
			break;
		case MUICommand.moveBack_NOF:
			if(useAccelerationToMove){
				isOVER_moveBack_button_NOF=_acceleration.x;
				
				
				PlayerPrefs.SetFloat("isOVER_moveBack_button_NOF",isOVER_moveBack_button_NOF);
			}else{
				isOVER_moveBack_button_NOF=-1f;
			}
			break;
			
		case MUICommand.camera_RotateLeft:
			if(useAccelerationToMove){
				isOVER_cameraRotateLeft_button=-_acceleration.y;
			}else{
				isOVER_cameraRotateLeft_button=-1f;
			}
			PlayerPrefs.SetFloat("isOVER_cameraRotateLeft_button",isOVER_cameraRotateLeft_button);
			break;
		case MUICommand.camera_RotateRight:
			
			if(useAccelerationToMove){
				isOVER_cameraRotateRight_button=-_acceleration.y;
			}else{
				isOVER_cameraRotateRight_button=1f;
			}
			PlayerPrefs.SetFloat("isOVER_cameraRotateRight_button",isOVER_cameraRotateRight_button);
			break;
		case MUICommand.camera_RotateUp:
			
			if(useAccelerationToMove){
				isOVER_cameraRotateUP_button=-_acceleration.x;
			}else{
				isOVER_cameraRotateUP_button=1f;
			}
			PlayerPrefs.SetFloat("isOVER_cameraRotateUP_button",isOVER_cameraRotateUP_button);
			break;
		case MUICommand.camera_RotateDown:
			
			if(useAccelerationToMove){
				isOVER_cameraRotateDown_button=-_acceleration.x;
			}else{
				isOVER_cameraRotateDown_button=-1f;
			}
			PlayerPrefs.SetFloat("isOVER_cameraRotateDown_button",isOVER_cameraRotateDown_button);
			break;
		case MUICommand.genericTouchOver:
			if(useAccelerationToMove){
				isOVER_genericTouchOver_button=-_acceleration.x;
			}else{
				isOVER_genericTouchOver_button=1f;
			}
			
			
			PlayerPrefs.SetFloat("isOVER_genericTouchOver_button",isOVER_genericTouchOver_button);
			break;
		// Automatic fire ignores tilt and reads 1 for as long as the button is held.
		case MUICommand.shootAutomatic:
			isOVER_shoot_button=1f;
			
			
			PlayerPrefs.SetFloat("isOVER_shoot_button",isOVER_shoot_button);
			break;
			
		default:
			break;
			
			
			
			
			
		}
	}
	
	/// <summary>
	/// Called by sendMUIEvents every frame for acceleration buttons; it remaps the axes and then
	/// runs the hold logic, so tilt acts like a continuously held button. Example: accel (0.1,
	/// -0.3, -0.9) becomes (-0.3 + 0.4, 0.1, -0.9) = (0.1, 0.1, -0.9).
	/// </summary>
	public void gotAccelerationData(Vector3 accel){
		
		_acceleration=new Vector3(accel.y+accelerationDeviceInclinationVerticalFactor,accel.x,accel.z);
		if(doLog)UnityEngine.Debug.Log("_acceleration : " + _acceleration);
		
		this._OnMouseOverMOBILE();
	}

	/// <summary>
	/// Restores the idle alpha and zeroes the value the hold logic set. In acceleration mode,
	/// movement and camera values are left as last written; only the shoot and generic values are
	/// zeroed in both modes.
	/// </summary>
	public void _OnMouseExitMOBILE(){
		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,disabledAlphaValue);
		
		if(doLog)UnityEngine.Debug.Log("OnMouseExitMOBILE : " + _MUICommand);	
		switch (_MUICommand) {
		case MUICommand.moveLeft:
			if(!useAccelerationToMove){
				
				isOVER_moveLeft_button=0.0f;
				
				
				PlayerPrefs.SetFloat("isOVER_moveLeft_button",isOVER_moveLeft_button);
			}
			break;
		case MUICommand.moveRight:
			if(!useAccelerationToMove){
				isOVER_moveRight_button=0.0f;
				
				
				PlayerPrefs.SetFloat("isOVER_moveRight_button",isOVER_moveRight_button);
			}
			break;	
		case MUICommand.moveForward:
			if(!useAccelerationToMove){
				isOVER_moveForward_button=0.0f;
				
				PlayerPrefs.SetFloat("isOVER_moveForward_button",isOVER_moveForward_button);
			}
			break;
			
		case MUICommand.moveBack:
			if(!useAccelerationToMove){
				isOVER_moveBack_button=0.0f;
				
				
				PlayerPrefs.SetFloat("isOVER_moveBack_button",isOVER_moveBack_button);
			}
			break;
			
		case MUICommand.moveLeft_NOF:
			if(!useAccelerationToMove){
				isOVER_moveLeft_button_NOF=0.0f;
				
			}
			break;
		case MUICommand.moveRight_NOF:
			if(!useAccelerationToMove){
				isOVER_moveRight_button_NOF=0.0f;
				
			}
			break;	
		case MUICommand.moveForward_NOF:
			if(!useAccelerationToMove){
				isOVER_moveForward_button_NOF=0.0f;
				
			}
			break;
			
		case MUICommand.moveBack_NOF:
			if(!useAccelerationToMove){
				isOVER_moveBack_button_NOF=0.0f;
				
			}
			break;
		case MUICommand.camera_RotateLeft:
			if(!useAccelerationToMove){
				isOVER_cameraRotateLeft_button=0f;
				
				PlayerPrefs.SetFloat("isOVER_cameraRotateLeft_button",isOVER_cameraRotateLeft_button);
			}
			break;
		case MUICommand.camera_RotateRight:
			if(!useAccelerationToMove){
				isOVER_cameraRotateRight_button=0f;
				
				PlayerPrefs.SetFloat("isOVER_cameraRotateRight_button",isOVER_cameraRotateRight_button);
			}
			break;
		case MUICommand.camera_RotateUp:
			if(!useAccelerationToMove){
				isOVER_cameraRotateUP_button=0f;
				
				PlayerPrefs.SetFloat("isOVER_cameraRotateUP_button",isOVER_cameraRotateUP_button);
			}
			break;
		case MUICommand.camera_RotateDown:
			if(!useAccelerationToMove){
				isOVER_cameraRotateDown_button=0f;
				
				PlayerPrefs.SetFloat("isOVER_cameraRotateDown_button",isOVER_cameraRotateDown_button);
			}
			break;
			
		case MUICommand.shootAutomatic:
			isOVER_shoot_button=0f;
			PlayerPrefs.SetFloat("isOVER_shoot_button",isOVER_shoot_button);
			break;
		case MUICommand.genericTouchOver:
			isOVER_genericTouchOver_button=0;
			
			PlayerPrefs.SetFloat("isOVER_genericTouchOver_button",isOVER_genericTouchOver_button);
			break;
		default:
			break;
		}
	}
	

	/// <summary>
	/// Tap commands fire once per touch-began event. DontRequireReceiver means no error is raised
	/// when nothing handles the message. Change weapon, bomb and keep quote are broadcast, so
	/// components on the player's children also receive them, such as BBBombLauncher's MUI_Bomb.
	/// </summary>
	public void OnBeganMOBILE(){
		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,1f);
		
		if(doLog)UnityEngine.Debug.Log("OnBeganMOBILE : " + _MUICommand);	
		switch (_MUICommand) {
		case MUICommand.jump:
			playerMoveController.SendMessage("MUI_Jump",SendMessageOptions.DontRequireReceiver);
			break;
		case MUICommand.punch:
			playerMoveController.SendMessage("MUI_Punch",SendMessageOptions.DontRequireReceiver);
			break;
		case MUICommand.shoot:
			playerMoveController.SendMessage("MUI_Shoot",SendMessageOptions.DontRequireReceiver);
			break;
		case MUICommand.changeCamera:
			playerMoveController.SendMessage("MUI_changeCamera",SendMessageOptions.DontRequireReceiver);
			break;
		case MUICommand.changeWeapon:
			playerMoveController.BroadcastMessage("MUI_ChangeWeapon",SendMessageOptions.DontRequireReceiver);
			break;
		case MUICommand.bomb:
			playerMoveController.BroadcastMessage("MUI_Bomb",SendMessageOptions.DontRequireReceiver);
			break;
		case MUICommand.keepQuote:
			
			//can send keep quote full available notice or the change of the number of Quotes collected
			playerMoveController.BroadcastMessage("MUI_keepQuote",SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
		
	}
	
	//Touches no tiene equivalente en el Editor
	public void OnMouseOverMOBILE(int touchNum){
		
		// The touch count is ignored; both entry points share one body.
		this._OnMouseOverMOBILE();
	}
	/// <summary>
	/// Release also runs onMouseUPMobile so that a joystick re-centres. sendMouseExitCleaner sends
	/// this to every button each second while no touches are present.
	/// </summary>
	private void OnMouseExitMOBILE(int touchNum){
		this._OnMouseExitMOBILE();
		
		onMouseUPMobile();
	}
	private void OnMouseBeganMOBILE(int touchNum){
		this.OnBeganMOBILE();
	}
	/// <summary>
	/// Joystick handler: converts the pointer position to world space through the UI camera and
	/// turns its offset from the start position into forward and turn values.
	/// </summary>
	private void OnMouseMovedMOBILE(int touchNum){
		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,1f);
		
		if(doLog)UnityEngine.Debug.Log("OnMouseMovedMOBILE : " + _MUICommand);
		switch(_MUICommand){
		case MUICommand.moveJoystick:
			if(!useAccelerationToMove){
				Vector3 mousePosition=muiCamera.ScreenToWorldPoint(Input.mousePosition);
				
				// The knob follows the pointer vertically only when exactly one touch is active.
				if(joystickOnlyForwardBackward){
					if(touchNum==1){
						transform.position=new Vector3(transform.position.x,mousePosition.y,transform.position.z);
						
					}else if(touchNum==1){
						transform.position=new Vector3(mousePosition.x,mousePosition.y,transform.position.z);
					}
					
				}
				
				// The screen-plane offset (x, y) is placed into (x, z) and expressed in the UI
				// camera's local space.
				Vector3 movement=muiCamera.transform.InverseTransformDirection(new Vector3(mousePosition.x-buttonStartPosition.x,0,mousePosition.y-buttonStartPosition.y)); //We need to invert dirtection the movement vector we ccalculated before we pass to the PlayerMoveController class
				
				movement.y=0;
				// Forward input is collapsed to -1, 0 or 1 by sign, so drag length does not change
				// speed.
				if(movement.z>0){
					movement=new Vector3(movement.x,movement.y,1.0f);
				}else if(movement.z<0){
					movement=new Vector3(movement.x,movement.y,-1.0f);
				}else{
					movement=new Vector3(movement.x,movement.y,0f);
				}
				
				// Turning snaps to a fixed rate outside a dead zone. Example: with sensibility 0.3
				// and speed 0.1, x = 0.5 becomes 0.1, x = 0.2 becomes 0 and x = -0.7 becomes -0.1.
				if(movement.x>joystickHorizSensibility){
					//movement speed must be slow otherwise is difficult to move ahead and turn on time, should be a constant, or leve that the user set.
					
					movement=new Vector3(joystickHorizRotationSpeed,movement.y,movement.z);
				}else if(movement.x<-joystickHorizSensibility){
					movement=new Vector3(-joystickHorizRotationSpeed,movement.y,movement.z);
				}else{
					movement=new Vector3(0,movement.y,movement.z);
				}
				if(doLog)UnityEngine.Debug.Log("movement : " + movement);
				

				// The forward value is published under the moveBack key, with its sign flipped
				// when inversion is on; turning goes under the moveRight key.
				if(joyStickInvertForwardDirection==true){
					PlayerPrefs.SetFloat("isOVER_moveBack_button",-movement.z);
				}else{
					PlayerPrefs.SetFloat("isOVER_moveBack_button",movement.z);
				}
				
				
				PlayerPrefs.SetFloat("isOVER_moveRight_button",movement.x);
			}
			break;
		default:
			break;
		}
	}
	
	//always executed, previous to the right or wrong release, to update the value and then
	private void onMouseUPMobile(){
		
		// Fades the button to idle; for a joystick it also re-centres the knob and zeroes both
		// keys that the drag writes.
		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,disabledAlphaValue);
		
		switch(_MUICommand){
			
			
		case MUICommand.moveJoystick:
			// The knob is re-centred in both modes, though the keys are zeroed only without
			// acceleration.
			transform.position=buttonStartPosition;
			
			if(!useAccelerationToMove){
				
				if(doLog)UnityEngine.Debug.Log("onMouseUPMobile");
				PlayerPrefs.SetFloat("isOVER_moveBack_button",0f);
				
				
				PlayerPrefs.SetFloat("isOVER_moveRight_button",0f);
			}
			break;
		default:
			break;
		}
	}
	
	
}
