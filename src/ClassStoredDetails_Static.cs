/*
 * Static store for the chosen class banner and its table data. BannerSelected records the crest,
 * colour and nickname and drops any cached data. The next read of InputTablesData then loads JSON
 * from a file named after the crest, falling back to footprint.txt. SaveClassFile writes the
 * cached data back under the crest's name.
 */
using System.IO;
using System.Text;
using UnityEngine;

public class ClassStoredDetails_Static
{
    public static string SchoolClassDataPath = Application.persistentDataPath + "/School_Class_Data";

    public static Color BannerColor;
    public static string NickName;
    public static Texture CrestTexture = null;

    private static ClassForInputTableData inputTablesData = null;

    /// <summary>
    /// Lazy accessor: loads from disk only when the cache is null, so BannerSelected must run first
    /// for the right crest to be used.
    /// </summary>
    public static ClassForInputTableData InputTablesData
    {
        get
        {
            if (inputTablesData == null)
            {
                inputTablesData = LoadTheClassDetailsFromTXT();
            }
            
            return inputTablesData;
        }
        set
        {
            inputTablesData = value;
        }
    }

    public static void BannerSelected(Texture _bannerTexture, Color _bannerColor, string _nickname)
    {
        CrestTexture = _bannerTexture;
        BannerColor = _bannerColor;
        NickName = _nickname;
        // Clearing the cache forces a reload for the newly selected crest on the next property
        // read.
        inputTablesData = null;
    }

    static ClassForInputTableData LoadTheClassDetailsFromTXT()
    {
        string ClassGivenDataJSON;

        //Fresh Class Case & load
        try
        {
            using StreamReader reader = new StreamReader(SchoolClassDataPath + "/" + CrestTexture.name + ".txt");
            ClassGivenDataJSON = reader.ReadToEnd();
        }
        catch
        {
            // Any exception reaches here, including a missing crest file or a null CrestTexture.
            // If footprint.txt also fails, the exception escapes to the caller.
            Debug.Log("did not find the crest name");
            using StreamReader reader = new StreamReader(SchoolClassDataPath + "/" + "footprint.txt");
            ClassGivenDataJSON = reader.ReadToEnd();
        }

        return JsonUtility.FromJson<ClassForInputTableData>(ClassGivenDataJSON);
    }

    public static void SaveClassFile()
    {
        Debug.Log("saving");
        // The false argument overwrites the crest's file rather than appending. The field is
        // written directly, so nothing is loaded if it was never read.
        using (StreamWriter stream = new StreamWriter(SchoolClassDataPath + "/" + CrestTexture.name + ".txt", false, Encoding.UTF8))
        {
            stream.Write(JsonUtility.ToJson(inputTablesData));
        }
    }

}
