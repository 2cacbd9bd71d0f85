/*
 * Sends problem reports to a server through ApiManager.AddErrorReport coroutines, each carrying
 * the save data, by three routes: exceptions caught from Unity's log, a form the user fills in,
 * and known Problem values. Start subscribes to the log and takes the reported-problem list from
 * Player. ReportKnownProblem calls Start itself if it runs first. PanelManager builds the form
 * panel and calls Initialize to wire its fields and buttons. The screenshot helpers capture to a
 * file; GetScreenshot later reads, shrinks, deletes and base64-encodes it.
 */
using System;
using System.IO;
using Fabric.Crashlytics;
using UnityEngine;
using UnityEngine.UI;

public class ReportProblem : Singleton<ReportProblem>
{
    public const string screenshotFile = "screenshot.png";
    InputField emailInputField;
    InputField descriptionInputField;
    Button reportProblemButton;
    ReportProblemData reportProblemData;
    const int beginVisibleHeight = 400;
    const int beginVisibleRatio = 1;
    /// <summary>
    /// Starts at the default DateTime, so the first exception after launch always passes the
    /// one-hour check.
    /// </summary>
    DateTime lastTimeErrorSended;

    void Start()
    {
        // A non-null reportProblemData means Start already ran, possibly through
        // ReportKnownProblem, so this return keeps the log handler from being subscribed twice.
        if (reportProblemData != null)
        {
            return;
        }
        reportProblemData = Singleton<Player>.Instance.reportProblemData;
        Application.logMessageReceived += LogMessageReceived;
    }

    void LogMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            // Allows at most one exception report per hour. Exceptions inside that window are
            // dropped, not queued.
            if ((Player.DateTimeUtcNow() - lastTimeErrorSended).TotalHours < 1)
            {
                return;
            }
            lastTimeErrorSended = Player.DateTimeUtcNow();
            StartCoroutine(Singleton<ApiManager>.Instance.AddErrorReport(condition + " " + stackTrace, SaveGame.GetSaveGameData(), null, null, null, false));
        }
    }

    public void ShowPanel()
    {
        if (!Singleton<NoInternetConnection>.Instance.isOnline)
        {
            Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
            Singleton<SettingsPanel>.Instance.TryToDisableReportProblemLoadAndSaveButtons();
            return;
        }
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Opcje", Background.Large, Panel.ReportProblem, false, null, Initialize, null, null, null, null, false, false, false, true);
    }

    void Initialize(GameObject panel)
    {
        emailInputField = panel.transform.Find("Email InputField").GetComponent<InputField>();
        descriptionInputField = panel.transform.Find("Description InputField").GetComponent<InputField>();
        descriptionInputField.onEndEdit.AddListener((string descriptionInputFieldText) =>
        {
            // The button is enabled or disabled only when editing ends, based on whether the final
            // text is non-empty.
            reportProblemButton.interactable = descriptionInputFieldText.Length > 0;
        });
        reportProblemButton = panel.transform.Find("Report problem").GetComponent<Button>();
        reportProblemButton.onClick.AddListener(SendReport);
        panel.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ReportProblem);
        });
    }

    void SendReport()
    {
        Singleton<PanelManager>.Instance.ShowOnlyBackgroundForPanel(gameObject);
        // Description, email, OS, device model and app version are joined with single spaces into
        // one string.
        string problemDescription = descriptionInputField.text + " " + emailInputField.text + " " + SystemInfo.operatingSystem + " " + SystemInfo.deviceModel + " Version: " + Application.version;
        StartCoroutine(Singleton<ApiManager>.Instance.AddErrorReport(problemDescription, SaveGame.GetSaveGameData(), ShowSendSucceed, SendFailed, ShowSendFailed, true));
    }

    public void TakeScreenshot()
    {
        // The editor gets a full path under persistentDataPath, and other platforms get a bare
        // file name. WasScreenshotSaved and GetScreenshot both look under persistentDataPath, and
        // the capture is written later in the frame, so callers poll WasScreenshotSaved.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/" + screenshotFile);
        }
        else
        {
            ScreenCapture.CaptureScreenshot(screenshotFile);
        }
    }

    public bool WasScreenshotSaved()
    {
        return File.Exists(Path.Combine(Application.persistentDataPath, screenshotFile));
    }

    public string GetScreenshot()
    {
        string filePath = Path.Combine(Application.persistentDataPath, screenshotFile);
        byte[] bytes = File.ReadAllBytes(filePath);
        // LoadImage replaces this texture's size with the image's own size.
        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        texture.LoadImage(bytes);
        if (Screen.height > beginVisibleHeight)
        {
            // Shrinks to 400 px high and keeps the aspect ratio. For example, a 1080x1920 screen
            // gives a width of 400*1080/1920 = 225. Screens 400 px high or less keep their size.
            TextureScale.Bilinear(texture, Convert.ToInt32(beginVisibleHeight * ((float)Screen.width / (float)Screen.height)), beginVisibleHeight);
        }
        // Deleting the file makes WasScreenshotSaved return false until the next capture.
        File.Delete(filePath);
        string screenshot = Convert.ToBase64String(texture.EncodeToPNG());
        Destroy(texture);
        return screenshot;
    }

    static void ShowSendSucceed()
    {
        Singleton<ReportProblemResultPanel>.Instance.ShowPanel(true);
    }

    /// <summary>
    /// Closes the form and enters the same offline state that ShowPanel uses when there is no
    /// connection.
    /// </summary>
    static void SendFailed()
    {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ReportProblem);
        Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
        Singleton<SettingsPanel>.Instance.TryToDisableReportProblemLoadAndSaveButtons();
    }

    static void ShowSendFailed()
    {
        Singleton<ReportProblemResultPanel>.Instance.ShowPanel(false);
    }

    public void ReportKnownProblem(Problem problem)
    {
        // Loads the data and hooks the log if this runs before Unity has called Start.
        if (reportProblemData == null)
        {
            Start();
        }
        //Jeśli zgłoszono już problem nie zgłaszaj go ponownie.
        if (!reportProblemData.reportedProblems.Contains(problem))
        {
            Crashlytics.RecordCustomException(problem.ToString(), string.Empty, string.Empty);
            // The problem is recorded and saved only in the success callback. A failed send leaves
            // it unrecorded, so it is retried and logged to Crashlytics again.
            StartCoroutine(Singleton<ApiManager>.Instance.AddErrorReport(problem.ToString(), SaveGame.GetSaveGameData(), () =>
            {
                reportProblemData.reportedProblems.Add(problem);
                Singleton<Player>.Instance.SaveReportProblem(reportProblemData);
            }, null, null, false));
        }
    }
}
