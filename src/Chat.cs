/*
 * Keeps one process-wide list of chat messages as (pilot name, text) pairs in arrival order;
 * Messages hands out that same list, and clearing it also resets MaxContentHeight to its starting
 * value of 10.
 */
using System.Collections.Generic;

public static class Chat
{
    public static int MaxContentHeight = 10;

    private static readonly LinkedList<KeyValuePair<string, string>> ChatMessages = new LinkedList<KeyValuePair<string, string>>();

    public static LinkedList<KeyValuePair<string, string>> Messages { get { return ChatMessages; } }

    public static void AddMessage(string pilotName, string message)
    {
        ChatMessages.AddLast(new KeyValuePair<string, string>(pilotName, message));
    }

    public static void ClearMessages()
    {
        ChatMessages.Clear();
        MaxContentHeight = 10;
    }
}
