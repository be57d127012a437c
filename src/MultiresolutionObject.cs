/*
 * Converts a GUITexture's pixel inset from 960x640 design pixels to the current screen once, at
 * start. For example, an x of 100 becomes 200 on a 1920-wide screen. It needs a GUITexture on the
 * same object.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour
{
	private GUITexture texture;

	public MultiresolutionObject(){}

	// Use this for initialization
	void Start ()
	{
		texture = this.transform.GetComponent<GUITexture>();
		texture.pixelInset = new Rect(Utils.getX(texture.pixelInset.x),
			                              Utils.getY(texture.pixelInset.y),
			                              Utils.getX(texture.pixelInset.width),
			                              Utils.getY(texture.pixelInset.height));
	}

}
