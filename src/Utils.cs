/*
 * Converts layout values from a 960x640 design resolution to the current screen. It scales
 * world-space sizes and positions by aspect ratio, and checks the back key and network
 * reachability.
 */
using UnityEngine;

public class Utils {

	public Utils(){}
	public static float getX(float valX)
	{
		// The value is scaled by the fraction of the 960 design width, so 480 on a 1280-wide
		// screen gives 640.
		float perX = ((valX/960)*100);
		return (perX/100)*Screen.width;
	}
	
	public static float getY(float valY)
	{
		float perY = ((valY/640)*100);
		return (perY/100)*Screen.height;
	}

	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown (KeyCode.Escape);
	}

	/// <summary>
	/// Uses the same formula as getX and getY.
	/// </summary>
	public static float percX(float valX){
		float perX = ((valX/960)*100);
		return (perX/100)*Screen.width;
	}
	public static float percY(float valY){
		float perY = ((valY/640)*100);
		return (perY/100)*Screen.height;
	}


	public static Vector3  getVector3(Vector3 vect){
		// The x value is scaled by (640/960) times the screen aspect ratio. On 1920x1080 that
		// factor is about 1.185. On a 3:2 screen it is 1, so the vector is unchanged.
		vect.x = ( vect.x * 640)/960 * ((float)Screen.width/Screen.height);
		return vect;
	}

	/// <summary>
	/// Only the x scale and the x position are adjusted. The y and z scale and position keep their
	/// values.
	/// </summary>
	public static void makeMultiresObject(Transform obj){
		float x = obj.localScale.x;
		float y = obj.localScale.y;
		float sx = (x * 640)/960 * ((float)Screen.width/Screen.height);
		float sy = (y * 960)/640 * ((float)Screen.width/Screen.height);
		obj.localScale = new Vector3(sx,
		                             obj.localScale.y,
		                             obj.localScale.z);

		float px = (obj.localPosition.x * 640)/960 * ((float)Screen.width/Screen.height);
		obj.localPosition = new Vector3(px,
		                                obj.localPosition.y,
		                                obj.localPosition.z);
	}

	public static float getMultiObjectX(Transform obj){
		float x = obj.localScale.x;
		return (x * 640)/960 * ((float)Screen.width/Screen.height);
	}

	public static float getMultiObjectY(Transform obj){
		float y = obj.localScale.y;
		// This multiplies by 960/640 and by the aspect ratio, so a 3:2 screen gives 2.25 times the
		// y scale.
		return (y * 960)/640 * ((float)Screen.width/Screen.height);
	}

	public static float getMultiObjPosX(float x){
		float px = (x * 640)/960 * ((float)Screen.width/Screen.height);
		return px;
	}

	public static bool isInternetConnected()
	{
		// True for LAN/Wi-Fi or carrier data reachability. This reports network reachability only,
		// not that a given server answers.
		return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
		        || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
	}

	
}
