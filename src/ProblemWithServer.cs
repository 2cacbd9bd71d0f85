/*
 * Shows the server-problem panel through the panel manager unless it is already visible,
 * optionally swapping its message for a device-date hint, wiring its Close button, and clearing
 * the date flag in a later callback.
 */
using I2.Loc;
using UnityEngine;

public class ProblemWithServer : Singleton<ProblemWithServer>
{
	public static bool showWrongDateInformation;

	public void TryToShowPanel()
	{
		if (PanelManager.Instance.IsPanelVisible(Panel.ProblemWithServer))
		{
			return;
		}
		PanelManager.Instance.ShowPanel(base.gameObject, string.Empty, Background.FogWithoutCloseByClick, Panel.ProblemWithServer, true, new Direction?(Direction.Left), delegate(GameObject panel)
		{
			// The Information term is replaced only while the static flag is set; otherwise the
			// panel keeps its existing text.
			if (showWrongDateInformation)
			{
				panel.transform.Find("Information").GetComponent<Localize>().Term = I2.Loc.LocalizationManager.GetTerm("Wystąpił problem z serwerem. Sprawdź czy data na Twoim urządzeniu jest prawidłowa.");
			}
			panel.transform.Find("Close").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate()
			{
				PanelManager.Instance.TryToClosePanel(Panel.ProblemWithServer);
			});
		}, null, null, null, delegate()
		{
			// Clearing the flag here means a later showing uses the default message unless the
			// flag is set again first.
			ProblemWithServer.showWrongDateInformation = false;
		}, false, false, false, true);
	}
}
