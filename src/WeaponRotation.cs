/*
 * Spins the object one degree per frame around the world Y axis, so the speed follows the frame
 * rate.
 */
using UnityEngine;

public class WeaponRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 1, 0, Space.World);
	}
}
