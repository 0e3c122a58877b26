/*
 * Scores a rider's airborne tricks frame by frame and settles each trick line on landing. While
 * both wheels are off the ground, Update has Jump_score turn the controller's spin and trick state
 * into codes in trick, Named pass them on for display, and CurrentScore add points to curScore;
 * Jump_score also calls CheckCombo to turn the codes into a combo multiplier. On landing the line
 * is submitted or compared for the GOB mode, sent to analytics and handed to LineEnd, after which
 * trick and the tracking fields are cleared for the next line. When trigger reaches 3 the level
 * ends once: missions are settled and, outside GOB, results go to contests, stats and the saved
 * per-level best. GOBSecondChance and its Agree and DontAgree handlers decide what follows a
 * failed GOB attempt or a death.
 */
using UnityEngine;
using System;
using System.Collections;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.UI;

[System.Serializable]
public partial class Score : MonoBehaviour {
    public ControllerStates cont;
    public Text text;
    public Text scre;
    public Text comboText;
    /// <summary>
    /// Set by CheckCombo to 1 when no tricks are recorded, otherwise 0.8 plus 0.2 per counted
    /// trick.
    /// </summary>
    public float curCombo = 1;
    public GameObject Results;
    public Text[] result;
    public GameObject newRecord;
    /// <summary>
    /// Slot 0 holds the jump code written by Jump_score, and slots 1 to sum hold air trick codes in
    /// order. The first zero after slot 0 ends the list for CheckCombo and CreateTrickGOB. Update
    /// clears the first 20 slots on landing, so the array needs at least 20 entries.
    /// </summary>
    public int[] trick;
    /// <summary>
    /// Value of the Jump_score branch taken last, so a held trick is appended once. It stores 50
    /// and 60 for the back-land tricks, not the codes 5 and 6 that are written for them.
    /// </summary>
    private int last = 0;
    /// <summary>
    /// Rotation stage (0, 2, 3, 4, 5) for twist and decade tricks; each stage reached appends one
    /// more entry.
    /// </summary>
    private int lastWhip;
    /// <summary>
    /// Same rotation stages for the bar-spin tricks, driven by angleBar.
    /// </summary>
    private int lastBar;
    /// <summary>
    /// Index of the last filled air-trick slot; Update adds one for the jump before analytics.
    /// </summary>
    private int sum = 0;
    private string namedTricks;
    /// <summary>
    /// Debounce state for num_trick: which value is waiting and since when.
    /// </summary>
    private float pendingSince;
    private int pendingTrick;

    public float curScore = 0;
    public float bestScore;
    /// <summary>
    /// Per-trick point factors, each multiplied by 90; spins pay that once per jump, held tricks
    /// pay it per second.
    /// </summary>
    public float[] countScore;
    /// <summary>
    /// Keeps the end-of-level step to a single run, because trigger stays at 3 on later frames.
    /// </summary>
    bool finish;
    /// <summary>
    /// Values whose maximum CheckBestScore keeps in bestScore.
    /// </summary>
    public float[] line;
    public string[] lineName;
    int r;	// для for

    public MissionOnLevel mission;
    public UILocalContest contest;
    public UICompletedMission ui;

    /// <summary>
    /// One flag per mission slot, read by CheckMission for each entry of mission.curMission, so it
    /// needs at least that many entries.
    /// </summary>
    public bool[] completedOnGame = new bool[4];
    public int[] countTricksMissions = new int[4];

    public GameObject GOBChance;

