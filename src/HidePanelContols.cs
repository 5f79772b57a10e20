/*
 * Closes the whiteboard's last open panel through the GameMaster, resets the system cursor to the
 * default and then destroys this object.
 */
using UnityEngine;

public class HidePanelContols : MonoBehaviour
{
    public void SelfDestruction()
    {
        GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().GetComponent<WhiteboardInteraction>().CloseLastOpenPanel(true);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        Destroy(gameObject);      
    }
}
