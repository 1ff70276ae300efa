/*
 * Remembers a yes/no decision for each message text. Get returns false for unknown messages, and
 * Add throws if the same message is added twice, so check Exist first.
 */
using System.Collections.Generic;
using System.Windows;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class MessagesManager
    {
        private Dictionary<string, bool> Messages = new Dictionary<string, bool>();

        public bool Exist(string message) => Messages.ContainsKey(message);

        public void Add(string message, bool value) => Messages.Add(message, value);

        public bool Get(string message)
        {
            Messages.TryGetValue(message, out bool decision);

            return decision;
        }

    }

}
