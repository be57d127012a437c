/*
 * Turns vertical drags on a HUD slider into helicopter lift. Each frame it raycasts the touch or
 * mouse position through the Hud Camera and, when the hit collider is tagged Scroller, passes
 * began, moved and ended phases to handlers. Dragging moves the slider within local Y 0.3 to 1.6,
 * sets BBHelicopterScript.v_2 to its offset from the rest height 1, scales rotation_limit by the
 * height and records whether the slider moved down. Releasing sets v_2 to 0 and returns the slider
 * to local (0,1,0).
 */
using UnityEngine;

/// <summary>
/// The raycast needs a collider on the slider to hit.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ScrollerDragScript : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject cameraObject;
	private Camera cam;
	
	public GameObject planeObject;
	/*Getting Heli script*/
	private BBHelicopterScript HeliScript;
	/*To controll rigidbody directly*/
	private Rigidbody planeObjectRigidbody;
	private RaycastHit hit=new RaycastHit();
	private Ray myRay;
	
	private Ray ray;
	private Touch touch;

	private int Platform;

	private bool isScrollerSelected;
	private float oldPositionY;

    private float rotation_limit;
	// Use this for initialization
	void Start () {
		// Start finds the camera by name and the player by tag, overriding any inspector value in
		// planeObject.
		cam = GameObject.Find ("Hud Camera").GetComponent<Camera>();
		planeObject = GameObject.FindGameObjectWithTag ("Player").gameObject;
		HeliScript = planeObject.transform.GetComponent<BBHelicopterScript> ();
		planeObjectRigidbody = planeObject.GetComponent<Rigidbody> ();
		oldPositionY = transform.position.y;
        rotation_limit = 500f;
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int k = 0; k< Input.touchCount; k++) {
				touch = Input.GetTouch(k);
				
				ray= cam.ScreenPointToRay(touch.position);
				isScrollerSelected = false;
				
				if (Physics.Raycast(ray,out hit)) {
					if(hit.collider != null)
					{
						if(hit.collider.tag == "Scroller")
						{
							if (touch.phase ==  TouchPhase.Began) {
								Debug.Log("Scroller 1");
								OnMouseDownEvent(touch.position);
							}
							if (touch.phase ==  TouchPhase.Moved) {		
								Debug.Log("Scroller 2");
								OnMouseDragEvent(touch.position);	
							}	
							if(touch.phase == TouchPhase.Ended)
							{
								Debug.Log("Scroller 3");
								OnMouseEndedEvent(touch.position);
							}
						}
					}
					
					
				}
			}
			
		}
		else
		{
			ray= cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
				if(hit.collider != null)
				{
					
					if(hit.collider.tag == "Scroller")
					{		
						// GetMouseButton is also true on the press frame, so that frame runs both
						// the down and drag handlers.
						if (Input.GetMouseButtonDown(0))
						{
							OnMouseDownEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
						}
						if(Input.GetMouseButton(0))
						{
							OnMouseDragEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
						}
						
						if(Input.GetMouseButtonUp(0))
						{
							OnMouseEndedEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
						}		
					}
				}
			}
			
		}
	}
	
	void OnMouseDownEvent(Vector2 touch)
	{

	}
	
	public void Reset()
	{
		transform.localPosition = new Vector3 (0, 1, 0);
	}
	
	void OnMouseDragEvent(Vector2 touch)
	{
		float GREATER_LIMIT = 1.6f;
		float LIMIT = 0.3f;
		
		// Only the pointer's y is used. x is fixed at Utils.getX(74), and z 10 is the depth from
		// the camera for ScreenToWorldPoint.
		Vector3 y2 =new Vector3(Utils.getX(74),touch.y,10f);
		
		
		Vector3 cursorPosition = cam.ScreenToWorldPoint (y2) + offset;

		oldPositionY = cursorPosition.y;
		
		// Compared before moving: a target above the current position means the helicopter is not
		// losing velocity.
		if (cursorPosition.y > transform.position.y) {
			HeliScript.isLoosingVelocity = false;
		} else if (cursorPosition.y < transform.position.y) {
			HeliScript.isLoosingVelocity = true;
		}
		
		transform.position = cursorPosition;
		
		
		//for restriction purpose
		float tmpy =  Mathf.Clamp(transform.localPosition.y, LIMIT, GREATER_LIMIT);		
		// Example: a local y of 2.0 clamps to 1.6, giving rotation_limit (int)(500*1.6) = 800 and
		// v_2 = 0.6. At the bottom, 0.3 gives 150 and v_2 = -0.7.
		transform.localPosition = new Vector3(0f,tmpy,0f);
		
        HeliScript.rotation_limit = (int) (rotation_limit * tmpy);

		if(HeliScript.isLoosingVelocity)
		{
			HeliScript.hoverNow = false;
		}
		else
		{
			HeliScript.hoverNow = false;
		}
		
		HeliScript.v_2 = tmpy - 1;

	}
	
	void OnMouseEndedEvent(Vector3 touch)
	{
		
		HeliScript.v_2 = 0f;
		transform.localPosition = new Vector3 (0, 1, 0);
	}

}
