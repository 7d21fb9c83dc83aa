using UnityEngine;

/// <summary>
/// Escape pauses and resumes; while paused the game stands still and the cursor is free.
/// ClickAndHold is the menu's hook mode: Fire1 must be held to stay hooked.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public bool paused;
    public bool ClickAndHold;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
            Time.timeScale = paused ? 0f : 1f;
            Cursor.lockState = paused ? CursorLockMode.None : CursorLockMode.Locked;
            Cursor.visible = paused;
        }
    }
}
