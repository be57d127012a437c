/*
 * Runs the player's aiming and firing HUD. Update feeds touches, or off Android the mouse and
 * Space key, into OnTouchDown and OnTouchMoved, and OnGUI draws the buttons and crosshair while
 * playerController's attack mode is on. Dragging outside the buttons turns this object's local
 * pitch and yaw. Firing raycasts forward from it, and a DroneEnemy hit sets AccuratePoint and
 * isAccuratePoint, which projectiles read to steer. DestroyEnemy counts kills; once enemyCount
 * equals the level's target, the mission result goes to playerController a second later.
 */
using UnityEngine;
using System.Collections;

public class FireControlHandler : MonoBehaviour {
	public Vector3 AccuratePoint;
	public Texture2D crosshair;
	
	Texture2D selectedCrosshair;

	Rect fireButtonRect;
	Rect zoomButtonRect;
	Rect crossHairRect;
	
	public AudioClip missileSound;
	public AudioClip BlastSound;
	
	bool isZoom = false;
	bool isFiring = false;
	
	public Camera camera;
	public GameObject explosion;
	
	public Texture2D fireButton;
	public Texture2D zoomButton;
	public GameObject Weapon;
	
	public ParticleSystem MuzzleFlash;
	public AirCraftHandler playerController;

	public bool isAccuratePoint;
	public GunHandlerPlayer GHP;
	
	FireControlHandler script;
	
	int TotalNoOfHitsEnemy = 8;
	int CurrentNoOfHitsEnemy = 0;
	
	MissionDetail missionDetail;
	
	public int enemyCount ;
	
	void Start () {
		AccuratePoint = new Vector3(0, 0, 0);
		// The rectangles are in GUI coordinates with y down, placing the fire button near the
		// bottom-right corner and the zoom button to its left; isInBounds flips touch y to match.
		fireButtonRect = new Rect (Screen.width-Utils.getX(fireButton.width+30),Screen.height-Utils.getY(fireButton.height+45),Utils.getY(fireButton.width-5),Utils.getY(fireButton.height-5));
        zoomButtonRect = new Rect (Screen.width-Utils.getX(zoomButton.width+170),Screen.height-Utils.getY(zoomButton.height)-Utils.getY(10),Utils.getY(zoomButton.width - 10),Utils.getY(zoomButton.height - 10));
		selectedCrosshair = crosshair;
		crossHairRect = new Rect (Screen.width/2-Utils.getX(selectedCrosshair.width)/2/1.2f, Screen.height/2-Utils.getY(selectedCrosshair.height)/2/1.2f, Utils.getX(selectedCrosshair.width)/1.2f, Utils.getX(selectedCrosshair.height)/1.2f);
		MuzzleFlash.playbackSpeed = 1;
		script = camera.GetComponent<FireControlHandler>();
	}
	
	float sx, sy;
	float rotationX, rotationY;
	
	RaycastHit hit;
	Ray ray;
	void Update () {
		// isFiring is cleared every frame and set again only while some touch is over the fire
		// button.
		isFiring = false;
		int touches = Input.touchCount;
		ray = new Ray(transform.position, transform.TransformDirection(Vector3.forward) * 10000);
		Debug.DrawRay(ray.origin, ray.direction * 10000 , Color.green);
		for(int i = 0; i < touches; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began)
			{
				OnTouchDown(t.position);
			}
			
			if (t.phase == TouchPhase.Moved)
			{
                 OnTouchMoved(t.position);
			} else if (t.phase == TouchPhase.Ended)
			{
				OnTouchUp(t.position);
			}
		}
		
		for(int i = 0; i < touches; i++)
		{
			Touch t = Input.GetTouch(i);
			if (isInBounds(fireButtonRect, t.position))
			{
				isFiring = true;
			}
		}
		
