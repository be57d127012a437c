/*
 * Copies the world positions of pathObject's children into paths at start, in child order. Each
 * frame it then moves this object along them with Spline.MoveOnPath, carrying its progress in t
 * from frame to frame.
 */
using UnityEngine;

public class CustomPath : MonoBehaviour {
	public Vector3[] paths;
	float t = 0;
	public GameObject pathObject;
	
	void Start () {
		paths = new Vector3[pathObject.transform.childCount];
		for(int i = 0; i < pathObject.transform.childCount; i++)
		{
			Debug.Log(pathObject.transform.GetChild(i).position);
			paths[i] = pathObject.transform.GetChild(i).position;
		}
	}
	
	void Update () {
		transform.position = Spline.MoveOnPath(paths, transform.position, ref t, 40, 100, EasingType.Linear, false, false);
	}
}
