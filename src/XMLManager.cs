using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the whiteboard drawings of the whole book in bookData and moves them to and from disk.
/// During a session the page images are PNGs in persistentDataPath/TempSave/. A saved file NAME is
/// "Saved Files/NAME.xml" (bookData) beside the folder "Saved Files/NAME/" (a copy of the TempSave
/// images), which WhiteboardInteraction.Load copies back into TempSave.
/// </summary>
[System.Serializable]
public class XMLManager
{
    public BookData bookData = new BookData();

    public static string TempSavePath => Application.persistentDataPath + "/TempSave/";
    public static string SavedFilesPath => Application.persistentDataPath + "/Saved Files/";

    public static bool SavedFileExists(string fileName)
    {
        return File.Exists(SavedFilesPath + fileName + ".xml");
    }

    /// <summary>
    /// A name with no saved file leaves bookData as it is.
    /// </summary>
    public void LoadBookDrawings(string fileName)
    {
        if (!SavedFileExists(fileName))
        {
            Debug.LogWarning("No saved drawings named " + fileName);
            return;
        }

        XmlSerializer serializer = new XmlSerializer(typeof(BookData));
        using (FileStream stream = new FileStream(SavedFilesPath + fileName + ".xml", FileMode.Open))
        {
            bookData = (BookData)serializer.Deserialize(stream);
        }
    }

    /// <summary>
    /// Saving again under a name replaces its images, so none of the older save is left behind.
    /// The image folder is made even when empty, because Load copies from it.
    /// </summary>
    public void SaveBookDrawings(string fileName)
    {
        string imageFolder = SavedFilesPath + fileName + "/";
        if (Directory.Exists(imageFolder))
        {
            Directory.Delete(imageFolder, true);
        }
        Directory.CreateDirectory(imageFolder);

        if (Directory.Exists(TempSavePath))
        {
            MyGameUtilities.Copy(TempSavePath, imageFolder);
        }

        XmlSerializer serializer = new XmlSerializer(typeof(BookData));
        using (FileStream stream = new FileStream(SavedFilesPath + fileName + ".xml", FileMode.Create))
        {
            serializer.Serialize(stream, bookData);
        }
    }

    /// <summary>
    /// fileName is "BUILDINDEX-Scrollable.png" or "BUILDINDEX-np-N.png", the names that
    /// WhiteboardInteraction.ApplyTextureFromPath reads back.
    /// </summary>
    public void SaveTEMPImage(Texture2D texture, string fileName)
    {
        Directory.CreateDirectory(TempSavePath);
        File.WriteAllBytes(TempSavePath + fileName, texture.EncodeToPNG());
    }

    public void AttemptToDeleteImage(string fileName)
    {
        if (File.Exists(TempSavePath + fileName))
        {
            File.Delete(TempSavePath + fileName);
        }
    }
}