	public virtual void Update () {
        // Nothing is scored before the controller has a front wheel reference, and no line is
        // handled while GOBRepeat is set.
        if (cont.WheelF != null)
            if (!cont.GOBRepeat) {
                // Order matters here: Jump_score records the codes and the combo before Named
                // reads them and CurrentScore adds points.
                if (!cont.FGround && !cont.RGround && cont.trigger<2 && cont.START) {
                    Jump_score();
                    Named();
                    CurrentScore();
                }
                else if ((cont.FGround && cont.RGround && sum != 0) || (cont.FGround && cont.RGround && trick[0] != 0) || (cont.trigger == 2 && PlayerPrefs.GetInt("GOBPlay") == 1)) {
                    if (PlayerPrefs.GetInt("CreateTrickGOB") == 1)          // если игрок создает трюк для ГОБа
                        if (sum == 0 && trick[0] == 0)
                            StartCoroutine(GOBSecondChance());
                        else
                            CreateTrickGOB();
                    else
                        if (PlayerPrefs.GetInt("GOBPlay") == 1)            // если игрок играет трюк ГОБа
                            if (sum == 0 && trick[0] == 0)
                                StartCoroutine(GOBSecondChance());
                            else
                                GOBTrick();
                    // The jump counts as one more trick in the line, so a jump with two air tricks
                    // sends 3 to analytics.
                    if (trick[0] != 0)
                        sum++;
                    if (sum != 0) {
                        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
                        eventParameters.Add("Tricks in line", sum);
                        Analytics.CustomEvent("Tricks", eventParameters);
                    }

                    // LineEnd runs while trick, sum and curScore still hold this line's values;
                    // the reset below clears them.
                    LineEnd();
                    for (r = 0; r < 20; r++ )
                        trick[r] = 0;
                    // Clearing jumpScored lets the next jump's one-off points be added again in
                    // CurrentScore.
                    jumpScored = false;
                    sum = 0;
                    // Clearing last, lastWhip and lastBar lets the next line's first trick append
                    // even if it repeats this line's last one.
                    last = 0;
                    lastWhip = 0;
                    lastBar = 0;
                    

                    scre.text = Mathf.RoundToInt(curScore).ToString();
                }
                else if (cont.trigger==3 && !finish) {
                    // Missions are settled before results are reported, even in GOB mode where
                    // OutResults is skipped.
                    CheckMission();
                    if (!cont.GOB)
                        OutResults();
                    finish = true;
                }
            }
        // This check sits outside the GOBRepeat guard and runs every frame while the death flag is
        // set; the chanceOffered flag stops the coroutine from starting twice.
        if(cont.dead.death && PlayerPrefs.GetInt("GOBPlay") == 1)           // если игрок играет трюк ГОБа
            StartCoroutine(GOBSecondChance());
    }

    /// <summary>
    /// Missions completed this game are merged into the saved flags. A slot that was already
    /// completed is not counted again, so Player.changeCompletedMission gets 1 per newly completed
    /// mission. VisibleCompleted and Generate run after the merge.
    /// </summary>
    public virtual void CheckMission() {
        for (int i = 0; i < mission.curMission.Length; i++) {
            if (!mission.completedMission[i] && completedOnGame[i]) {
                mission.completedMission[i] = true;
                Player.changeCompletedMission(1);
            }
        }
        mission.VisibleCompleted();
        mission.Generate();
    }

