/*
 * Snaps this object's position to targetTransform every frame and, when faceForward is set, copies
 * its forward direction as well; SetTarget swaps the target at run time.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
	
	public Transform targetTransform;
	public bool faceForward = false;
	private Transform thisTransform;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	public void SetTarget(Transform obj){
		Debug.Log ("Assigning Object");
		targetTransform = obj;
	}
	
	// Update is called once per frame
	void Update () {
		if(thisTransform!=null){
		thisTransform.position = targetTransform.position;
		
		if(faceForward){
			thisTransform.forward =  targetTransform.forward;
		}
		}
	}
}
