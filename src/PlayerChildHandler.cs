using UnityEngine;

public class PlayerChildHandler : MonoBehaviour {

	public Transform destination;
	
	NavMeshAgent agent;
	
	// Use this for initialization
	void Start () {
		agent = gameObject.GetComponent<NavMeshAgent> ();
	}
	
	// Update is called once per frame
	void Update () {
		agent.SetDestination (destination.position);
	}
}