		if (Application.platform != RuntimePlatform.Android)
		{
            if(Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space))
			{
				OnTouchDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			} else if(Input.GetMouseButton(0)){
			    OnTouchMoved(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
			else {
				OnTouchUp(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
			
			
		}
		
		// hit is a field kept from the last raycast in OnTouchDown or OnTouchMoved, so the lock
		// lasts between frames until a later raycast changes it or DestroyEnemy untags the target.
		// The loaded red or blue texture is shown only once OnTouchMoved copies it into
		// selectedCrosshair.
		if(hit.collider != null && hit.collider.transform.tag== "DroneEnemy") {
			Debug.DrawRay(ray.origin, hit.point, Color.red);
			crosshair = Resources.Load("2D/aim red", typeof(Texture2D)) as Texture2D;
			AccuratePoint = hit.point;
			isAccuratePoint = true;
			Debug.Log("hit.point");
		}else {
			crosshair = Resources.Load("2D/aim blue", typeof(Texture2D)) as Texture2D;
			isAccuratePoint = false;
		}
		
		checkLevelCompleteStatus();
	}
	
	void OnTouchDown(Vector2 touch)
	{
		if(isInBounds(zoomButtonRect, touch))
		{
			GHP.isMissileFired = true;
		}
		
		if(isInBounds(fireButtonRect, touch) || Input.GetKey(KeyCode.Space))
		{
			if (playerController.isAttackButtonPressed) {
				Physics.Raycast(ray, out hit, Mathf.Infinity);
				Debug.Log("CurrentNoOfHitsEnemy .................... "+CurrentNoOfHitsEnemy );
				
				MuzzleFlash.Play(true);
				audio.PlayOneShot(missileSound);	
				
				// The counter starts at 0, and each of the first eight presses raises it by one
				// until it reaches 8. The ninth press resets it and destroys the enemy, but only
				// if the ray hit one, so nine presses are needed per kill.
				if (CurrentNoOfHitsEnemy >= TotalNoOfHitsEnemy) {
					CurrentNoOfHitsEnemy = 0;
					if (hit.collider != null && hit.collider.transform.tag== "DroneEnemy") {
						
					DestroyEnemy(hit.collider);
	
					}
				}else {
					CurrentNoOfHitsEnemy ++;
				}
				// Returning here keeps a fire press from also resetting the drag origin sx, sy.
				return;
			}
			
		}
		
		// Only touches outside both buttons set the drag origin that OnTouchMoved measures from.
		if(!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch))
		{
			sx = touch.x;
			sy = touch.y;
		}
	}
	
	/// <summary>
	/// Both this class and projectiles on collision call this. Each call counts a kill, shows the
	/// enemy's child at index 3 and retags it Untagged so it stops locking the crosshair. Three
	/// seconds later waitForEnemyToDelete hides the enemy and restores its DroneEnemy tag.
	/// </summary>
	public void DestroyEnemy(Collider collider){
		
		
		enemyCount++;
		
		StartCoroutine(waitForEnemyToDelete(collider.gameObject));
		
		// The explosion appears at the last raycast's hit point, not at the collider passed in.
		Instantiate(explosion, hit.point, Quaternion.identity);
		
		if(playerController.NoOfBases >= 1){
			playerController.ShowDestroyBaseStatMessage(collider.gameObject.name + " Destroyed", "EmptyFunction");
		}
		collider.gameObject.transform.GetChild(3).gameObject.SetActive(true);
		playerController.NoOfBases --;
		collider.transform.tag = "Untagged";
		audio.PlayOneShot(BlastSound);
		
			playerController.CalculateScore(7);
		
		
	}
	
	
	void OnTouchMoved(Vector2 touch) 
	{
		if (playerController.isAttackButtonPressed) {
		
			selectedCrosshair = crosshair;
			
			
	     if(Physics.Raycast(ray, out hit, Mathf.Infinity)){
	      if(hit.collider != null){
			Debug.DrawRay(ray.origin, hit.point, Color.red);
	        }
	       }
		if(!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch))
		{
			// sx, sy become the pointer movement since the last event and are set back to the
			// current position below. A 70-pixel horizontal drag turns yaw by 10 degrees with div
			// 7, or by 7 degrees when zoomed below 30 with div 10.
			sx = touch.x - sx;
			sy = touch.y - sy;
			
			float div = 7f;
			
			if(Camera.main.fieldOfView > 30){
				rotationX = transform.localEulerAngles.y + sx/div;
				rotationY += sy/div;
			}else if(Camera.main.fieldOfView < 30){
				div = 10f;
				rotationX = transform.localEulerAngles.y + sx/div;
				rotationY += sy/div;
			}
			// Pitch is kept between -80 and 70 and negated, because a positive Euler x tilts the
			// view down, so dragging upward raises the aim.
			rotationY = Mathf.Clamp (rotationY, -80, 70);
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
	        
	         
			
			sx = touch.x;
			sy = touch.y;
		} else if(isInBounds(fireButtonRect, touch)) 
		{
			isFiring = true;
		}
		}
	}
	bool isInBounds(Rect rect, Vector2 position)
	{
		// Touch and mouse positions measure y up from the bottom while the rectangles measure it
		// down from the top, so y is flipped before the test.
		Vector2 tap = new Vector2(position.x, Screen.height - position.y);
		return rect.Contains(tap);
	}
	
	void OnTouchUp(Vector2 touch)
	{
				
	}
	
	
	void OnGUI () {
		if(GameConstants.isGameOver){
			// Game over turns off attack mode, which hides the controls and stops OnTouchDown and
			// OnTouchMoved from firing or aiming.
			playerController.isAttackButtonPressed = false;
		}
		if(playerController.isAttackButtonPressed && !playerController.isHelpVisible  && Time.timeScale!=0){
			GUI.DrawTexture(fireButtonRect,fireButton);
			GUI.DrawTexture(zoomButtonRect,zoomButton);
			GUI.DrawTexture(crossHairRect,selectedCrosshair);
		}
		
	}
	
	
	
	/// <summary>
	/// These are the kills needed to finish a level: 2 on levels 4 and 9, 3 on level 12 and 1 on
	/// all others. checkLevelCompleteStatus compares enemyCount with it every frame.
	/// </summary>
	int returnEnemyCount(){
		switch (GameConstants.levelNo) {
		case 4:
			return 2;
		case 9:
			return 2;
		case 12:
			return 3;
		default:
			return 1;
		}
	}
	
	
	IEnumerator waitForEnemyToDelete(GameObject enemy) {
    yield return new WaitForSeconds (3);
	enemy.SetActive(false);
	enemy.transform.tag = "DroneEnemy";
	}
	
	
	void checkLevelCompleteStatus(){
			if (enemyCount == returnEnemyCount()) {
				StartCoroutine(waitForGameOver());
			}
		
	}
	
	
	
	
	IEnumerator waitForGameOver() {
		yield return new WaitForSeconds (1);
		playerController.CheckMissionStat(9);
	}
}
