/*
 * Fires the player's missile in the attack view. FireControlHandler sets isMissileFired when the
 * zoom button is touched; the next Update launches one missile prefab (with BulletHandlerPlayer)
 * from this object, facing where it faces, and clears the flag.
 */
using UnityEngine;

public class GunHandlerPlayer : MonoBehaviour {

	public bool isMissileFired;
	public GameObject missile;
	public Transform firePoint;

	void Update () {
		if (!isMissileFired)
			return;
		isMissileFired = false;
		if (GameConstants.isGameOver || missile == null)
			return;
		Transform from = firePoint != null ? firePoint : transform;
		Instantiate(missile, from.position, from.rotation);
		Debug.Log("Player missile fired");
	}
}
