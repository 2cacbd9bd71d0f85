/*
 * Shows the mailbox messages as a scrolling list of rows. Show hands SetUpPanel and
 * InformationInPanel to PanelManager as callbacks. SetUpPanel finds the row template once, hides
 * it and then fills the list. InformationInPanel rebuilds every row from the Mailbox data on each
 * call, so the rows list must hold only the clones it made.
 */
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MailboxPanel : Singleton<MailboxPanel>
{
    private GameObject template;
    private readonly List<GameObject> rows = new List<GameObject>();

    public void Show(bool animate)
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Poczta", Background.Large, Panel.Mailbox, animate, Direction.Left,
            SetUpPanel, InformationInPanel, null, null, null, false, false, false, true);
    }

    private void SetUpPanel(GameObject panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.Mailbox, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), true, true));
        template = panel.transform.Find("Scroll rect/Mask/Content/Message container").gameObject;
        // The template stays hidden, so only its clones show as rows.
        template.SetActive(false);
        InformationInPanel(panel);
    }

    private void InformationInPanel(GameObject panel)
    {
        // Old clones are destroyed first, so a refresh does not duplicate rows.
        foreach (GameObject row in rows)
        {
            Destroy(row);
        }
        rows.Clear();

        List<MailboxData.Message> messages = Singleton<Mailbox>.Instance.data.messages;
        panel.transform.Find("No messages").gameObject.SetActive(messages.Count == 0);
        foreach (MailboxData.Message message in messages)
        {
            GameObject row = Instantiate(template, template.transform.parent);
            row.SetActive(true);
            rows.Add(row);
            // The invariant culture keeps this dd.MM.yyyy HH:mm text the same on every device.
            row.transform.Find("Date").GetComponent<TextMeshProUGUI>().text = message.date.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
            row.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = message.text;
        }
    }
}
