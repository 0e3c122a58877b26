/*
 * Fills one contest card in the menu from contest XML and launches that contest. createContest
 * reads the node whose id matches and writes the location name, the played flag, eleven
 * leaderboard rows, the podium prizes and the score target for the current stage, then lights the
 * stage indicators through setPLine. Play later turns those indicators back into a stage number
 * with checkProgress and passes id, target and stage on through PlayerPrefs, where
 * ContestData.Result reads them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Contest : MonoBehaviour
{
    /// <summary>
    /// Holds the three stage indicator objects; createContest assigns them, so setPLine and
    /// checkProgress rely on it having run first.
    /// </summary>
    public progress_line progress;
    public int id;

    public int target;
    public string level;
    public bool isPlayed;
    public GameObject[] loginsBot;

    public Contest()
    {
        // Eleven slots fix the leaderboard at ten bot rows plus the player's own row in last
        // place.
        loginsBot = new GameObject[11];
    }

    public virtual void Start()
    {
    }

    public virtual bool createContest(string data, int idContest)
    {
        XMLParse xml = new XMLParse();
        // Everything below runs only when the string parsed; otherwise the card is left as it was.
        if (xml.setXml(data))
        {
            GameObject login = transform.Find("members/logins/login").gameObject;
            GameObject parent = transform.Find("members/logins").gameObject;
            id = idContest;
            progress.qualif = transform.Find("progress/qualification/active").gameObject;
            progress.semifinal = transform.Find("progress/halfinal/active").gameObject;
            progress.fin = transform.Find("progress/final/active").gameObject;
            level = xml.getValue("/data/contest[@id=\"" + idContest + "\"]/nameLocation");
            ((Text)transform.Find("location/name").GetComponent(typeof(Text))).text = xml.getValue("/data/contest[@id=\"" + idContest + "\"]/nameLocation");
            if (xml.getValue("/data/contest[@id=\"" + idContest + "\"]/isPlayed") == "true")
            {
                isPlayed = true;
            }
            else
            {
                isPlayed = false;
            }
            for (int i = 0; i < loginsBot.Length; i++)
            {
                GameObject cLogin = null;
                // Row 0 reuses the template login object; each later row is a copy under the same
                // parent, placed 15 units lower per index (e.g. row 3 at y = -45), with its scale
                // reset to 1.
                if (i > 0)
                {
                    cLogin = Instantiate(login);
                    cLogin.transform.SetParent(parent.transform, true);
                    ((RectTransform)cLogin.GetComponent(typeof(RectTransform))).anchoredPosition = new Vector2(0, i * -15);
                    ((RectTransform)cLogin.GetComponent(typeof(RectTransform))).localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    if (i == 0)
                    {
                        cLogin = login;
                    }
                }
                ((Text)cLogin.transform.Find("number").GetComponent(typeof(Text))).text = string.Empty + (i + 1);
                // Rows with an even display number (2, 4, …) hide their background, which gives
                // alternating stripes.
                if ((i + 1) % 2 == 0)
                {
                    cLogin.transform.Find("bg").gameObject.active = false;
                }
                // The last row (index 10) shows the local player with no score yet; every other
                // row shows bot i's login and its score attribute.
                if (i == loginsBot.Length - 1)
                {
                    ((Text)cLogin.transform.Find("username").GetComponent(typeof(Text))).text = Player.login;
                    ((Text)cLogin.transform.Find("scores").GetComponent(typeof(Text))).text = "-";
                }
                else
                {
                    ((Text)cLogin.transform.Find("username").GetComponent(typeof(Text))).text = xml.getValue("/data/contest[@id=\"" + idContest + "\"]/BotList/login[@num=\"" + i + "\"]");
                    ((Text)cLogin.transform.Find("scores").GetComponent(typeof(Text))).text = xml.getAttributes("/data/contest[@id=\"" + idContest + "\"]/BotList/login[@num=\"" + i + "\"]", "score");
                }
            }
            ((Text)transform.Find("podium/1/cash/value").GetComponent(typeof(Text))).text = xml.getAttributes("/data/contest[@id=\"" + idContest + "\"]/BotList/login[@num=\"" + 0 + "\"]", "prize");
            ((Text)transform.Find("podium/2/cash/value").GetComponent(typeof(Text))).text = xml.getAttributes("/data/contest[@id=\"" + idContest + "\"]/BotList/login[@num=\"" + 1 + "\"]", "prize");
            ((Text)transform.Find("podium/3/cash/value").GetComponent(typeof(Text))).text = xml.getAttributes("/data/contest[@id=\"" + idContest + "\"]/BotList/login[@num=\"" + 2 + "\"]", "prize");
            int stage;
            // The progress node picks the target: 1 reads qTarget, 2 reads sTarget, 3 reads
            // fTarget; any other value leaves target unchanged.
            switch (stage = UnityBuiltins.parseInt(xml.getValue("/data/contest[@id=\"" + idContest + "\"]/progress")))
            {
                case 1:
                {
                    target = UnityBuiltins.parseInt(xml.getValue("/data/contest[@id=\"" + idContest + "\"]/qTarget"));
                    break;
                }

                case 2:
                {
                    target = UnityBuiltins.parseInt(xml.getValue("/data/contest[@id=\"" + idContest + "\"]/sTarget"));
                    break;
                }

                case 3:
                {
                    target = UnityBuiltins.parseInt(xml.getValue("/data/contest[@id=\"" + idContest + "\"]/fTarget"));
                    break;
                }
            }
            setPLine(stage);
            ((Text)transform.Find("point/name").GetComponent(typeof(Text))).text = string.Empty + target + " SCORES";
            transform.Find("active").gameObject.active = isPlayed;
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Lights the indicators for stages already passed: stage 2 lights qualif, and stage 3 lights
    /// qualif and semifinal. It only switches indicators on and leaves fin alone.
    /// </summary>
    private void setPLine(int stage)
    {
        if (stage == 2)
        {
            progress.qualif.active = true;
        }
        else
        {
            if (stage == 3)
            {
                progress.qualif.active = true;
                progress.semifinal.active = true;
            }
        }
    }

    /// <summary>
    /// Inverse of setPLine: the stage is recovered from which indicators are lit, e.g. only qualif
    /// active returns 2.
    /// </summary>
    public virtual int checkProgress()
    {
        if (!progress.qualif.active)
        {
            return 1;
        }
        else
        {
            if (!progress.semifinal.active)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
    }

    public virtual void Play()
    {
        UITrainig uiTraining = (UITrainig)GameObject.Find("Training").GetComponent("UITrainig");
        // Nothing is stored or loaded unless the energy check on the training UI passes.
        if (uiTraining.lowEnergy.Check())
        {
            UISlides slides = (UISlides)GameObject.Find("Slides").GetComponent("UISlides");
            PlayerPrefs.SetInt("NumContestInMenu", slides.curObject);
            PlayerPrefs.SetInt("ContestID", id);
            // The keys carry the contest id so that ContestData.Result can read the target and
            // stage of this same contest after the run.
            PlayerPrefs.SetInt("Contest_" + id + "_TARGET", target);
            PlayerPrefs.SetInt("Contest_" + id + "_PROGRESS", checkProgress());
            PlayerPrefs.SetInt("LevelForLoad", Locations.getNumByName(level));
            Application.LoadLevelAsync("splash");
            PlayerPrefs.SetInt("ResetDeath", 0);
            PlayerPrefs.SetInt("GOBPlay", 0);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
