/*
 * Marks a ring the aircraft flies through. Its tag is the mission objective code (1 to 4) that the
 * sensors report to AirCraftHandler.CheckMissionStat.
 */
using UnityEngine;

public class Hurdle : MonoBehaviour {

	public new int tag = 1;
}
