using UnityEngine;

// The daily bonus of one day of the streak (UIDailyBonus.bonus).
[System.Serializable]
public class prize{
// 0 cash only, 1 gold only, 2 both.
public int type;
public int cash;
public int gold;
}
