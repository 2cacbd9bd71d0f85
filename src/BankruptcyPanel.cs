/*
 * Opens the bankruptcy panel through the shared PanelManager, and in its setup callback wires the
 * "New game" button to run Bankruptcy.NewGame as a coroutine and "Close" to close this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankruptcyPanel : Singleton<BankruptcyPanel>
{
	public void Show()
	{
		Singleton<PanelManager>.Instance.ShowPanel(this.gameObject, "Upadłość", Background.Large, Panel.Bankruptcy,
			true, Direction.Left, x => 
			{
				x.transform.Find("New game").GetComponent<Button>().onClick.AddListener(() => this.StartCoroutine(Singleton<Bankruptcy>.Instance.NewGame()));
				x.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Bankruptcy));
			}, null, null, null, null, false, false, false, true);
	}
}
