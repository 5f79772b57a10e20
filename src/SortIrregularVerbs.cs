/*
 * File tool that moves the listed clips' .mp3 files out of soundFolderPath into numbered
 * subfolders of three. Within each folder the files are renamed Audio 01 to Audio 03.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class SortIrregularVerbs : MonoBehaviour
{
    // Assign your sound folder path here
    public string soundFolderPath = "Assets/Sounds/Irregular Verbs/";
    public List<AudioClip> audioclips = new List<AudioClip>();

    

    void SplitAndRename()
    {
        int fileCount = 0;
        int soundCount = 1;
        string folderName = "";
        print(audioclips.Count);
        for (int i = 0; i < audioclips.Count; i++)
        {
            // Every third clip opens a new folder: clips 0-2 go to folder 0, clips 3-5 to folder
            // 1, and so on. The name counter restarts at 1 each time.
            if (i % 3 == 0)
            {
                folderName = Path.Combine(soundFolderPath, fileCount.ToString());
                Directory.CreateDirectory(folderName);
                fileCount++;
                soundCount = 1;
            }

            // Rename the file
            string newFileName = "Audio " + soundCount.ToString("00") + ".mp3";
            // This is the destination path inside the current numbered folder.
            string sourceFilePath = Path.Combine(folderName, newFileName);
            print(soundFolderPath + audioclips[i].name + ".mp3");
            // The source path is built by plain concatenation, so soundFolderPath must end with a
            // separator and each clip name must match its file name.
            File.Move(soundFolderPath + audioclips[i].name + ".mp3", sourceFilePath);
            soundCount++;
        }

        Debug.Log("Sound files have been organized!");
    }

    public void Execute()
    {
        SplitAndRename();
    }
}
