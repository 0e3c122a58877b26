/*
 * Plain serializable data for one mission: type, tricks, score targets, combo, repeats and cost.
 */
using UnityEngine;

[System.Serializable]
public class trickOnMission
 {
	public int typeMission;
	public int[] trick;
	public string nameTrick;
	public int bestScore;
	public int scoreOnLevel;
	public int targetCombo;
	public string additionalTrick;
	public int countRepeat;
	public int cost;
}
