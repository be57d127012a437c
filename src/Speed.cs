/*
 * Gives each object a speed value, 0.00015 by default, editable in the Inspector.
 */
using UnityEngine;

public class Speed : MonoBehaviour {

	public float speed = 0.00015f;
	
	// Use this for initialization
	void Start () {
	
	}

}
