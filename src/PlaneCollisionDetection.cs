/*
 * Handles trigger entries while the game is not over, checking the collider and its tag.
 */
using UnityEngine;

public class PlaneCollisionDetection : MonoBehaviour {

	private bool isCollided;
	public GameObject prefab_detonator;

	public void OnTriggerEnter(Collider collider)
	{
		if (!GameConstants.isGameOver)
		{
			if(collider != null)
			{
				if(collider.tag != "Hurdle")
				{	
				}
			}	

		}
	}	
}
