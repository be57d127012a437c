using UnityEngine;

public class MissionDetail : MonoBehaviour {
	
	public GameObject[] NoOfBasesArr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public class MissionLevels
{
	public int[] levelValues;

	public int GetLevelValue(int index)
	{
		if (levelValues != null)
			return levelValues [index];
		else
			return -1;
	}
}
