/*
 * Watches the aircraft for takeoff, landing and hurdle passes and reports each to
 * AirCraftHandler.CheckMissionStat. Staying above altitude 8 until the counter, which gains 0.05
 * per frame, exceeds 3 (about 60 frames) reports takeoff as 6. After a takeoff, a downward ray
 * within 4.2 units hitting Runway or ShipRunway for the same count reports landing as 5 or 7. A
 * trigger on a hurdle's box collider reports that hurdle. Touching a hurdle's mesh collider sets a
 * failure flag that blocks hurdle credit until a 2.5 second timer clears it.
 */
using UnityEngine;


/*
 * This script has to be applied on child of Aircraft.
 * Note: Generally on child 0 except BB-51 (use child 1)
 */
public class Sensor : MonoBehaviour {
	
	private Timer resetTimer;
	public float detectionDistance = 5f;
	public bool isLanded = true;
	public bool isSensorModeEnabled = true;

	public bool isEnter;
	public bool isLeft;
	public bool isTakeOff;
	public bool isTakeOffOnce;

	public int count;
	private float landingCount;
	private float takeoffCount;
	
	//Handling aircraft objective
	private AirCraftHandler aircraft;
	private BBHelicopterScript heliScript;
	private bool failed;

	private Ray ray;
	private RaycastHit hit;
	
	// Use this for initialization
	void Start () {
		resetTimer = CreateTimer (2.5f);
		aircraft = GameObject.FindGameObjectWithTag ("Player").GetComponent<AirCraftHandler> ();
		heliScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<BBHelicopterScript> ();

	}

	/// <summary>
	/// Only when sensor mode is off: turns off each Hurdle's mesh and box colliders and adds a new
	/// trigger BoxCollider to hurdles that have children. Each call adds another box.
	/// </summary>
	public void ResetAdjustments() {
	
		if (!isSensorModeEnabled) {
			GameObject[] hurdles = GameObject.FindGameObjectsWithTag("Hurdle");
	
			for(int k = 0 ; k < hurdles.Length ; k++)
			{
				Transform hurdle = hurdles[k].transform;
				
				//Removing old Colliders
				if(hurdle.GetComponent<MeshCollider>() != null)
				{
					hurdle.GetComponent<MeshCollider>().enabled = false;
				}
				
				if(hurdle.GetComponent<BoxCollider>() != null)
				{
					hurdle.GetComponent<BoxCollider>().enabled = false;
				}
				
				//To recreate collider again
				if(hurdle.childCount > 0)
				{
					BoxCollider box = hurdle.gameObject.AddComponent<BoxCollider>();
					box.isTrigger = true;
				}
			}		
		}
	}

	/// <summary>
	/// Returns to the landed, not-yet-taken-off state with zeroed counters. The failed flag is left
	/// unchanged.
	/// </summary>
	public void Reset()
	{
		resetTimer.reset ();
		isEnter = false;
		isLeft = false;

		isTakeOff = false;
		isLanded = true;
		isTakeOffOnce = false;

		count = 0;
		landingCount = 0f;
		takeoffCount = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameConstants.isGameOver && !GameConstants.isGamePaused) {
			// When the timer reports true, the entry flags and the failure flag are cleared and
			// the timer stops.
			if (resetTimer.Toggle ()) {
				isEnter = false;
				isLeft = false;
				resetTimer.Stop ();
				failed = false;
			}

			//Takeoff and Landing Code
			if (heliScript.altitude > 8f && !isTakeOffOnce) {
				takeoffCount += 0.05f;
				if (takeoffCount > 3f && !isTakeOff) {
					takeoffCount = 0f;

					isTakeOff = true;
					isLanded = false;
					isTakeOffOnce = true;

					aircraft.CheckMissionStat (6);
				}
			} else {
				// Dropping to altitude 8 or below restarts the takeoff count from zero.
				takeoffCount = 0f;
				isTakeOff = false;
			}
			
			// TransformDirection makes the ray follow the aircraft's tilt, not world down.
			if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 4.2f)) {
				if (hit.collider != null) {
					
					
					
                    if (hit.collider.tag == "Runway" || hit.collider.tag == "ShipRunway") {
						landingCount += 0.05f;
						// Landing counts only after a takeoff. An aircraft that starts on the
						// runway, with isTakeOffOnce false, earns no landing credit.
						if (landingCount > 3f && isTakeOffOnce) {
							landingCount = 0f;
							
                            isLanded = true;
							isTakeOffOnce = false;
							
							Debug.Log(" Landed ");

                            if (hit.collider.tag == "Runway") {
                                aircraft.CheckMissionStat(5);
                            }
                            else if (hit.collider.tag == "ShipRunway")
                            {
                                aircraft.CheckMissionStat(7);
                            }
						}
					} 
				}  
			} else {
				// With nothing below within 4.2 units the aircraft is airborne and the landing
				// count restarts. A hit on some other tag leaves the count as it is.
				isLanded = false;
				landingCount = 0f;
			}

		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (!isEnter) {

			if (collider.tag == "Hurdle") {
                
				// The exact collider type decides the outcome: a mesh collider is a hit on the
				// hurdle's body, and a box collider is a pass through it.
				if(collider.GetType() == typeof(MeshCollider))
				{
					//Hurdle Collision
					failed = true;
					Debug.Log("Failed");
					resetTimer.StartTimer();
				}
				else if (collider.GetType () == typeof(BoxCollider) && failed == false) {
                    Debug.Log("Sensor Collider Name: " + collider.name);

                    isEnter = false;

					if(aircraft != null)
					{
						if(collider.gameObject.activeSelf)
						{
							aircraft.CheckMissionStat(collider.transform.GetComponent<Hurdle>().tag);
						}
						else
						{
							Debug.Log("Issue Pakra gaya ");
						}
					}
					// In sensor mode the hurdle's whole parent is deactivated. Otherwise only the
					// object carrying the box collider is.
					if (isSensorModeEnabled) {
                        collider.transform.parent.gameObject.SetActive(false);

					}
					if(!isSensorModeEnabled)
					{
						collider.transform.gameObject.SetActive(false);
                        
					}
					
				}


			}
		}			
	}
	
	private Timer CreateTimer(float delay_) {
		// Clones the scene object named "Timer", which must exist, and sets its duration to
		// delay_.
		GameObject go_timer = Instantiate(GameObject.Find ("Timer"), Vector3.zero, Quaternion.identity);
		Timer m_timer = (Timer)go_timer.GetComponent("Timer");
		m_timer.SetTimeDuration(delay_);
		
		return m_timer;
	}
	
	
}
