/*
 * Makes a sprite act as an on-screen button driven by the left mouse button. A press inside its
 * screen rectangle swaps in the pressed sprite and tweens the scale up by 0.05. Holding outside
 * the rectangle tweens it back. Releasing inside after a press that began on the button raises
 * TouchDown_Click_Event. Start forces landscape orientation and records the scale only after
 * Utils.makeMultiresObject has run, so the tweens return to that adjusted size.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public Sprite texture1;
	public Sprite texture2;
	public bool hasTexture;
	
	public event System.Action TouchDown_Click_Event;
	
	bool isActive = true;
	bool isTouchDown;
	
	SpriteRenderer render;
	
	float px,py;
	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		Utils.makeMultiresObject(transform);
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
	
	void Update () {
		if(isActive){
			Vector2 fingerPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		
			if(Input.GetMouseButtonDown(0)){
				if (createRect().Contains(fingerPos))
				{
					isTouchDown = true;
					if(hasTexture)
						render.sprite = texture2;
					iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px + 0.05f,"y",py + 0.05f, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
			}       
			if (Input.GetMouseButton(0))
			{
				 // The pressed look is kept only while the pointer stays inside after a press;
				 // moving out shrinks the button back, but isTouchDown stays set until release.
				 if (createRect().Contains(fingerPos) && isTouchDown)
				 {
					if(hasTexture)
						render.sprite = texture2;
					iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px + 0.05f,"y",py + 0.05f, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				 }
				 else
				 {
					iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px ,"y",py , "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				 }
			} else if (Input.GetMouseButtonUp(0)){
				// The flag is copied before it is cleared so the click test below still knows
				// whether this release ends a press that started on the button; a press begun
				// elsewhere raises no event.
				bool wasTouchDown = isTouchDown;
				if(hasTexture)
					render.sprite = texture1;
				if(isTouchDown)
				{
					isTouchDown = false;
					iTween.ScaleTo(transform.gameObject, iTween.Hash("x",px,"y",py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
				// Position with the in the rect
				if (wasTouchDown && createRect().Contains(fingerPos))
				{
					if (TouchDown_Click_Event != null)
						TouchDown_Click_Event();
				}
			}
		}
	}
	Rect createRect ()
	{
		// The rectangle is in GUI coordinates with the origin at the top left, centred on the
		// projected position and sized from the sprite's pixel rect through Utils.getX and
		// Utils.getY; its y is flipped to match fingerPos.
		return new Rect (
				Camera.main.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2,
				Screen.height - Camera.main.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2,
				Utils.getX (render.sprite.rect.width),
				Utils.getY (render.sprite.rect.height)
			);
	}
}
