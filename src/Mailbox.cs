using UnityEngine;

/// <summary>
/// Messages to the player (task results), newest first, dated by the game clock.
/// </summary>
public class Mailbox : Singleton<Mailbox>
{
    [HideInInspector] public int maxNumberOfMessages = 50;

    public MailboxData data
    {
        get { return Singleton<Player>.Instance.mailboxData; }
    }

    public void AddMessage(string text)
    {
        data.messages.Insert(0, new MailboxData.Message { text = text, date = Singleton<Player>.Instance.dateTime });
        if (data.messages.Count > maxNumberOfMessages)
        {
            data.messages.RemoveAt(maxNumberOfMessages);
        }
        Singleton<Player>.Instance.SaveMailbox(data);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Mailbox);
    }
}
