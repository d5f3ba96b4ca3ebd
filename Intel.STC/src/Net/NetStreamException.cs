using System;
using System.IO;

namespace Intel.STC.Net
{
    /// <summary>
    /// A generic exception raised when some unanticipated error occurs while operating with NetStream
    /// </summary>
    public class NetStreamException : IOException
    {
        /// <summary>
        /// Instantiates a new exception
        /// </summary>
        /// <param name="innerException">An exception that caused this exception</param>
        public NetStreamException(Exception innerException) : base("The CCF channel stream has closed." ,innerException) { }

        /// <summary>
        /// Instantiates a new exception
        /// </summary>
        /// <param name="message">Message that describes the error</param>
        /// <param name="innerException">An exception that caused this exception</param>
        public NetStreamException(string message, Exception innerException) : base(message, innerException) { }
    }
}
