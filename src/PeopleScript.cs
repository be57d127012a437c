/*
 * Moves a person to be rescued. While walking forward, touching a rope, a climbHurdle2 or the
 * player switches them to climbing. While climbing, touching climbHurdle1 removes them and checks
 * whether any "people" remain; if none do, AirCraftHandler is told the rescue objective is
 * complete.
 */
using UnityEngine;

public class PeopleScript : MonoBehaviour {
	
	private AirCraftHandler gameHandler;
	// Use this for initialization
	void Start () {
		gameHandler = GameObject.Find ("HelicopterApache").GetComponent<AirCraftHandler> ();

	}
	
	void OnTriggerEnter(Collider collision)
	{
	}
	void OnCollisionEnter(Collision collision)
	{
		if(animation.IsPlaying("Walk"))
		{
			Debug.Log("down climbHurdle2 and rope collision " +collision.gameObject.name);
			
			
            if (collision.gameObject.tag == "climbHurdle2" || collision.gameObject.tag == "rope" || collision.gameObject.tag=="Player" )
            {  
                // The new tag takes this person out of the "people" count and switches Update to
                // climbing movement.
                gameObject.tag = "climb";
                
				animation.Play("RopeGrabing");
				Debug.Log("climbHurdle2 and rope collision");
			}
		}
		
		if(animation.IsPlaying("RopeGrabing"))
		{
			Debug.Log("is playing RopeGrabing");
			Debug.Log("up  climbHurdle2 and rope collision " +collision.gameObject.name);
			
			if (collision.gameObject.tag=="climbHurdle1")
			{
				Debug.Log("collision CLimbingHieght");

				gameObject.SetActive(false);

				CheckPeopleReached();
			}
		}
	}
	
	private void CheckPeopleReached()
	{
		// Counts only active objects still tagged "people". Climbers were retagged "climb", so
		// they are excluded.
		GameObject[] allPeople = GameObject.FindGameObjectsWithTag("people");
		
		if (allPeople.Length > 0) {
			Debug.Log ("Remaining People " + allPeople.Length);
		} else {
			gameHandler.RescuingPeopleObjectiveCompleted();
			Debug.Log ("Remaining People " + allPeople.Length);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(animation.IsPlaying ("Walk")  && gameObject.CompareTag ("people"))
		{			  
			// Moves a fixed amount per frame, not scaled by time: 0.4 forward while walking, 2 up
			// while climbing.
			gameObject.transform.Translate(0f,0f,0.4f);
		}
		if(animation.IsPlaying ("RopeGrabing")  && gameObject.CompareTag ("climb"))
		{	    	    						
			gameObject.transform.Translate(0f,2f,0f);
		}
	}
}