	public virtual void OutResults() {
        // A local contest either shows the end-contest panel, when its progress value is 3, or
        // submits the score truncated to int. The end-level panel is hidden either way and is
        // shown only when no contest key is present.
        if (PlayerPrefs.HasKey("ContestID")) {
            if (PlayerPrefs.GetInt("Contest_" + PlayerPrefs.GetInt("ContestID") + "_PROGRESS") == 3)
                cont.endContestRect.SetActive(true);
            else
                ContestData.Result(PlayerPrefs.GetInt("ContestID"), (int)curScore);
            cont.endLevelRect.SetActive(false);
        }
        else if (!PlayerPrefs.HasKey("ContestID") && !PlayerPrefs.HasKey("IContestID"))
            cont.endLevelRect.SetActive(true);

        // After the international result is sent, the key is deleted so later levels are not
        // reported to that contest, and the player returns to the menu.
        if (PlayerPrefs.HasKey("IContestID")) {
            Server.InternationalContest.sendResult(PlayerPrefs.GetInt("IContestID"), (int)curScore);
            cont.endLevelRect.SetActive(false);
            PlayerPrefs.DeleteKey("IContestID");
            cont.BackInMenu();
        }

        // ResetDeath is set to 0 after every finished level, contest or not.
        PlayerPrefs.SetInt("ResetDeath", 0);

        Dictionary<string, object> eventparameters = new Dictionary<string, object>();
        eventparameters.Add ("Level Score", curScore);
        eventparameters.Add("Best Score", bestScore);
        Analytics.CustomEvent ("Score", eventparameters);
        Stats.AddLevelScore((int)curScore);
        Stats.AddBestScore((int)bestScore);

        // GetInt gives 0 for a missing key, so the first positive score on a level becomes its
        // record. For example, a best of 1200 and a score of 1350.7 store 1350 and show newRecord.
        if (PlayerPrefs.GetInt("BestResults_" + PlayerPrefs.GetInt("CurrentLevel")) < curScore) {
            PlayerPrefs.SetInt("BestResults_" + PlayerPrefs.GetInt("CurrentLevel"), (int)curScore);
            newRecord.SetActive(true);
        }
	}

    /// <summary>
    /// bestScore only grows; line values {400, 950, 700} with bestScore 800 give 950.
    /// </summary>
    public virtual void CheckBestScore() {
        for (int i = 0; i < line.Length; i++)
            bestScore = Mathf.Max(bestScore, line[i]);
    }

    /// <summary>
    /// Counts a nonzero jump code as one trick, then walks slots from 1 to the first zero and skips
    /// only entries equal to the one just before. For example, trick = [1, 2, 2, 4, 0] counts 1,
    /// then 2, skips the repeated 2, then counts 4: count 3 and curCombo 1.4. A code that comes
    /// back later, as in 2, 4, 2, is counted again.
    /// </summary>
    public virtual void CheckCombo() {
        int i = 1;
        int count = 0;
        int previous = -1;

        if (trick[0] != 0)
            count++;
        while (trick[i] != 0) {
            if (trick[i] != 0 && trick[i] != previous) {
                count++;
                previous = trick[i];
            }
            i++;
        }
        if (count != 0) {
            curCombo = 0.8f + 0.2f * count;
            comboText.text = "x" + curCombo;
        }
        else {
            curCombo = 1;
            comboText.text = string.Empty;
        }
    }

