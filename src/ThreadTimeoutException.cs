/*
 * Exception carrying a message and a timeout in seconds given by whoever throws it.
 */
using System;

namespace Ext
{
    public class ThreadTimeoutException : Exception
    {
        public int TimeoutSec;

        public ThreadTimeoutException(string message, int timeoutSec) : base(message)
        {
            TimeoutSec = timeoutSec;
        }
    }
}
