/*
 * Builds nodes from the child transforms in hierarchy order and, in edit and play mode alike,
 * draws magenta lines one unit above each consecutive pair.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathWay : MonoBehaviour
{
	public Transform[] nodes;
	public bool isCircular;

	// Use this for initialization
	void Start ()
	{
		Transform[] allChildren = this.GetComponentsInChildren<Transform> ();

		// GetComponentsInChildren includes this object's own transform first, so it is skipped.
		// Three children give nodes[0..2].
		nodes = new Transform[allChildren.Length - 1];

		for (int k=0; k<nodes.Length; k++) {
			nodes [k] = allChildren [k + 1];
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		for (int i = 0; i<nodes.Length - 1; i++) {
			Debug.DrawLine (nodes [i].position - Vector3.down, nodes [i + 1].position - Vector3.down, Color.magenta);
		}

	}
}
