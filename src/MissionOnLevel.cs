/*
 * Keeps a set of trick missions for a Unity scene. Each slot in curMission pairs with a completed
 * flag and a UI label, and gets a random kind plus trick codes scaled to the player's rating.
 * Awake makes sure an encrypted XML save file exists under the persistent data path. loadMission
 * then reads that file back, and SumCompleted and VisibleCompleted turn the slots into label text
 * and color. Generate redraws the completed slots once four are done, reports slot 0's score
 * targets to Server and saves. The curMission, completedMission and text arrays are indexed
 * together, and each mission's trick array needs at least ten entries ended by a zero.
 */
using System;
using System.Xml;
using System.Security;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;


[Serializable]
public class MissionOnLevel : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// One label per mission slot. SumCompleted rewrites its text, and VisibleCompleted turns it
    /// green once the matching completedMission flag is set.
    /// </summary>
    public UnityEngine.UI.Text[] text;
    /// <summary>
    /// Parallel to curMission by index. It is saved as "1" or "0" in the completed element, and
    /// GenerateMission clears it whenever a slot is redrawn.
    /// </summary>
    public bool[] completedMission;
    /// <summary>
    /// Number of set completedMission flags, recomputed by SumCompleted; Generate redraws only when
    /// it equals four.
    /// </summary>
    private int sumCompleted;
    private int maxBestScore;
    private int maxScore;
    /// <summary>
    /// In typeMission the last digit picks the label kind (0 a named trick, 1 a point trick, 2 a
    /// level score, 3 a combo). A value above 10 adds an extra trick named by additionalTrick, so
    /// 11 is a point-trick mission with an extra trick.
    /// </summary>
    public trickOnMission[] curMission;
    private int i;
    public MissionOnLevel()
    {
        this.maxBestScore = 100;
        this.maxScore = 1000;
    }

    /// <summary>
    /// Order matters here. The first-run branch must write the file before loadMission reads it.
    /// The combo change runs on loaded data before the DeleteComboMission key is set, so later runs
    /// skip it.
    /// </summary>
    public virtual void Awake()
    {
        var i = 0;
        // When the save file is missing or the DeleteComboMission key is absent, a fresh set of
        // missions is drawn and written to disk, so that loadMission below has a file to parse.
        if (!System.IO.File.Exists(UnityEngine.Application.persistentDataPath + "/game.kod") || !UnityEngine.PlayerPrefs.HasKey("DeleteComboMission"))
        {
            i = 0;
            while (i < completedMission.Length)
            {
                this.GenerateTypeMission(i);
                this.GenerateMission(i, (int)Player.raiting);
                i++;
            }

            // Runs after the draws, so the targets stored in PlayerPrefs replace the +25 and +200
            // raises GenerateMission just made; an absent key reads as 0.
            i = 0;
            while (i < completedMission.Length)
            {
                curMission[i].bestScore = UnityEngine.PlayerPrefs.GetInt("bestScoreMission");
                curMission[i].scoreOnLevel = UnityEngine.PlayerPrefs.GetInt("levelScoreMission");
                i++;
            }

            this.saveMission();
        }

        // Both paths load from the file, so the in-memory missions match what is on disk before
        // the labels are built.
        this.loadMission();
        this.SumCompleted();
        i = 0;
        while (i < completedMission.Length)
        {
            // Changes combo missions (last digit 3) into plain trick missions while the
            // DeleteComboMission key is absent; GenerateMission then redraws the slot's tricks for
            // kind 0.
            if (curMission[i].typeMission % 10 == 3 && !UnityEngine.PlayerPrefs.HasKey("DeleteComboMission"))
            {
                curMission[i].typeMission = 0;
                this.GenerateMission(i, (int)Player.raiting);
            }
            i++;
        }
        UnityEngine.PlayerPrefs.SetInt("DeleteComboMission", 1);
    }

    /// <summary>
    /// Runs after Awake and reads the file again, rebuilding the labels and their completed colors
    /// from what is on disk.
    /// </summary>
    public virtual void Start()
    {
        this.loadMission();
        this.SumCompleted();
    }

    /// <summary>
    /// Redraws only when the completed count is exactly four; with fewer, the missions stay as they
    /// are but are still saved.
    /// </summary>
    public virtual void Generate()
    {
        this.SumCompleted();
        if (this.sumCompleted == 4)
        {
            for (var i = 0; i < completedMission.Length; i++)
            {
                if (completedMission[i])
                {
                    this.GenerateTypeMission(i);
                    this.GenerateMission(i, (int)Player.raiting);
                }
            }

            // Slot 0's values stand for all slots, because GenerateMission copies bestScore and
            // scoreOnLevel to every slot whenever it raises them.
            Server.updateValue("bestScoreMission", curMission[0].bestScore + string.Empty);
            Server.updateValue("scoreOnLevelMission", curMission[0].scoreOnLevel + string.Empty);
        }

        this.saveMission();
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so the first draw gives 0 or 1.
    /// The shift step and the raise below can still turn the slot into 0, 3 or 11.
    /// </summary>
    public virtual void GenerateTypeMission(int place)
    {
        curMission[place].typeMission = UnityEngine.Random.Range(0, 2);
        var bestScoreCount = 0;
        var levelScoreCount = 0;
        var comboCount = 0;
        var i = 0;
        // This count includes slot `place` itself, so the new value just drawn is compared against
        // the kinds already held by the other missions.
        while (i < curMission.Length)
        {
            // Uses the last digit, so a kind above 10 counts with its base kind; for example, 11
            // counts as a point-trick mission.
            if (curMission[i].typeMission % 10 == 1)
            {
                bestScoreCount++;
            }
            else
            {
                if (curMission[i].typeMission % 10 == 2)
                {
                    levelScoreCount++;
                }
                else
                {
                    if (curMission[i].typeMission % 10 == 3)
                    {
                        comboCount++;
                    }
                }
            }

            i++;
        }

        // When any kind is held by more than one mission, slot `place`'s kind is shifted by one
        // step. The count is taken across all missions, so slot `place` can be changed even when it
        // is not the duplicated one.
        if (bestScoreCount > 1 || levelScoreCount > 1 || comboCount > 1)
        {
            // Only the exact values 1, 2 and 3 are changed: 1 becomes 0, 2 becomes 3 and 3 becomes
            // 0. A 0 or a value above 10 stays as it is.
            var kind = curMission[place].typeMission;
            if (kind == 1)
            {
                curMission[place].typeMission = curMission[place].typeMission - 1;
            }
            else {
                if (kind == 2)
                {
                    curMission[place].typeMission = curMission[place].typeMission + 1;
                }
                else {
                    if (kind == 3)
                    {
                        curMission[place].typeMission = 0;
                    }
                }
            }
        }

        // Turns kind 1 into 11, which makes GenerateMission draw tricks for the slot and name one
        // of them as additionalTrick.
        if (curMission[place].typeMission == 1 && UnityEngine.Random.Range(0, 2) >= 0)
        {
            curMission[place].typeMission = curMission[place].typeMission + 10;
        }
    }

    /// <summary>
    /// Serializes every slot into one XML string, encrypts it with Crypt.Encrypt and writes it as
    /// the single line of the save file, replacing its earlier contents; loadMission reverses these
    /// steps.
    /// </summary>
    public virtual void saveMission()
    {
        var str = new string[1];
        str[0] = "<?xml version='1.0'?><settings>";
        var i = 0;
        while (i < curMission.Length)
        {
            // Joins the trick codes with '|' from index 0 up to the first zero at index 1 or
            // later. For example, {7, 13, 21, 0, ...} gives "7|13|21" and {3, 0, ...} gives "3".
            // The loop needs a zero before the array ends.
            var tricks = curMission[i].trick[0] + string.Empty;
            int j;
            for (j = 1; curMission[i].trick[j] != 0; j++)
            {
                tricks = tricks + '|' + curMission[i].trick[j];
            }

            // The num attribute is the slot index, and loadMission finds each mission by it with
            // an XPath query.
            str[0] = str[0] + "<mission num=\"" + i + "\">";
            if (completedMission[i])
            {
                str[0] = str[0] + "<completed>" + "1" + "</completed>";
            }
            else
            {
                str[0] = str[0] + "<completed>" + "0" + "</completed>";
            }

            str[0] = str[0] + "<typeMission>" + curMission[i].typeMission + "</typeMission>";
            str[0] = str[0] + "<tricks>" + tricks + "</tricks>";
            str[0] = str[0] + "<nameTrick>" + curMission[i].nameTrick + "</nameTrick>";
            str[0] = str[0] + "<bestScore>" + curMission[i].bestScore + "</bestScore>";
            str[0] = str[0] + "<scoreOnLevel>" + curMission[i].scoreOnLevel + "</scoreOnLevel>";
            str[0] = str[0] + "<cost>" + curMission[i].cost + "</cost>";
            str[0] = str[0] + "<targetCombo>" + curMission[i].targetCombo + "</targetCombo>";
            str[0] = str[0] + "<additionalTrick>" + curMission[i].additionalTrick + "</additionalTrick>";
            str[0] = str[0] + "</mission>";
            i++;
        }

        str[0] = str[0] + "</settings>";
        str[0] = Crypt.Encrypt(str[0]);
        System.IO.File.WriteAllLines(UnityEngine.Application.persistentDataPath + "/game.kod", str);
    }

    /// <summary>
    /// Copies each slot's fields back from the decrypted XML by index. A mission element must exist
    /// for every slot, because a missing node makes SelectSingleNode return null and the InnerText
    /// read throw.
    /// </summary>
    public virtual void loadMission()
    {
        var doc = new System.Xml.XmlDocument();
        // With no resolver set, the parser does not fetch external resources that the text refers
        // to.
        doc.XmlResolver = null;
        var load_from_file = new WWW("file:///" + UnityEngine.Application.persistentDataPath + "/game.kod");
        // Spins until the WWW request has finished, so the read completes before Awake or Start
        // returns, and the frame waits until then.
        while (!load_from_file.isDone)
        {
            ;
        }

        var str = Crypt.Decrypt(load_from_file.text);
        UnityEngine.Debug.Log("Mission xml   " + str);
        doc.LoadXml(str);
        for (var i = 0; i < curMission.Length; i++)
        {
            if (UnityScript.Lang.UnityBuiltins.parseInt(doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/completed").InnerText) == 1)
            {
                completedMission[i] = true;
            }
            else
            {
                completedMission[i] = false;
            }

            curMission[i].typeMission = UnityScript.Lang.UnityBuiltins.parseInt(doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/typeMission").InnerText);
            var tricks = doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/tricks").InnerText;
            curMission[i].nameTrick = doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/nameTrick").InnerText;
            curMission[i].bestScore = UnityScript.Lang.UnityBuiltins.parseInt(doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/bestScore").InnerText);
            curMission[i].scoreOnLevel = UnityScript.Lang.UnityBuiltins.parseInt(doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/scoreOnLevel").InnerText);
            curMission[i].cost = UnityScript.Lang.UnityBuiltins.parseInt(doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/cost").InnerText);
            curMission[i].targetCombo = UnityScript.Lang.UnityBuiltins.parseInt(doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/targetCombo").InnerText);
            curMission[i].additionalTrick = doc.SelectSingleNode("/settings/mission[@num=\"" + i + "\"]/additionalTrick").InnerText;
            // Splitting on '|' reverses the join done in saveMission, so "7|13|21" fills
            // trick[0..2] with 7, 13 and 21.
            string[] codes = tricks.Split(new string[]{ "|" }, System.StringSplitOptions.None);
            var j = 0;
            while (j < codes.Length)
            {
                curMission[i].trick[j] = UnityScript.Lang.UnityBuiltins.parseInt(codes[j]);
                j++;
            }

            // Called for each slot, so the labels refresh as slots load; only the last pass sees
            // every slot's loaded values.
            this.SumCompleted();
        }

        this.VisibleCompleted();
    }

    /// <summary>
    /// Draws a fresh mission into slot 0 at the given level and returns its tricks in the same '|'
    /// format that saveMission writes. The draw replaces mission 0, clears its completed flag and
    /// can raise the shared score targets, all without saving.
    /// </summary>
    public virtual string getGenTrick(int level)
    {
        this.GenerateMission(0, level);
        var tricks = curMission[0].trick[0] + string.Empty;
        int i;
        for (i = 1; curMission[0].trick[i] != 0; i++)
        {
            tricks = tricks + '|' + curMission[0].trick[i];
        }

        return tricks;
    }

    /// <summary>
    /// This fills slot `place` with tricks scaled to `level`, the player's rating as an integer.
    /// Bands are &lt;3, &lt;6, &lt;10, &lt;15, &lt;20, &lt;40 and &lt;=50; a level above 50 draws from
    /// the last band. It also bumps the shared score targets and clears the slot's completed flag.
    /// </summary>
    public virtual void GenerateMission(int place, int level)
    {
        // Player.UpdatePlayerRaiting allows rank 51: above 50 no trick was drawn and the retry
        // below recursed without end.
        level = System.Math.Min(level, 50);
        // After zeroing all ten entries, every entry a band does not write stays 0; both the retry
        // check and the zero-ended serialization rely on this.
        this.NullArray(place);
        var i = 0;
        var ran = 0;
        // Tricks are drawn for kinds 0 and 3 and for kinds above 10. Kinds 1 and 2 are score
        // missions and keep an all-zero trick array.
        if (curMission[place].typeMission == 0 || curMission[place].typeMission > 10 || curMission[place].typeMission == 3)
        {
            if (level < 3)
            {
                // trick[0] is 0 or 1 here, and the second trick is drawn only when it is 0. For
                // example, trick[0] = 1 gives {1, 0, ...}, while trick[0] = 0 with ran = 4 gives
                // {0, 10, ...}.
                curMission[place].trick[0] = UnityEngine.Random.Range(0, 2);
                if (curMission[place].trick[0] == 2)
                {
                    curMission[place].trick[0] = 3;
                }

                if (curMission[place].trick[0] == 0)
                {
                    // Draws 1..6 and remaps 3 to 16, 4 to 10 and 5 to 12, so the possible codes
                    // are 1, 2, 16, 10, 12 and 6.
                    ran = UnityEngine.Random.Range(1, 7);
                    if (ran == 3)
                    {
                        ran = 16;
                    }
                    else {
                        if (ran == 4)
                        {
                            ran = 10;
                        }
                        else {
                            if (ran == 5)
                            {
                                ran = 12;
                            }
                        }
                    }
                }

                curMission[place].trick[i + 1] = ran;
                // Range(2, 3) always returns 2, and the next band's Range(3, 4) always returns 3.
                curMission[place].targetCombo = UnityEngine.Random.Range(2, 3);
            }
            else {
                if (level < 6)
                {
                    curMission[place].trick[0] = UnityEngine.Random.Range(0, 2);
                    if (curMission[place].trick[0] == 2)
                    {
                        curMission[place].trick[0] = 3;
                    }

                    // Same draw and remap as the lowest band, but taken whatever the value of
                    // trick[0].
                    ran = UnityEngine.Random.Range(1, 7);
                    if (ran == 3)
                    {
                        ran = 16;
                    }
                    else {
                        if (ran == 4)
                        {
                            ran = 10;
                        }
                        else {
                            if (ran == 5)
                            {
                                ran = 12;
                            }
                        }
                    }

                    curMission[place].trick[i + 1] = ran;
                    curMission[place].targetCombo = UnityEngine.Random.Range(3, 4);
                }
                else {
                    if (level < 10)
                    {
                        curMission[place].trick[0] = UnityEngine.Random.Range(0, 3);
                        curMission[place].targetCombo = UnityEngine.Random.Range(4, 6);
                        // Allows up to two extra tricks. A zero on the first pass is redrawn from
                        // 1..13. A zero on the second pass sets i to 2, so 0 goes into trick[3]
                        // and the loop ends. For example, draws of 9 then 0 give trick[1] = 21 and
                        // no trick[2].
                        i = 0;
                        while (i < 2)
                        {
                            ran = UnityEngine.Random.Range(0, 14);
                            if (ran == 0 && i == 1)
                            {
                                i = 2;
                            }
                            else {
                                if (ran == 0)
                                {
                                    ran = UnityEngine.Random.Range(1, 14);
                                }
                            }

                            if (ran == 1)
                            {
                                ran = 15;
                            }
                            else {
                                if (ran == 8)
                                {
                                    ran = 16;
                                }
                                else {
                                    if (ran == 9)
                                    {
                                        ran = 21;
                                    }
                                    else {
                                        if (ran == 13)
                                        {
                                            ran = 12;
                                        }
                                    }
                                }
                            }

                            curMission[place].trick[i + 1] = ran;
                            i++;
                        }
                    }
                    else {
                        if (level < 15)
                        {
                            curMission[place].trick[0] = UnityEngine.Random.Range(0, 3);
                            curMission[place].targetCombo = UnityEngine.Random.Range(5, 7);
                            i = 0;
                            while (i < 2)
                            {
                                // Always gives two extra tricks, since the draw starts at 1 and so
                                // has no stop value.
                                ran = UnityEngine.Random.Range(1, 14);
                                if (ran == 1)
                                {
                                    ran = 15;
                                }
                                else {
                                    if (ran == 8)
                                    {
                                        ran = 16;
                                    }
                                    else {
                                        if (ran == 9)
                                        {
                                            ran = 21;
                                        }
                                        else {
                                            if (ran == 13)
                                            {
                                                ran = 12;
                                            }
                                        }
                                    }
                                }

                                curMission[place].trick[i + 1] = ran;
                                i++;
                            }
                        }
                        else {
                            if (level < 20)
                            {
                                curMission[place].trick[0] = UnityEngine.Random.Range(0, 5);
                                if (curMission[place].trick[0] == 5)
                                {
                                    curMission[place].trick[0] = 7;
                                }

                                // Range(9, 15) gives a combo target from 9 to 14.
                                curMission[place].targetCombo = UnityEngine.Random.Range(9, 15);
                                if (curMission[place].trick[0] == 5)
                                {
                                    curMission[place].trick[0] = 30;
                                }

                                i = 0;
                                // Allows up to three extra tricks. A zero drawn on the third pass
                                // (i = 2) sets i to 3, so trick[4] gets 0 and trick[3] stays 0,
                                // leaving two extra tricks.
                                while (i < 3)
                                {
                                    ran = UnityEngine.Random.Range(0, 15);
                                    if (ran == 0 && i > 1)
                                    {
                                        i = 3;
                                    }
                                    else {
                                        if (ran == 0)
                                        {
                                            ran = UnityEngine.Random.Range(1, 15);
                                        }
                                    }

                                    if (ran == 1)
                                    {
                                        ran = 13;
                                    }
                                    else {
                                        if (ran == 8)
                                        {
                                            ran = 16;
                                        }
                                        else {
                                            if (ran == 9)
                                            {
                                                ran = 21;
                                            }
                                        }
                                    }

                                    curMission[place].trick[i + 1] = ran;
                                    i++;
                                }
                            }
                            else {
                                if (level < 40)
                                {
                                    // trick[0] is drawn from 1..6, with 5 remapped to 7 and 6 to
                                    // 30, so here it is one of 1, 2, 3, 4, 7 or 30.
                                    curMission[place].trick[0] = UnityEngine.Random.Range(1, 7);
                                    if (curMission[place].trick[0] == 5)
                                    {
                                        curMission[place].trick[0] = 7;
                                    }

                                    if (curMission[place].trick[0] == 6)
                                    {
                                        curMission[place].trick[0] = 30;
                                    }

                                    curMission[place].targetCombo = UnityEngine.Random.Range(12, 15);
                                    if (curMission[place].trick[0] == 6)
                                    {
                                        curMission[place].trick[0] = 30;
                                    }

                                    i = 0;
                                    while (i < 3)
                                    {
                                        // A zero on the third pass stops at two extra tricks; any
                                        // other zero is redrawn from 1..15.
                                        ran = UnityEngine.Random.Range(0, 16);
                                        if (ran == 0 && i == 2)
                                        {
                                            i = 3;
                                        }
                                        else {
                                            if (ran == 0)
                                            {
                                                ran = UnityEngine.Random.Range(1, 16);
                                            }
                                        }

                                        if (ran == 1)
                                        {
                                            ran = 13;
                                        }
                                        else {
                                            if (ran == 8)
                                            {
                                                ran = 41;
                                            }
                                            else {
                                                if (ran == 15)
                                                {
                                                    ran = 21;
                                                }
                                            }
                                        }

                                        // Applied after the chained remap, so a drawn 9 ends as
                                        // 15, while a drawn 15 has already become 21 and is not
                                        // changed again.
                                        if (ran == 9)
                                        {
                                            ran = 15;
                                        }

                                        curMission[place].trick[i + 1] = ran;
                                        i++;
                                    }
                                }
                                else {
                                    if (level <= 50)
                                    {
                                        curMission[place].trick[0] = UnityEngine.Random.Range(1, 7);
                                        if (curMission[place].trick[0] == 5)
                                        {
                                            curMission[place].trick[0] = 7;
                                        }

                                        if (curMission[place].trick[0] == 6)
                                        {
                                            curMission[place].trick[0] = 30;
                                        }

                                        // The combo target here is 14 or 15.
                                        curMission[place].targetCombo = UnityEngine.Random.Range(14, 16);
                                        if (curMission[place].trick[0] == 6)
                                        {
                                            curMission[place].trick[0] = 30;
                                        }
                                        else {
                                            if (curMission[place].trick[0] == 8)
                                            {
                                                curMission[place].trick[0] = 20;
                                            }
                                            else {
                                                if (curMission[place].trick[0] == 9)
                                                {
                                                    curMission[place].trick[0] = 40;
                                                }
                                            }
                                        }

                                        i = 0;
                                        while (i < 3)
                                        {
                                            // Always gives three extra tricks, since the draw
                                            // starts at 1 and so has no stop value.
                                            ran = UnityEngine.Random.Range(1, 16);
                                            if (ran == 1)
                                            {
                                                ran = 13;
                                            }
                                            else {
                                                if (ran == 8)
                                                {
                                                    ran = 41;
                                                }
                                                else {
                                                    if (ran == 15)
                                                    {
                                                        ran = 21;
                                                    }
                                                }
                                            }

                                            if (ran == 9)
                                            {
                                                ran = 15;
                                            }

                                            curMission[place].trick[i + 1] = ran;
                                            i++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Redraws when both leading entries are still zero, meaning no trick was chosen. The
            // recursive call runs the whole method again, including the score raises and the
            // completed flag below.
            if (curMission[place].trick[0] == 0 && curMission[place].trick[1] == 0)
            {
                this.GenerateMission(place, level);
            }
        }

        // Point-trick kinds (1 and 11) raise this slot's bestScore by 25 and copy it to every
        // slot, so all missions share one target; for example, 100 becomes 125 everywhere.
        if (curMission[place].typeMission % 10 == 1)
        {
            curMission[place].bestScore = curMission[place].bestScore + 25;
            var j = 0;
            while (j < curMission.Length)
            {
                curMission[j].bestScore = curMission[place].bestScore;
                j++;
            }
        }
        else {
            // Level-score kinds raise scoreOnLevel by 200 in the same way, for example from 1000
            // to 1200 in every slot.
            if (curMission[place].typeMission % 10 == 2)
            {
                curMission[place].scoreOnLevel = curMission[place].scoreOnLevel + 200;
                var j = 0;
                while (j < curMission.Length)
                {
                    curMission[j].scoreOnLevel = curMission[place].scoreOnLevel;
                    j++;
                }
            }
        }

        // A combo mission keeps a single trick. When trick[1] is set, trick[0] and entries 2..7
        // are cleared, so {1, 16, 21, ...} becomes {0, 16, 0, ...}. Otherwise only trick[0]
        // remains. Entries 8 and 9 are already zero from NullArray.
        if (curMission[place].typeMission % 10 == 3)
        {
            i = 1;
            if (curMission[place].trick[1] != 0)
            {
                curMission[place].trick[0] = 0;
                i = 2;
                while (i < 8)
                {
                    curMission[place].trick[i] = 0;
                    i++;
                }
            }
            else {
                i = 1;
                while (i < 8)
                {
                    curMission[place].trick[i] = 0;
                    i++;
                }
            }

        }

        // additionalTrick takes one of two forms. When trick[0] is set, 2 of the 5 values of add
        // give trick[0] alone, such as "7". Otherwise it is "0|" plus trick[0], such as "0|7".
        // SumCompleted passes it to NameTrick.GetNameTrick for the label.
        if (curMission[place].typeMission > 10)
        {
            var add = UnityEngine.Random.Range(0, 5);
            if (curMission[place].trick[0] != 0 && add < 2)
            {
                curMission[place].additionalTrick = curMission[place].trick[0] + string.Empty;
            }
            else
            {
                curMission[place].additionalTrick = "0|" + curMission[place].trick[0];
            }

            // "0|0" means slot 0 was zero, so there is no extra trick to name and the mission is
            // drawn again. The redraw raises the shared bestScore itself, so this draw's raise is
            // taken back first.
            if (curMission[place].additionalTrick == "0|0")
            {
                curMission[place].bestScore = curMission[place].bestScore - 25;
                this.GenerateMission(place, level);
            }
        }

        // Every draw leaves the slot not completed, including the first-run draws in Awake.
        completedMission[place] = false;
        UnityEngine.Debug.Log(curMission[place].trick[0] + " " + curMission[place].trick[1] + " " + curMission[place].trick[2]);
    }

    /// <summary>
    /// Copies the slot's first ten codes into the static NameTrick.trick, calls NamedTrick and
    /// stores the lowercased NameTrick.namedTricks as the slot's nameTrick, which saveMission then
    /// writes out. The static buffer is shared, so each call replaces the previous slot's codes
    /// there.
    /// </summary>
    public virtual string Named(int place)
    {
        var i = 0;
        while (i < 10)
        {
            NameTrick.trick[i] = curMission[place].trick[i];
            i++;
        }

        NameTrick.NamedTrick();
        curMission[place].nameTrick = NameTrick.namedTricks.ToLower();
        return curMission[place].nameTrick;
    }

    /// <summary>
    /// Counts the completed slots and rebuilds every label from the slot's kind; kinds 0 and 3 call
    /// Named, which also refreshes nameTrick. For example, kind 1 with bestScore 125 reads "Do a
    /// 125 point trick", and kind 11 adds " with " and the lowercased extra trick name.
    /// </summary>
    public virtual void SumCompleted()
    {
        this.sumCompleted = 0;
        var i = 0;
        while (i < completedMission.Length)
        {
            if (completedMission[i])
            {
                sumCompleted++;
            }

            var kind = curMission[i].typeMission % 10;
            if (kind == 0)
            {
                text[i].text = "Do a " + this.Named(i);
            }
            else {
                if (kind == 1)
                {
                    text[i].text = "Do a " + curMission[i].bestScore + " point trick";
                }
                else {
                    if (kind == 2)
                    {
                        text[i].text = "Score " + curMission[i].scoreOnLevel + " points";
                    }
                    else {
                        if (kind == 3)
                        {
                            text[i].text = "Make a " + this.Named(i) + curMission[i].targetCombo + " times in one race";
                        }
                    }
                }
            }

            if (curMission[i].typeMission > 10)
            {
                text[i].text = text[i].text + " with " + NameTrick.GetNameTrick(curMission[i].additionalTrick).ToLower();
            }

            i++;
        }
    }

    /// <summary>
    /// Only turns completed labels green; labels of slots that are not completed keep whatever
    /// color they already have.
    /// </summary>
    public virtual void VisibleCompleted()
    {
        var i = 0;
        while (i < completedMission.Length)
        {
            if (!completedMission[i])
            {
                i++;
                continue;
            }

            text[i].color = UnityEngine.Color.green;
            i++;
        }
    }

    /// <summary>
    /// Clears entries 0..9 of one slot's trick array, so the array must hold at least ten entries.
    /// </summary>
    public virtual void NullArray(int place)
    {
        var i = 0;
        while (i < 10)
        {
            curMission[place].trick[i] = 0;
            i++;
        }
    }

    public virtual void Main()
    {
    }
}
