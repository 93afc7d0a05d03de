/*
 * Static values carried across scene loads, such as the selected mode and mission.
 */
using UnityEngine;

public class Param : MonoBehaviour {
	public static Const.MODE modeNo;
	public static int gameCount;	//広告指標 2で割る

	public static int missionNo;
	public static int chaseNo;
	public static int flashNo;
}
