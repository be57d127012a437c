/*
 * Flies a helicopter on its rigidbody. Update measures ground distance with a downward ray, spins
 * the rotor models, and turns collective input v_2 into a rotor velocity clamped to 0 to 1. It
 * also burns fuel in proportion to that velocity and raises an alarm. FixedUpdate turns rotor
 * velocity and stick input into lift, forward force and torque, caps altitude, levels the body and
 * damps drift when forward input is zero. MUI_keepQuote toggles a height lock, which is released
 * automatically on stall.
 */
using UnityEngine;

public class BBHelicopterScript : MonoBehaviour {

	public bool is2DGame = false;
	public float maxAltitude2DGame = 50.0f;
	
	public GameObject main_Rotor_GameObject;
    public float max_Rotor_Force = 22241.107f; // 5000 lb
    public float max_Rotor_Velocity = 7200.0f;
	
    public GameObject tail_Rotor_GameObject;
    public float max_tail_Rotor_Force = 15000.0f;
    public float max_Tail_Rotor_Velocity = 2200.0f;
	
    public float forward_Rotor_Torque_Multiplier = 0.5f;
    public float sideways_Rotor_Torque_Multiplier = 0.5f;
       
	//Floatinf Variables
	
    private float rotor_Velocity; // range: 0 --> 1
    private float rotor_Rotation; // range: 0 --> 360
	
    private float tail_Rotor_Velocity; // range: 0 --> 1
    private float tail_Rotor_Rotation; // range: 0 --> 360
	
	
	//isActive Helicopter forces
    public bool main_Rotor_Active = true;
    public bool tail_Rotor_Active = true;
	//

	public float maxAltitude = 200.0f;
	public bool useMUI = true;

	public bool useMUIonEditor = false;
	[HideInInspector]
	public bool _isFlying = false;
	[HideInInspector]
    public float v = 0.0f;
    [HideInInspector]
    public float h_2 = 0.0f;
    [HideInInspector]
    public float v_2 = 0.0f;
    [HideInInspector]
    public float h = 0.0f;	
	[HideInInspector]
	public float altitude=0.0f;
	private Transform altitudeSensor;
	[HideInInspector]
	public float speed = 0.0f;
	[HideInInspector]
	public float aerodynamicForce;
	[HideInInspector]
	public float airplaneangley;
	[HideInInspector]
	public float airplaneanglex;
	[HideInInspector]
	public float airplaneanglez;
	/// <summary>
	/// Falls by fuelConsume * rotor_Velocity each frame. At full rotor velocity and 0.001, it drops
	/// from 100 to 10 in 90,000 frames, about 25 minutes at 60 fps.
	/// </summary>
	public float fuel = 100.0f;
	public float fuelConsume = 0.001f;
	public float _speed = 5.0f;
	private TextMesh infoMessages;
	public Vector3 centerOfMass;
	public MeshRenderer _lightRedGreen;
	public Material[] _greenRedMAT;
	private bool keepLastY = false;
	private bool stopEngine = false;
	public float landingAltitudeAlarm = 2.0f;
	private AudioSource alarmAS;
	public bool atStartEngineIsStoped = false;
	public GameObject MUI_Panel;
	private bool showCameraUnderView = false;
	private GameObject cameraUnderView;
	private bool hideDashBoard = true;
	public float powerFactor = 4.0f;
	
	/// <summary>
	/// Zeroes rotor velocity, so lift, torque and rotor spin restart from nothing.
	/// </summary>
	public void ResetHeli(){
		isLoosingVelocity =false;
		rotor_Velocity=0;
	}
	
