using UnityEngine;
using System;

// The part of Score that ends a line on landing: the combo multiplies the line's points, the line
// is recorded (line, lineName) for the best score, and the missions it meets are marked done in
// this ride (completedOnGame), which CheckMission counts at the level end.
public partial class Score {
    private float lineStart;    // curScore when the line began
    private int lines;

    public virtual void Start() {
        // A ride resumed by the second chance (Restart.SeconChanseTrain) goes on from the saved
        // score, best line and missions done.
        if (PlayerPrefs.GetInt("ResetDeath") == 1) {
            curScore = PlayerPrefs.GetInt("PrevioseScore");
            bestScore = PlayerPrefs.GetInt("PrevioseBestScore");
            string done = PlayerPrefs.GetString("PrevCompletedMission");
            for (int i = 0; i < done.Length; i++)
                completedOnGame[i] = done[i] == '1';
            scre.text = Mathf.RoundToInt(curScore).ToString();
        }
        lineStart = curScore;
    }

    public virtual void LineEnd() {
        // An empty line (the GOB end at trigger 2) or one ended by a crash is not landed.
        if (sum == 0 || cont.dead.death) {
            lineStart = curScore;
            return;
        }
        // Points came in while the tricks were held; the combo of the line multiplies them.
        float points = (curScore - lineStart) * curCombo;
        curScore = lineStart + points;
        lineStart = curScore;

        Named();
        Array.Resize(ref line, lines + 1);
        Array.Resize(ref lineName, lines + 1);
        line[lines] = points;
        lineName[lines] = NameTrick.namedTricks;
        lines++;
        CheckBestScore();

        // Mission kinds (MissionOnLevel.GenerateTypeMission): 0 the named trick in one line, 1 a
        // line of bestScore points, 2 scoreOnLevel points in the ride, 3 the trick targetCombo
        // times in the ride; above 10 the line must also hold the additional trick.
        for (int i = 0; i < mission.curMission.Length; i++) {
            trickOnMission m = mission.curMission[i];
            if (mission.completedMission[i] || completedOnGame[i])
                continue;
            if (m.typeMission > 10 && Count(Array.ConvertAll(m.additionalTrick.Split('|'), int.Parse)) == 0)
                continue;
            bool met;
            if (m.typeMission % 10 == 0)
                met = Count(m.trick) > 0;
            else if (m.typeMission % 10 == 1)
                met = points >= m.bestScore;
            else if (m.typeMission % 10 == 2)
                met = curScore >= m.scoreOnLevel;
            else {
                countTricksMissions[i] += Count(m.trick);
                met = countTricksMissions[i] >= m.targetCombo;
            }
            if (met) {
                completedOnGame[i] = true;
                ui.Visual();
            }
        }
    }

    // How many times the line holds the trick need: its jump need[0] (if any) and its air tricks
    // need[1].. up to the first zero, one after another.
    private int Count(int[] need) {
        if (need[0] != 0 && need[0] != trick[0])
            return 0;
        int len = 1;
        while (len < need.Length && need[len] != 0)
            len++;
        if (len == 1)
            return need[0] != 0 ? 1 : 0;
        int count = 0;
        for (int s = 1; s + len - 1 < trick.Length && trick[s] != 0; s++) {
            int k = 1;
            while (k < len && trick[s + k - 1] == need[k])
                k++;
            if (k == len)
                count++;
        }
        return count;
    }
}
