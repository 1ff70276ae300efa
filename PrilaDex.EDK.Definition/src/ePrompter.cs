/*
 * Holds a message string and raises an event carrying the old and new text whenever Message is
 * assigned, with the prompter as sender. The event fires on every assignment, even when the new
 * value equals the old one.
 */
using System;

namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Encapsulates Description object
    /// </summary>
    public class ePrompter
    {
        private string m_strMessage = string.Empty;

        public class MessageChangedArg : EventArgs
        {
            private string m_oldMessage = string.Empty;
            private string m_newMessage = string.Empty;

            public MessageChangedArg(string oldMessage, string newMessage)
            {
                m_oldMessage = oldMessage;
                m_newMessage = newMessage;
            }

            public string OldMessage
            {
                get { return m_oldMessage; }
            }

            public string NewMessage
            {
                get { return m_newMessage; }
            }
        }

        public delegate void MessageChanged(object sender, MessageChangedArg arg);

        public event MessageChanged EventMessageChanged;

        /// <summary>
        /// Starts from a resource default message; setting it here raises no event.
        /// </summary>
        public ePrompter()
        {
            m_strMessage = Resource.DEFAULR_MESSAGE
            ;
        }

        public ePrompter(string message)
        {
            m_strMessage = message;
        }

        public string Message
        {
            get
            {
                return m_strMessage;
            }
            set
            {
                // Captured before overwriting so the event argument can carry both values.
                string oldValue = m_strMessage;
                this.m_strMessage = value;

                // With no subscribers the assignment completes silently.
                if (EventMessageChanged != null)
                {
                    MessageChangedArg arg = new MessageChangedArg(oldValue, m_strMessage);
                    EventMessageChanged(this, arg);
                }
            }
        }
    }
}
