using UnityEngine;

public class BBAutodestroy : MonoBehaviour {

	public float destroyInSec=3.0f;
	
	// Use this for initialization
	void Start () {
		
		Destroy(gameObject,destroyInSec);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