	// Use this for initialization
	void Start () {
		hideDashBoard = true;
		stopEngine =atStartEngineIsStoped;
		
		// The scene must contain objects named _alarm, altitudeSensor and textMessageInfo with
		// these components, or Start throws.
		alarmAS = GameObject.Find("_alarm").GetComponent<AudioSource>();
		
		if(GameObject.Find("lightRedGreen")){
			_lightRedGreen = GameObject.Find("lightRedGreen").GetComponent<MeshRenderer>();
			// Material 0 marks the height lock as off and material 1 marks it as on.
			_lightRedGreen.sharedMaterial = _greenRedMAT[0];
		}
		
		altitudeSensor = GameObject.Find("altitudeSensor").GetComponent<Transform>();
		
		
		infoMessages = GameObject.Find("textMessageInfo").GetComponent<TextMesh>();
		
		
		if(MUI_Panel == null){
			MUI_Panel = GameObject.Find("MUI_Panel");
		}
		if(useMUIonEditor){

		}else{
			// Unless forced for the editor, on-screen input is used only on mobile players,
			// overriding the Inspector value.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.BB10Player || Application.platform == RuntimePlatform.WP8Player){
				useMUI = true;
			}else{
				useMUI = false;
			}
		}
		// With v_2 at -2, each Update subtracts 0.006 from rotor velocity, and the clamp holds it
		// at 0 until v_2 changes.
		v_2 = -2;
		v = 0;
	}
	
	/// <summary>
	/// Toggles the height lock by freezing Y position, and in 2D also Z position and Y rotation.
	/// Assigning constraints replaces any earlier ones. Releasing clears only the Y position bit,
	/// so the 2D freezes stay. Turning it on also clears any backward input. Needs _lightRedGreen
	/// to be set.
	/// </summary>
	public void MUI_keepQuote(){
		keepLastY = !keepLastY;
		if(keepLastY){
			_lightRedGreen.sharedMaterial = _greenRedMAT[1];
			if(!is2DGame){
				rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
			}else{
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationY |
	            				RigidbodyConstraints.FreezePositionZ |
	            				RigidbodyConstraints.FreezePositionY;
			}
			
			if(v<0){
				v = 0;
			}
			
		}else{
			_lightRedGreen.sharedMaterial = _greenRedMAT[0];
			rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
		}
	}
	
	void FixedUpdate () {
		Vector3 torque = Vector3.zero;
		// Assigned every step, so the rigidbody keeps using the configured centre of mass.
		rigidbody.centerOfMass = centerOfMass;
		if(!useMUI){
			if((Application.platform != RuntimePlatform.Android) && Application.platform != RuntimePlatform.IPhonePlayer)
	        	v = Input.GetAxis("Vertical");
			if((Application.platform != RuntimePlatform.Android) && Application.platform != RuntimePlatform.IPhonePlayer)
	        	h_2 = Input.GetAxis("Horizontal2");
		}else{
			v = PlayerPrefs.GetFloat("isOVER_moveForward_button") + PlayerPrefs.GetFloat("isOVER_moveBack_button");
			h = PlayerPrefs.GetFloat("isOVER_moveLeft_button") + PlayerPrefs.GetFloat("isOVER_moveRight_button");
		}
		
        // Example: v 1 and h_2 0 give (0.5, 1, 0); h_2 is also scaled by _speed.
        Vector3 rotorTorque_Vector = new Vector3(v * forward_Rotor_Torque_Multiplier, 1.0f, -h_2 * sideways_Rotor_Torque_Multiplier*_speed);
		
       
        if (main_Rotor_Active)
        {
	        // Scaled by full rotor force times rotor velocity, so at rotor velocity 0 the main
	        // rotor adds no torque.
	        torque += rotorTorque_Vector * max_Rotor_Force * rotor_Velocity;
	       	
	        // Above maxAltitude the body is snapped back to the cap and no lift is added in that
	        // step.
	        if(transform.position.y>maxAltitude){
	        	transform.position = new Vector3(transform.position.x,maxAltitude,transform.position.z);
	        }else{
	            rigidbody.AddRelativeForce(Vector3.up * max_Rotor_Force * rotor_Velocity);
	            // Forward thrust is half of the full lift scaled by v: at rotor velocity 1 and v 1
	            // it is about 11120.55.
	            rigidbody.AddRelativeForce(Vector3.forward * max_Rotor_Force * rotor_Velocity * v/2);
			}	
			
	        // Re-levels only while the tilt from vertical is under 80 degrees. It slerps toward an
	        // upright rotation that keeps only the yaw, and faster rotor velocity makes it level
	        // quicker.
	        if (Vector3.Angle(Vector3.up, transform.up) < 80) //সর্বোচ্চ ঝুঁকে যাওয়ার কোণ
	        {
	            transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0),Time.deltaTime * rotor_Velocity * 2);
	        }
        }
        
		//TAIL
        if (tail_Rotor_Active)
            torque -= Vector3.up * max_tail_Rotor_Force * tail_Rotor_Velocity;
		
        rigidbody.AddRelativeTorque(torque);
        
		//
		//auto retun to straight if no left or right commands
		//z = 0
		//x = 0
		if(v == 0)
		{
			// The factor is deltaTime squared times 50. At a 0.02 second step that is 0.02, so 2%
			// of horizontal velocity is removed per step.
			float lerpVelocityZ = Mathf.Lerp(rigidbody.velocity.z,0,Time.deltaTime*Time.deltaTime*50f);
			float lerpVelocityX = Mathf.Lerp(rigidbody.velocity.x,0,Time.deltaTime*Time.deltaTime*50f);
			
			// Kinematic bodies are skipped, and their velocity is left untouched.
			if(rigidbody.isKinematic){
				
			}else{
				rigidbody.velocity = new Vector3(lerpVelocityX, rigidbody.velocity.y, lerpVelocityZ);
			}
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		RaycastHit _hit;
		float distAcal = 0.0f;
		// Ground distance below the sensor; it reads 0 when the ray hits nothing.
		if(Physics.Raycast(altitudeSensor.position,-Vector3.up,out _hit)){
			distAcal =  _hit.distance;
		}
		
		altitude = distAcal; 
		
		airplaneangley = transform.eulerAngles.y;
		airplaneanglex = transform.eulerAngles.x;
		airplaneanglez = transform.eulerAngles.z;
		// Converts m/s to mph, so 10 m/s shows as 22.37.
		speed = (rigidbody.velocity.magnitude*2.237f);
        audio.pitch = rotor_Velocity;
        if (main_Rotor_Active)
            main_Rotor_GameObject.transform.rotation = transform.rotation *
                Quaternion.Euler(0, rotor_Rotation, 0);
        if (tail_Rotor_Active)
            tail_Rotor_GameObject.transform.rotation = transform.rotation *
                Quaternion.Euler(tail_Rotor_Rotation, 0, 0);
    
        rotor_Rotation += max_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
        tail_Rotor_Rotation += max_Tail_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
        // Rotor velocity at which lift equals weight: a mass of 1000 with gravity 9.81 gives 9810
        // / 22241.107, about 0.44.
        float offset_Rotor_Velocity = (this.rigidbody.mass *
            Mathf.Abs(Physics.gravity.y)) / max_Rotor_Force;
        // Tail rotor velocity that balances the main rotor's load at the current rotor velocity.
        float offset_Tail_Rotor_Velocity = (max_Rotor_Force *
            rotor_Velocity) / max_tail_Rotor_Force;
    
    	if(!stopEngine){
			
    	}else{
			// A stopped engine, from the start setting or from empty fuel, forces v_2 to -1, so
			// rotor velocity falls by 0.003 each frame.
			v_2 = -1;
		}
		
		if((Application.platform != RuntimePlatform.Android) && Application.platform != RuntimePlatform.IPhonePlayer){
			h = Input.GetAxis("Horizontal");
		}
		
        if (v_2 != 0)
        {
            float rotorVelocityChange = v_2 * 0.003f;
            rotor_Velocity += rotorVelocityChange;
        }
        else
        {
            // With zero collective, vertical velocity is damped and rotor velocity eases toward
            // the hover value, so the helicopter settles into a hover.
            float lerpVelocityY = Mathf.Lerp(rigidbody.velocity.y, 0, Time.deltaTime*Time.deltaTime*50f);
            if(rigidbody.isKinematic){
				
			}else{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, lerpVelocityY, rigidbody.velocity.z);
			}
            rotor_Velocity = Mathf.Lerp(rotor_Velocity, offset_Rotor_Velocity, Time.deltaTime*Time.deltaTime*50f);
        }
        tail_Rotor_Velocity = offset_Tail_Rotor_Velocity - h;
        if (rotor_Velocity > 1)
            rotor_Velocity = 1;
        else if (rotor_Velocity < 0)
            rotor_Velocity = 0;
        aerodynamicForce = rotor_Velocity;
        fuel -= fuelConsume * rotor_Velocity;
        
        // Below 10 fuel the warning text updates and the alarm restarts whenever it has stopped.
        // Below 0 the engine stops for good.
        if (fuel < 10)
        {
			if(infoMessages != null){
				infoMessages.text = "FUEL Alert: " + fuel;	
			}
            
			
            if (!alarmAS.isPlaying)
                alarmAS.Play();
            if (fuel < 0)
			{
	            
				 stopEngine = true;
			}
            
        }
		
		//check stall
		if(keepLastY && aerodynamicForce<0.52f){
			keepLastY = false;
			_lightRedGreen.sharedMaterial = _greenRedMAT[0];
			rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
		}
		
	}
	
	
	
	public float engineInputValue = 0;
	public float joystickInputValue = 0;
	public bool isLoosingVelocity =false;
	public int rotation_limit = 0;
	public bool hoverNow =false;
	
	private float old_rotor_velocity=0;
	private bool isVelocityIncreasing =false;
	
	/// <summary>
	/// Stores the flying state and shows it in the info text. It then forwards the state as
	/// _canShoot to any handler on this object, such as those in BBHeliWeapons and
	/// BBHeliMissileLauncer.
	/// </summary>
	void isFlying(bool isFlying){
		_isFlying = isFlying;
		if(infoMessages != null){
			infoMessages.text = "Flying : "+isFlying;
		}
		
		
		gameObject.SendMessage("_canShoot",isFlying,SendMessageOptions.DontRequireReceiver);	
	}
}
