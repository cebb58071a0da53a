/*
 * Exception holding separate user-facing text in UiMessage, which ShowToUser returns. Every
 * constructor sets UiMessage, while the base Message can be given as a different text.
 */
using System;

namespace Ext
{
    public class UiException : Exception
    {
        public string UiMessage;

        /// <summary>
        /// With one argument, the user text also becomes the base Message.
        /// </summary>
        public UiException(string uiMessage) : base(uiMessage)
        {
            UiMessage = uiMessage;
        }

        public UiException(string uiMessage, string message) : base(message)
        {
            UiMessage = uiMessage;
        }

        /// <summary>
        /// The user text becomes the base Message, and the inner exception is kept.
        /// </summary>
        public UiException(string uiMessage, Exception innerException) : base(uiMessage, innerException)
        {
            UiMessage = uiMessage;
        }

        public UiException(string uiMessage, string message, Exception innerException) : base(message, innerException)
        {
            UiMessage = uiMessage;
        }
    }
}
