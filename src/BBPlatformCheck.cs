using UnityEngine;
	
	public class BBPlatformCheck : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
		
		}
	}
