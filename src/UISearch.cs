/*
 * Searches for players by the typed login and lists the hits in a fixed set of row objects. open
 * prepares the current GOB room and clears the list. search sends the text to the server and
 * passes its XML reply to createList. loginClick adds the chosen player both to that room and to
 * GC. results and countResults hold the hits shown, indexed the same way as the rows in logins.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;
using UnityEngine.UI;

/// <summary>
/// One search hit; online holds "1" for an online player.
/// </summary>
[Serializable]
public class searchResult
{
    public String login;
    public String deviceID;
    public String online;
}

[Serializable]
public class UISearch : MonoBehaviour 
{  
    public InputField       inputField;

    public searchResult[]   results;
    public int              countResults;

    public GameObject[]     logins;
    public GameObject       noresult;

    public Color            offlineColor;
    public Color            onlineColor;

    public UICreateRoomGOB  GC;
    public int              location;
    public UIGOB            uiGOB;

    public GOB              g;


    virtual public void Awake()
    {  

    }

    public virtual void open()
    {
        // Takes the GOB on the child of uiGOB.mask at index uiGOB.curObject. loginClick adds
        // enemies to this GOB, so open must run before loginClick.
        g = (GOB)uiGOB.mask.transform.GetChild(uiGOB.curObject).GetComponent(typeof(GOB));
        g.StartRoom();
        inputField.text = "";
        clearList();
        gameObject.active = true;
    }

    public virtual void search()
    {
        string data = Server.searchPlayer(inputField.text);
        createList(data);
    }

    void clearList()
    {
        // results must be at least as long as logins, because the same index clears both.
        for (int i = 0; i < logins.Length; i++)
        {
            logins[i].active = false;
            results[i].login = "";
            results[i].online = "";
            results[i].deviceID = "";
            countResults = 0;
        }

        noresult.active = false;
    }

    void createList(string data)
    {
        XMLParse    parse   = new XMLParse();
        clearList();

        

        // A server reply of "NULL" means no match, and only the no-result marker is shown.
        if (data == "NULL")
        {
            noresult.active = true;
        }
        else
        {
            parse.setXml(data);

            int count   = UnityBuiltins.parseInt(parse.getValue("/data/count"));

            // Stops after count entries or once every row is filled. Logins for which
            // GC.checkLogin returns true are skipped and take no row.
            for (int i = 0; i < count && countResults < logins.Length; i++)
            {
                string login    = parse.getValue("/data/login[@num=\"" + i + "\"]");

                if (!GC.checkLogin(login))
                {
                    string device   = parse.getAttributes("/data/login[@num=\"" + i + "\"]", "deviceID");
                    string online   = parse.getAttributes("/data/login[@num=\"" + i + "\"]", "online");

                    // The loop stops once every row is filled, so more hits than rows show the
                    // first ones.
                    results[countResults].login     = login;
                    results[countResults].deviceID  = device;
                    results[countResults].online    = online;

                    countResults++;
                }
            }

            for (int j = 0; j < countResults; j++)
            {
                ((Text)logins[j].transform.Find("username").GetComponent(typeof(Text))).text = results[j].login;
                logins[j].active = true;


                // Any value other than "1", including an empty one, shows as offline.
                if (results[j].online == "1")
                {
                    ((Text)logins[j].transform.Find("online/value").GetComponent(typeof(Text))).text = "online";
                    ((Text)logins[j].transform.Find("online/value").GetComponent(typeof(Text))).color = onlineColor;
                }
                else
                {
                    ((Text)logins[j].transform.Find("online/value").GetComponent(typeof(Text))).text = "offline";
                    ((Text)logins[j].transform.Find("online/value").GetComponent(typeof(Text))).color = offlineColor;
                }
            }
        }
    }

    public virtual void loginClick(int num)
    {
        // num is a row index, and location is passed as text.
        g.AddEnemy(results[num].deviceID, location + "");
        GC.add(results[num].login,results[num].deviceID);

        gameObject.active = false;
    }

    public virtual void Update()
    {

    }

}