    public virtual void CurrentScore() {
    #region jamp
        // Jump points are added once per airtime, guarded by jumpScored. For example,
        // countScore[0] = 2 gives 180 points.
        if (cont.num_spin == 10 && !jumpScored) {
            curScore += countScore[0] * 90;
            jumpScored = true;
        }
        else if (cont.num_spin == 11 && !jumpScored) {
            curScore += countScore[1] * 90;
            jumpScored = true;
        }
        else if ((cont.num_spin == 12 && cont.standLeg == 1 && !jumpScored) || (cont.num_spin == 13 && cont.standLeg == 2 && !jumpScored)) {
            // Stance picks the factor: spin 12 with standLeg 1 and spin 13 with standLeg 2 use
            // countScore[2], and the mirrored pairs use countScore[3].
            curScore += countScore[2] * 90;
            jumpScored = true;
        }
        else if ((cont.num_spin == 13 && cont.standLeg == 1 && !jumpScored) || (cont.num_spin == 12 && cont.standLeg == 2 && !jumpScored)) {
            curScore += countScore[3] * 90;
            jumpScored = true;
        }
        else if (cont.num_spin == 14 && !jumpScored) {
            curScore += countScore[4] * 90;
            jumpScored = true;
        }
        else if (cont.num_spin == 15 && !jumpScored) {
            // Spin 15 uses countScore[22], not the next free index.
            curScore += countScore[22] * 90;
            jumpScored = true;
        }

        //back
        if (cont.num_spin == 100 && !jumpScored) {
            // Back spins pay 1.7 times the matching forward factor; countScore[1] = 2 at spin 110
            // gives 2 × 1.7 × 90 = 306. This chain is separate from the forward one, but
            // jumpScored still allows one payout per airtime.
            curScore += countScore[0] * 1.7f * 90;
            jumpScored = true;
        }
        else if (cont.num_spin == 110 && !jumpScored) {
            curScore += countScore[1] * 1.7f * 90;
            jumpScored = true;
        }
        else if ((cont.num_spin == 120 && cont.standLeg == 1 && !jumpScored) || (cont.num_spin == 130 && cont.standLeg == 2 && !jumpScored)) {
            curScore += countScore[2] * 1.7f * 90;
            jumpScored = true;
        }
        else if ((cont.num_spin == 130 && cont.standLeg == 1 && !jumpScored) || (cont.num_spin == 120 && cont.standLeg == 2 && !jumpScored)) {
            curScore += countScore[3] * 1.7f * 90;
            jumpScored = true;
        }
        #endregion

        // Held tricks pay every frame scaled by Time.deltaTime, so each pays factor × 90 per
        // second. Only the first matching branch pays in a frame; countScore[5] = 1 held for 2
        // seconds adds about 180.
        if (cont.tr.trick == 1 || cont.tr.trick == 101)
            curScore += countScore[5] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 5)
            curScore += countScore[6] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 51)
            curScore += countScore[6] * 1.2f * 90 * Time.deltaTime;
        else if (cont.tr.trick == 3)
            curScore += countScore[7] * 90 * Time.deltaTime;
        else if (cont.num_trick == 31 || cont.num_trick == 32)
            curScore += countScore[8] * 90 * Time.deltaTime;
        else if ((cont.tr.trick == 6 && cont.standLeg == 1) || (cont.tr.trick == 61 && cont.standLeg == 2)){
            // With more than one twist the factor drops by 1.2 and scales with num_tw / 1.7. For
            // example, countScore[9] = 3 and num_tw = 2 give 1.8 × 1.176 × 90, about 190.6 points
            // per second.
            if(cont.tr.num_tw > 1)
                curScore += (countScore[9]-1.2f) * (cont.tr.num_tw/1.7f) * 90 * Time.deltaTime;
            else
                curScore += countScore[9] * 90 * Time.deltaTime;
        }
        else if ((cont.tr.trick == 61 && cont.standLeg == 1) || (cont.tr.trick == 6 && cont.standLeg == 2)){
            // In the mirrored stance a single twist pays 0.2 less than in the first stance;
            // multiple twists pay the same.
            if( cont.tr.num_tw > 1)
                curScore += (countScore[9]-1.2f) * (cont.tr.num_tw/1.7f) * 90 * Time.deltaTime;
            else
                curScore += (countScore[9]-0.2f) * 90 * Time.deltaTime;
        }
        else if (cont.tr.trick == 50)
            curScore += countScore[10] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 60)
            curScore += countScore[11] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 7)
            curScore += countScore[12] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 8)
            curScore += countScore[13] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 9)
            curScore += countScore[14] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 10)
            curScore += countScore[15] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 11)
            curScore += countScore[16] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 12)
            curScore += countScore[17] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 13)
            if (cont.tr.angleDecade < 360)
                curScore += countScore[18] * 90 * Time.deltaTime;
            else
                curScore += countScore[18] * 1.2f * 90 * Time.deltaTime;
        else if (cont.tr.trick == 14)
            curScore += countScore[19] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 15)
            curScore += countScore[20] * 90 * Time.deltaTime;
        else if (cont.tr.trick == 16)
            curScore += countScore[21] * 90 * Time.deltaTime;

        scre.text = Mathf.RoundToInt(curScore).ToString();
    }

    public virtual void Jump_score() {
        #region jamp
        // The jump code is rewritten on every airborne frame, so trick[0] ends up with the code
        // for the latest spin state.
        if (cont.num_spin == 10)
            trick[0] = 1;
        else if (cont.num_spin == 11)
            trick[0] = 2;
        else if ((cont.num_spin == 12 && cont.standLeg == 1) || (cont.num_spin == 13 && cont.standLeg == 2))
            trick[0] = 3;
        else if ((cont.num_spin == 13 && cont.standLeg == 1) || (cont.num_spin == 12 && cont.standLeg == 2))
            trick[0] = 4;
        else if (cont.num_spin == 14)
            trick[0] = 5;
        else if (cont.num_spin == 15)
            trick[0] = 6;

        //back
        if (cont.num_spin == 100)
            trick[0] = 7;
        else if (cont.num_spin == 110)
            trick[0] = 20;
        else if ((cont.num_spin == 120 && cont.standLeg == 1) || (cont.num_spin == 130 && cont.standLeg == 2))
            trick[0] = 30;
        else if ((cont.num_spin == 130 && cont.standLeg == 1) || (cont.num_spin == 120 && cont.standLeg == 2))
            trick[0] = 40;
        #endregion

        #region whip
        // One branch of this else-if chain runs per frame, through the end of the region; it
        // appends at most a few codes and then remembers the branch in last.
        if (cont.tr.trick == 5 && cont.standLeg == 1 || cont.tr.trick == 51 && cont.standLeg == 2) {
            if (last != 2) {
                sum++;
                trick[sum] = 2;//5..10
            }
            // lastWhip is reset so twist counting starts from stage 0 after a bar spin.
            lastWhip = 0;
            // Each rotation window for angleBar, (390, 720), (750, 1050), (1120, 1400) and above
            // 1500, adds one extra code, but only in that order, because lastBar must match the
            // previous stage. For example, angleBar 450 with lastBar 0 appends a second 2; at 800
            // a third.
            if (!(cont.tr.angleBar <= 390 || cont.tr.angleBar >= 720) && lastBar == 0) {
                sum++;
                trick[sum] = 2;//5..10
                lastBar = 2;
            }
            else if (!(cont.tr.angleBar <= 750 || cont.tr.angleBar >= 1050) && lastBar == 2) {
                sum++;
                trick[sum] = 2;
                lastBar = 3;
            }
            else if (!(cont.tr.angleBar <= 1120 || cont.tr.angleBar >= 1400) && lastBar == 3) {
                sum++;
                trick[sum] = 2;
                lastBar = 4;
            }
            else if (!(cont.tr.angleBar <= 1500) && lastBar == 4) {
                sum++;
                trick[sum] = 2;
                lastBar = 5;
            }
            // last = 2 is shared with the tr.trick 2 branch, so moving directly between the two
            // appends nothing.
            last = 2;
        }
        else if (cont.tr.trick == 51 && cont.standLeg == 1 || cont.tr.trick == 5 && cont.standLeg == 2) {
            // The mirrored stance writes code 21 and counts its rotations the same way.
            if (last != 21) {
                sum++;
                trick[sum] = 21;//back
            }
            lastWhip = 0;
            if (!(cont.tr.angleBar <= 390 || cont.tr.angleBar >= 720) && lastBar == 0) {
                sum++;
                trick[sum] = 21;//back
                lastBar = 2;
            }
            else if (!(cont.tr.angleBar <= 750 || cont.tr.angleBar >= 1050) && lastBar == 2) {
                sum++;
                trick[sum] = 21;//back
                lastBar = 3;
            }
            else if (!(cont.tr.angleBar <= 1120 || cont.tr.angleBar >= 1400) && lastBar == 3) {
                sum++;
                trick[sum] = 21;//back
                lastBar = 4;
            }
            else if (!(cont.tr.angleBar <= 1500) && lastBar == 4) {
                sum++;
                trick[sum] = 21;//back
                lastBar = 5;
            }
            last = 21;
        }
        else if ((cont.tr.trick == 6 && cont.standLeg == 1) || (cont.tr.trick == 61 && cont.standLeg == 2)) {
            // Entering a twist sets cont.tr.angleTw to 0, so its windows count from this twist's
            // start.
            if (last != 4) {
                sum++;
                trick[sum] = 4;//3..6
                cont.tr.angleTw = 0;
            }
            lastBar = 0;
            // Twist windows use angleTw and lastWhip; the first window ends at 710.
            if (!(cont.tr.angleTw <= 390 || cont.tr.angleTw >= 710) && lastWhip == 0) {
                sum++;
                trick[sum] = 4;//3..6
                lastWhip = 2;
            }
            else if (!(cont.tr.angleTw <= 750 || cont.tr.angleTw >= 1050) && lastWhip == 2) {
                sum++;
                trick[sum] = 4;
                lastWhip = 3;
            }
            else if (!(cont.tr.angleTw <= 1120 || cont.tr.angleTw >= 1400) && lastWhip == 3) {
                sum++;
                trick[sum] = 4;
                lastWhip = 4;
            }
            else if (!(cont.tr.angleTw <= 1500) && lastWhip == 4) {
                sum++;
                trick[sum] = 4;
                lastWhip = 5;
            }
            last = 4;
        }
        else if ((cont.tr.trick == 61 && cont.standLeg == 1) || (cont.tr.trick == 6 && cont.standLeg == 2)) {
            // The mirrored twist writes code 41 with the same staged counting.
            if (last != 41) {
                sum++;
                trick[sum] = 41;//front
                cont.tr.angleTw = 0;
            }
            lastBar = 0;
            if (!(cont.tr.angleTw <= 390 || cont.tr.angleTw >= 710) && lastWhip == 0) {
                sum++;
                trick[sum] = 41;//front
                lastWhip = 2;

            }
            else if (!(cont.tr.angleTw <= 750 || cont.tr.angleTw >= 1050) && lastWhip == 2) {
                sum++;
                trick[sum] = 41;//front
                lastWhip = 3;

            }
            else if (!(cont.tr.angleTw <= 1120 || cont.tr.angleTw >= 1400) && lastWhip == 3) {
                sum++;
                trick[sum] = 41;//front
                lastWhip = 4;

            }
            else if (!(cont.tr.angleTw <= 1500) && lastWhip == 4) {
                sum++;
                trick[sum] = 41;//front
                lastWhip = 5;

            }
            last = 41;
        }
        #endregion

        #region other
        else if (cont.tr.trick == 13) {
            // Decade tricks stage on angleDecade with open bounds, sharing lastWhip with twists.
            if (last != 13) {
                sum++;
                trick[sum] = 13;
            }
            lastBar = 0;
            if (cont.tr.angleDecade > 390 && cont.tr.angleDecade < 710 && lastWhip == 0) {
                sum++;
                trick[sum] = 13;
                lastWhip = 2;
            }
            else if (cont.tr.angleDecade > 750 && cont.tr.angleDecade < 1050 && lastWhip == 2) {
                sum++;
                trick[sum] = 13;
                lastWhip = 3;
            }
            else if (cont.tr.angleDecade > 1120 && cont.tr.angleDecade < 1400 && lastWhip == 3) {
                sum++;
                trick[sum] = 13;
                lastWhip = 4;
            }
            else if (cont.tr.angleDecade > 1500 && lastWhip == 4) {
                sum++;
                trick[sum] = 13;
                lastWhip = 5;
            }
            last = 13;
        }	// decade
        else
		
        if (cont.tr.trick == 1) {
            // Simple tricks append once when entered and nothing more while held.
            if (last != 1) {
                sum++;
                trick[sum] = 1;//1..4
            }
            last = 1;
        }
        else if (cont.tr.trick == 2) {
            if (last != 2)
            {
                sum++;
                trick[sum] = 2;//5..10
            }
            last = 2;
        }
        else if (cont.tr.trick == 3) {
            if (last != 3) {
                sum++;
                trick[sum] = 3;//11..16
            }
            last = 3;
        }


        //BackLandsec

        else if (cont.tr.trick == 50) {
            // Back-land tricks write codes 5 and 6 while last remembers 50 and 60.
            if (last != 50) {
                sum++;
                trick[sum] = 5;
            }
            last = 50;
        }
        else if (cont.tr.trick == 60) {
            if (last != 60) {
                sum++;
                trick[sum] = 6;
            }
            last = 60;
        }
        else if (cont.tr.trick == 7) {
            if (last != 7) {
                sum++;
                trick[sum] = 7;
            }
            last = 7;
        }
        else if (cont.tr.trick == 8) {
            if (last != 8) {
                sum++;
                trick[sum] = 8;
            }
            last = 8;
        }
        else if (cont.tr.trick == 9) {
            if (last != 9) {
                sum++;
                trick[sum] = 9;
            }
            last = 9;
        }
        else if (cont.tr.trick == 10) {
            if (last != 10) {
                sum++;
                trick[sum] = 10;
            }
            last = 10;
        }
        else if (cont.tr.trick == 11) {
            if (last != 11) {
                sum++;
                trick[sum] = 11;
            }
            last = 11;
        }
        else if (cont.tr.trick == 12) {
            if (last != 12) {
                sum++;
                trick[sum] = 12;
            }
            last = 12;
        }
        else if (cont.tr.trick == 14) {
            if (last != 14) {
                sum++;
                trick[sum] = 14;
            }
            last = 14;
        }
        else if (cont.tr.trick == 15) {
            if (last != 15) {
                sum++;
                trick[sum] = 15;
            }
            last = 15;
        }
        else if (cont.tr.trick == 16) {
            if (last != 16) {
                sum++;
                trick[sum] = 16;
            }
            last = 16;
        }

        else if (cont.num_trick != 0 && cont.num_trick != pendingTrick) {
            // A new num_trick value only starts a timer here. For example, pending at 5.00 s, a
            // frame at 5.08 s adds nothing and a frame at 5.12 s appends it.
            pendingTrick = cont.num_trick;
            pendingSince = Time.time;
        }
        else if (last != cont.num_trick && cont.num_trick != 0 && pendingTrick == cont.num_trick && !((Time.time - pendingSince <= .1f))) {
            // Setting last stops the same held num_trick from being appended again.
            last = cont.num_trick;
            sum++;
            trick[sum] = cont.num_trick;
        
        }
        else if (cont.num_trick == 0 && cont.tr.trick == 0) {
            // With no trick held, all trackers reset, so repeating the previous trick counts
            // again.
            last = 0;
            lastBar = 0;
            lastWhip = 0;
            pendingTrick = 0;
        }
        #endregion
        // The combo is recomputed every airborne frame after this frame's codes are added.
        CheckCombo();
    }

    public virtual void Named()
    {
        // Only the first ten codes are copied into NameTrick.
        for (int i = 0; i < 10; i++)
            NameTrick.trick[i] = trick[i];
        text.text = NameTrick.namedTricks;
        NameTrick.NamedTrick();
    }

    public virtual void CreateTrickGOB()
    {
        // The list is joined with "|", starting from the jump code even when it is 0; trick = [0,
        // 1, 0] gives "0|1" and [3, 2, 4, 0] gives "3|2|4".
        string str = trick[0].ToString();
        for (int i = 1; trick[i] != 0; i++)
            str += "|" + trick[i];
        if (PlayerPrefs.GetInt("EnableBot") == 0)
            Server.GOBApi.setTrick(str);
        else
            PlayerPrefs.SetString("BotTrick", str);

        // Clearing CreateTrickGOB ends creation mode before the return to the menu.
        PlayerPrefs.SetInt("CreateTrickGOB", 0);
        cont.BackInMenu();
    }

    public virtual void GOBTrick()
    {
        // Only as many slots as the stored string has are compared, so codes recorded beyond its
        // length do not affect the match.
        string[] str = PlayerPrefs.GetString("TrickForGOB").Split(new[] { "|" }, StringSplitOptions.None);
        UnityScript.Lang.Array cur = new UnityScript.Lang.Array(10);
        int matched = 1;
        // Each stored code is compared with the same slot of trick. Any mismatch clears matched.
        // Stored codes are parsed with int.Parse, so a non-numeric part throws.
        for (int i = 0; i < str.Length; i++) {
            cur[i] = int.Parse(str[i]);
            if (!cur[i].Equals(trick[i]))
                matched = 0;
        }
        if (matched == 1)
        {
            // Result 0 is sent on a match; DontAgree sends 1.
            if (PlayerPrefs.GetInt("EnableBot") == 0)
                Server.GOBApi.sendResult(0);
            else
                PlayerPrefs.SetInt("BotSendResult", 0);
            cont.BackInMenu();
        }
        else
            StartCoroutine(GOBSecondChance());
        // The attempted trick string is copied to TryTrickForGOB whether or not it matched.
        PlayerPrefs.SetString("TryTrickForGOB", PlayerPrefs.GetString("TrickForGOB"));
    }

    private bool chanceOffered;

    /// <summary>
    /// Shows the chance panel only when the second chance is unused and the server is reachable,
    /// stops and pauses the ride, and after 4 seconds always calls GOBSecondChance_DontAgree.
    /// </summary>
    public virtual IEnumerator GOBSecondChance()
    {
        // One offer a ride: the death flag (and trigger 2) stay set, and the callers run every
        // frame.
        if (chanceOffered)
            yield break;
        chanceOffered = true;
        Server.checkConnect();
        if (PlayerPrefs.GetInt("GOBSecondChance") == 0 && Server.isConnect)
            GOBChance.SetActive(true);
        cont.START = false;
        cont.pause = true;
        yield return new WaitForSeconds(4);
        GOBSecondChance_DontAgree();
    }

    private bool jumpScored;

    public virtual void GOBSecondChance_DontAgree()
    {
        // Outside creation mode a failure result 1 is reported; in creation mode the trick "0" is
        // stored instead, to the server or to the bot keys depending on EnableBot.
        if (PlayerPrefs.GetInt("CreateTrickGOB") != 1)
            if (PlayerPrefs.GetInt("EnableBot") == 0)
                Server.GOBApi.sendResult(1);
            else
                PlayerPrefs.SetInt("BotSendResult", 1);
        else
            if (PlayerPrefs.GetInt("EnableBot") == 0)
                Server.GOBApi.setTrick("0");
            else
                PlayerPrefs.SetString("BotTrick", "0");

        if (cont.dead.death)
        {
            // The Damage component is looked up on the object named "GUI" only when the ride ended
            // in death.
            Damage damage = (Damage)GameObject.Find("GUI").GetComponent("Damage");
            damage.UpdateDamage();
        }
        cont.BackInMenu();
    }

    public virtual void GOBSecondChance_Agree()
    {
        // Marking GOBSecondChance as 1 keeps GOBSecondChance from showing the panel again.
        PlayerPrefs.SetInt("GOBSecondChance", 1);
        Server.checkConnect();
        if (Server.isConnect)
        {
            // When connected, an ad is shown and the level is restarted through the parent's
            // Restart component; without a connection this falls back to the refusal path.
            UnityAds ads = (UnityAds)GameObject.Find("Ads").GetComponent("UnityAds");
            ads.ShowAd();
            Restart restart = (Restart)this.transform.parent.GetComponent("Restart");
            restart.RestartLevel();
        
        }
        else
            GOBSecondChance_DontAgree();
    }
}
