/*
 * Collects hurdles when sensor mode is off. While the game is neither over nor crashed, an active
 * Hurdle-tagged box or mesh collider entering the trigger has its Hurdle tag reported to the
 * player's AirCraftHandler and is deactivated.
 */
using UnityEngine;

public class MultiSensor : MonoBehaviour {
	
	private AirCraftHandler aircraft; 
	//Flags
	private bool isEnabled;
	private bool failed;

	// Use this for initialization
	void Start () {
		aircraft = GameObject.FindGameObjectWithTag ("Player").GetComponent<AirCraftHandler> ();
		// Read once in Start, so later changes to the Sensor's flag go unseen here.
		isEnabled = !GameObject.Find ("Sensor").GetComponent<Sensor> ().isSensorModeEnabled;
	}

	void OnTriggerEnter(Collider collider)
	{
		if (!GameConstants.isGameOver && !GameConstants.isCrashed) {
			if (collider.tag == "Hurdle" && isEnabled && collider.gameObject.activeSelf) {
				
				if (collider.GetType () == typeof(BoxCollider) || collider.GetType () == typeof(MeshCollider)) {
					Debug.Log("Collider Name: " + collider.name);
					
					if(aircraft != null)
					{
						aircraft.CheckMissionStat(collider.transform.GetComponent<Hurdle>().tag);
					}
				
					collider.transform.gameObject.SetActive(false);
				}
				
			}
		}
	}	
}
