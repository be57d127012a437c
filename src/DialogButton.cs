/*
 * Turns a sprite with a collider into a dialog button that raises TouchDown_Click_Event with its
 * own GameObject when a press both starts and ends on it. Start finds the HUDCamera if cam is
 * unset and may rescale or reposition the object for the current screen. Only after that does it
 * record the base scale px, py that the press tweens use. Update raycasts from cam, walking every
 * touch by phase on Android and using the left mouse button elsewhere. selected holds the
 * transform the press began on. SetActive stops all input handling; SetDisable suppresses the
 * press visuals but still lets clicks through.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {

	public Sprite texture1;
	public Sprite texture2;
	bool isTouchDown;
	public bool hasTexture;
	bool disabled;
	
	public event System.Action<GameObject> TouchDown_Click_Event;
	
	bool isActive = true;
	SpriteRenderer render;
	
	public Camera cam;
	
	Transform selected;
	float px, py;
	
	public int Tagging;
	
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;
	public bool maintainAspectRation;
	
	/**
	* Declare the following flags.
	* 
	* true if MultiresPosition is true and MultiresScale is false.
	* true if MultiresPosition is false and MultiresScale is false.
	* 
	* otherwise, It will lead to unexpected behaviours.
	*/
	public bool MultiresPosition = true;
	public bool MultiresScale = true;

	/// <summary>
	/// These set the reference resolution for makeMultiresolution, whose aspect factor is
	/// (DefaultScreenHeight / DefaultScreenWidth) × (screen width / screen height).
	/// </summary>
	public int DefaultScreenHeight = 640;  // default
	public int DefaultScreenWidth = 960;  // default
	
	
	
	void Start () {
		if(cam==null)
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		
		if (MultiresScale && MultiresPosition)
			makeMultiresolution(true, true);
		else if (MultiresPosition)
			makeMultiresolution(false, true);
		else if (MultiresScale)
			makeMultiresolution(true, false);
		
		// These are read after makeMultiresolution so the pressed and released tweens use the
		// adjusted scale rather than the authored one.
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = gameObject.GetComponent<SpriteRenderer>();
	}
	
	
	public void SetActive(bool s){
		isActive = s;
	}
	
	public bool GetActive(){
		return isActive;
	}
	
	public void SetDisable(bool s){
		disabled = s;
	}
	
	public bool isDisabled(){
		return disabled;
	}
	
	public void Normal(){
		if(hasTexture)
			render.sprite = texture1;
	}
	
	public void Selected(){
		if(hasTexture)
			render.sprite = texture2;
	}

	
	void Update ()
	{
		if(isActive){
			
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			Vector2 fingerPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		
			if(Application.platform == RuntimePlatform.Android){
				for(int i=0;i<Input.touchCount;i++){
					Touch t = Input.GetTouch(i);
					ray = cam.ScreenPointToRay(t.position);
					
					if(t.phase == TouchPhase.Began){
						// A press registers only when the ray, within 100 units, hits this
						// object's own collider; touches that hit other objects leave selected
						// unchanged.
						if (Physics.Raycast(ray,out hit,100f) && hit.collider.transform == transform)
						{
							
							selected = transform;
							
							isTouchDown = true;
							if(!disabled){
							if(hasTexture)
								render.sprite = texture2;
								// The pressed look shrinks by offsetX and offsetY, so with a base
								// scale of 1 and the default offsets the tween target is 0.5 ×
								// 0.5.
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px - offsetX ,"y",py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}       
					else if (t.phase == TouchPhase.Moved && selected && !disabled)
					{
						if (Physics.Raycast(ray,out hit,100f) && selected == hit.collider.transform)
						{
							if(isTouchDown)
							{
								if(hasTexture)
									render.sprite = texture2;
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px - offsetX ,"y",py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}else{
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px ,"y",py , "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					} else if (t.phase == TouchPhase.Ended && selected){
						if(isTouchDown)
						{
							isTouchDown = false;
							if(!disabled){
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px,"y",py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
								if(hasTexture)
									render.sprite = texture1;
							}
						}
						
						// The event fires only if the release ray lands on the same transform the
						// press began on, so dragging off before releasing cancels the click; a
						// disabled button still fires it.
						if (Physics.Raycast(ray,out hit,100f)){
							if (TouchDown_Click_Event != null)
								if(selected == hit.collider.transform){
									TouchDown_Click_Event(gameObject);
								}
						}
						
						// Clearing selected ends the gesture, so later Moved or Ended phases are
						// ignored until a new press lands on the button.
						selected = null;
					}
				}
				
			} else { 
				if(Input.GetMouseButtonDown(0)){
					if (Physics.Raycast(ray,out hit,100f) && hit.collider.transform == transform)
					{
						selected = transform;
						
						isTouchDown = true;
						if(!disabled){
						if(hasTexture)
							render.sprite = texture2;
							iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px - offsetX ,"y",py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
					}
				}
				
				// The mouse path mirrors the touch phases: button held stands for Moved, and
				// button released stands for Ended.
				if(Input.GetMouseButton(0) && selected){
					if(!disabled){
						if (Physics.Raycast(ray,out hit,100f) && selected == hit.collider.transform)
						{
							if(isTouchDown)
							{
								if(hasTexture)
									render.sprite = texture2;
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px - offsetX ,"y",py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}else{
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px ,"y",py , "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}
				} else if (Input.GetMouseButtonUp(0) && selected){
					if(isTouchDown)
					{
						isTouchDown = false;
						if(!disabled){
							iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px,"y",py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							if(hasTexture)
								render.sprite = texture1;
						}
					}
					
					// Position with the in the rect
					if (Physics.Raycast(ray,out hit,100f) && TouchDown_Click_Event != null && selected == hit.collider.transform)
					{
						TouchDown_Click_Event(gameObject);
					}
					
					selected = null;
				}
			}
		}
	}
	
	Rect createRect ()
	{
		return new Rect (
				cam.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2,
				Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2,
				Utils.getX (render.sprite.textureRect.width),
				Utils.getY (render.sprite.textureRect.height)
			);
	}
	
	/// <summary>
	/// The object is stretched by the ratio of the current aspect to the default one. On a 1280 ×
	/// 720 screen with the 960 × 640 defaults the factor is 640/960 × 1280/720 ≈ 1.185, so a local
	/// x scale of 1 becomes about 1.185.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition) {
		float currentScreenWidth = Screen.width;
		float currentScreenHeight = Screen.height;
		
		float currentlocalW = transform.localScale.x;
		float currentlocalH = transform.localScale.y;
		
		float w = currentlocalW * DefaultScreenHeight/DefaultScreenWidth * currentScreenWidth/currentScreenHeight;
		float w1 = currentlocalH * DefaultScreenWidth/DefaultScreenHeight * currentScreenWidth/currentScreenHeight;
			
		float h = currentlocalH * DefaultScreenHeight/DefaultScreenWidth * currentScreenWidth/currentScreenHeight;
		float h1 = currentlocalH * DefaultScreenWidth/DefaultScreenHeight * currentScreenHeight/currentScreenWidth;
		
		if (MultiresScale) {
			if(!maintainAspectRation)
			transform.localScale = new Vector3 (w, transform.localScale.y, transform.localScale.z);
			else
			transform.localScale = new Vector3 (w, h, transform.localScale.z);
		}
		
		if (MultiresPosition) {
			// Only the local x position moves, by the same aspect factor, so x offsets widen or
			// narrow with the screen's width-to-height ratio while y stays put.
			float x = transform.localPosition.x *  DefaultScreenHeight/DefaultScreenWidth * currentScreenWidth/currentScreenHeight;
			transform.localPosition = new Vector3 (x, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
