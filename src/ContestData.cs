/*
 * Records the outcome of a contest run. It reads the stage and target that Contest.Play stored,
 * then either advances the stage or marks the contest played. Finally it writes both values back
 * into the decrypted contest.kod data and saves it.
 */
using UnityEngine;
using Boo.Lang;

public static class ContestData
{
    public static void Result(int id, int score)
    {
        Debug.Log("Result");
        string isPlayed = "false";
        int progress = PlayerPrefs.GetInt("Contest_" + id + "_PROGRESS");
        int target = PlayerPrefs.GetInt("Contest_" + id + "_TARGET");
        Debug.Log(target);
        // A run at stage 3 marks the contest played and stores prize 1000 and place 1, whatever
        // the score.
        if (progress == 3)
        {
            int prize = 1000;
            int place = 1;
            PlayerPrefs.SetInt("PrizeContest", prize);
            PlayerPrefs.SetInt("PlaceContest", place);
            isPlayed = "true";
        }
        else
        {
            // For example, stage 1 with target 500 and score 620 saves stage 2 with isPlayed
            // false, while score 400 keeps stage 1 and marks the contest played.
            if (score >= target)
            {
                progress++;
            }
            else
            {
                isPlayed = "true";
            }
            PlayerPrefs.SetInt("LevelForLoad", 1);
            Application.LoadLevel("splash");
        }
        WWW www = new WWW("file:///" + Application.persistentDataPath + "/" + "contest.kod");
        while (!www.isDone)
        {
        }
        XMLParse xml = new XMLParse();
        xml.setXml(Crypt.Decrypt(www.text));
        xml.setValue("/data/contest[@id=\"" + id + "\"]/isPlayed", isPlayed);
        xml.setValue("/data/contest[@id=\"" + id + "\"]/progress", string.Empty + progress);
        Debug.Log("SaveBefore");
        xml.Save(Application.persistentDataPath + "/" + "contest.kod");
        Debug.Log("Save");
        PlayerPrefs.DeleteKey("ContestID");
    }
}
