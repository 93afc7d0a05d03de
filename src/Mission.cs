/*
 * Holds one mission's required tap count, its time limit in seconds and its button count.
 */
using UnityEngine;

public class Mission {
	public int score;
	public int time;
	public int buttonCnt;

	public Mission(int s, int t, int b){
		score = s;
		time = t;
		buttonCnt = b;
	}
}
