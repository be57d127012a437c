/*
 * Moves a NavMeshAgent toward randomPoint[0], then, each time it comes within stopping distance
 * plus 0.01, picks another point from randomPoint at random, possibly the same one.
 */
using System;
using UnityEngine;

public class playerHandler : MonoBehaviour {
    
    UnityEngine.NavMeshAgent agent;

    public UnityEngine.Transform[] randomPoint;
    private UnityEngine.Vector3 currentPosition;
	// Use this for initialization
	void Start () {
        agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        currentPosition = randomPoint[0].transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    agent.SetDestination(currentPosition);

	    if (agent.remainingDistance <= agent.stoppingDistance + 0.01f)
	    {
	        int number = UnityEngine.Random.Range(0, randomPoint.Length);
	        currentPosition = randomPoint[number].transform.position;
	    }
	}
}
