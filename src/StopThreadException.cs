/*
 * Exception carrying only a message, so catch blocks can single it out by its type.
 */
using System;

namespace Ext
{
    public class StopThreadException : Exception
    {
        public StopThreadException(string message) : base(message) { }
    }
}
