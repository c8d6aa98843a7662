using System;

namespace PSExc
{
    /// <summary>
    /// An error the program reports to the user with its own message.
    /// </summary>
    public class ErrorException : Exception
    {
        public ErrorException(string message)
            : base(message)
        {
        }
    }
}
