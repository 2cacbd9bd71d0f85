/*
 * Pressing Escape opens a leave-game confirmation panel through PanelManager, unless that panel is
 * already visible. The panel's buttons are wired by a callback: Yes pauses music, shuts down
 * sounds, sets a static flag and quits the application, while No closes the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LeavingGame : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance; it is set only on the Yes path.
    /// </summary>
    public static bool gameWasClosed = false;
    
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (!PanelManager.Instance.IsPanelVisible(Panel.LeavingGame))
            {
                ShowPanel();
            }
        }
        
    }

    /// <summary>
    /// Passed to ShowPanel as a callback; it expects child objects named "Yes" and "No" under the
    /// panel.
    /// </summary>
    static void CreateLeaveGamePanel(GameObject panel)
    {
        Button yesButton = panel.transform.Find("Yes").GetComponent<Button>();
        yesButton.onClick.AddListener(delegate () {
            PreExitGame();
        });

       
        Button noButton = panel.transform.Find("No").GetComponent<Button>();
        noButton.onClick.AddListener(delegate () {
            PanelManager.Instance.TryToClosePanel(Panel.LeavingGame);
        });
    }

    public void ShowPanel()
    {
        PanelManager.Instance.ShowPanel(
           gameObject,
           "e9ae1527dc9ef5ad04841172c5c86ed1",
           Background.Bussines, Panel.LeavingGame, true, Direction.Right, CreateLeaveGamePanel,
           null, null, null, null, false, false, false, true
           );
    }

    private static void PreExitGame()
    {
        // Audio is stopped before the flag is set and Quit is called.
        ANAMusic.OnApplicationPause(true);
        Singleton<Sounds>.Instance.OnApplicationQuit();
        gameWasClosed = true;

        Application.Quit();
    }

}
