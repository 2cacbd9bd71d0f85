/*
 * Plain data: a list of messages, each with text and date.
 */
using System;
using System.Collections.Generic;

public class MailboxData
{
    public List<Message> messages = new List<Message>();

    public class Message
    {
        public string text;

        public DateTime date;
    }
}
