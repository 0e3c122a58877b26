/// <summary>
/// Keeps the player's 20 skill levels in one static array shared by every method, and saves them
/// both to an encrypted local file and to a server. Levels are written as one pipe-separated list
/// inside a settings/skills XML element, which is passed through Crypt.Encrypt before saving.
/// LoadConfig reverses this by decrypting the file, reading that element and parsing each piece
/// back into its slot. createConfig resets all levels to a starting pattern. UpdateSkills raises
/// one level and then calls updateConfig, which writes the file and sends the same list to Server.
/// </summary>
[System.Serializable]
public class Skills : UnityEngine.MonoBehaviour
{
    public Skills()
    {
    }
    [System.NonSerialized]
    public static UnityScript.Lang.Array skills = new UnityScript.Lang.Array(20);

    public static void UpdateSkills(int num)
    {
        int level = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(skills[num]);
        // Levels stop at 6: a skill at 5 becomes 6 and triggers Player.changeScoreUpdate(1), while
        // a skill already at 6 stays 6 and adds nothing, yet is still written back and saved.
        if (level < 6)
        {
            level++;
            Player.changeScoreUpdate(1);
        }
        skills[num] = level;
        updateConfig();
    }

    public static void LoadConfig()
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        UnityEngine.WWW request = new UnityEngine.WWW((string)Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("file:///", UnityEngine.Application.persistentDataPath), "/skills.kod"));
        // Polls without yielding, so the method goes on only once the whole file text is
        // available.
        while (!request.isDone)
        {
        }
        string xml = Crypt.Decrypt(request.text);
        doc.LoadXml(xml);
        // Piece i of the split goes into slot i, so this order must match the order updateConfig
        // writes.
        string[] values = doc.SelectSingleNode("/settings/skills").InnerText.Split(new string[] { "|" }, System.StringSplitOptions.None);
        for (int i = 0; i < values.Length; i++)
            skills[i] = UnityScript.Lang.UnityBuiltins.parseInt(values[i]);
    }

    public static void createConfig()
    {
        string[] lines = new string[1];
        for (int i = 0; i < skills.length; ++i)
            skills[i] = 0;
        string fileValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(skills[0], string.Empty);
        // fileValue already holds slot 0, which these assignments leave at 0, and the loop below
        // reads the new values, giving 0|0|0|0|0|1|1|0|0|0|1|0|0|1|1|0|1|0|0|0.
        skills[5] = 1;
        skills[6] = 1;
        skills[10] = 1;
        skills[13] = 1;
        skills[14] = 1;
        skills[16] = 1;
        for (int j = 1; j < skills.length; ++j)
            fileValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(fileValue, Boo.Lang.Runtime.RuntimeServices.op_Addition("|", skills[j]));
        lines[0] = Crypt.Encrypt((string)Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("<?xml version='1.0'?><settings><skills>", fileValue), "</skills></settings>"));
        System.IO.File.WriteAllLines((string)Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Application.persistentDataPath, "/skills.kod"), lines);
        string serverValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(skills[0], string.Empty);
        for (int k = 1; k < skills.length; ++k)
            serverValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(serverValue, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("|", skills[k]), string.Empty));
        Server.updateValue("skills", serverValue);
        UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Skiils update value ", serverValue));
    }

    private static bool checkConfig()
    {
        // True when the skills file exists at the same path that createConfig and updateConfig
        // write to.
        return System.IO.File.Exists((string)Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Application.persistentDataPath, "/skills.kod"));
    }

    public static void updateConfig()
    {
        string[] lines = new string[1];
        string fileValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(skills[0], string.Empty);
        for (int i = 1; i < skills.length; ++i)
            fileValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(fileValue, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("|", skills[i]), string.Empty));
        lines[0] = Crypt.Encrypt((string)Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("<?xml version='1.0'?><settings><skills>", fileValue), "</skills></settings>"));
        // The file is written before Server.updateValue runs, so the saved file already matches
        // the array by the time the server is told.
        System.IO.File.WriteAllLines((string)Boo.Lang.Runtime.RuntimeServices.op_Addition(UnityEngine.Application.persistentDataPath, "/skills.kod"), lines);
        string serverValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(skills[0], string.Empty);
        for (int j = 1; j < skills.length; ++j)
            serverValue = (string)Boo.Lang.Runtime.RuntimeServices.op_Addition(serverValue, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("|", skills[j]), string.Empty));
        Server.updateValue("skills", serverValue);
        UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Skiils update value ", serverValue));
    }
}
