using System.IO;
using TMPro;
using UnityEngine;

/// <summary>
/// The panel that asks for the file name when the whiteboard's drawings are saved or loaded. It
/// lists the saved files as entries (each with a FileNameClicked, its name in child 0's text), so
/// a click copies a name into the input field. OK saves the book under the typed name, or loads
/// the saved file of that name.
/// </summary>
public class SaveLoadDrawingManager : MonoBehaviour
{
    public WhiteboardInteraction whiteboardInteraction;
    public GameObject fileNamePanel;
    public TMP_Text titleTMP;
    public TMP_InputField fileNameInput;
    public Transform fileListContainer;
    public GameObject fileNameEntryPrefab;

    bool isSaving;

    public void SaveRequest()
    {
        isSaving = true;
        OpenPanel("Save drawings");
    }

    public void LoadRequest()
    {
        isSaving = false;
        OpenPanel("Load drawings");
    }

    void OpenPanel(string title)
    {
        titleTMP.text = title;
        // The last loaded name is offered first, so saving it again takes one click.
        fileNameInput.text = whiteboardInteraction.loadedFileName ?? "";
        FillTheFileList();
        fileNamePanel.SetActive(true);
    }

    void FillTheFileList()
    {
        for (int i = fileListContainer.childCount - 1; i >= 0; i--)
        {
            Destroy(fileListContainer.GetChild(i).gameObject);
        }

        if (!Directory.Exists(XMLManager.SavedFilesPath))
        {
            return;
        }

        string[] savedFiles = Directory.GetFiles(XMLManager.SavedFilesPath, "*.xml");
        System.Array.Sort(savedFiles);
        for (int i = 0; i < savedFiles.Length; i++)
        {
            GameObject entry = Instantiate(fileNameEntryPrefab, fileListContainer);
            entry.transform.GetChild(0).GetComponent<TMP_Text>().text = Path.GetFileNameWithoutExtension(savedFiles[i]);
            entry.GetComponent<FileNameClicked>().myInput = fileNameInput;
        }
    }

    /// <summary>
    /// The panel stays open while the name cannot be used: empty, not a valid file name, or (when
    /// loading) no saved file of that name.
    /// </summary>
    public void OKButtonPressed()
    {
        string fileName = fileNameInput.text.Trim();
        if (fileName.Length == 0 || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
        {
            return;
        }

        if (isSaving)
        {
            // As when leaving the board, the flag holds navigation until the page is stored.
            SceneDetails.loadingPageComplete = false;
            whiteboardInteraction.StartCoroutine(whiteboardInteraction.StorePageToXMLAndThenSave(true, fileName));
        }
        else
        {
            if (!XMLManager.SavedFileExists(fileName))
            {
                return;
            }
            whiteboardInteraction.Load(fileName);
        }

        fileNamePanel.SetActive(false);
    }

    public void CancelButtonPressed()
    {
        fileNamePanel.SetActive(false);
    }
}
