/*
 * Counts hits. DoDamage returns true only on the fifth call, and false before and after it.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {
	int damage = 0;
	public Vehicle(){}

	// Use this for initialization
	void Start () {
	
	}
	public bool DoDamage(){
		damage ++;
		if(damage == 5)
			return true;
		else
			return false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
