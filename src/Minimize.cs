using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Minimizes the window that is active in the calling thread through the Windows API. This works
/// only on Windows builds.
/// </summary>
public class Minimize : MonoBehaviour
{
    // Import the ShowWindow function from user32.dll
    [DllImport("user32.dll")]
    private static extern bool ShowWindow(System.IntPtr hwnd, int nCmdShow);

    // Import the GetActiveWindow function from user32.dll
    [DllImport("user32.dll")]
    private static extern System.IntPtr GetActiveWindow();

    public void OnMinimizeButtonClick()
    {
        // 2 is the ShowWindow command that minimizes the window.
        ShowWindow(GetActiveWindow(), 2);
    }

}
