/*
 * Declares two exception types that derive directly from Exception, each with the standard empty,
 * message and message-plus-inner constructors.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using log4net;

namespace DorreRex
{
    public class InvalidRespException : Exception
    {
        public InvalidRespException() { }

        public InvalidRespException(string message)
            : base(message)
        { }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its stack trace survives the wrap.
        /// </summary>
        public InvalidRespException(string message, Exception inner)
            : base(message, inner)
        { }        
    }

    /// <summary>
    /// Not derived from InvalidRespException, so catching one never catches the other.
    /// </summary>
    public class InvalidNumArgsException : Exception
    {
        public InvalidNumArgsException() { }

        public InvalidNumArgsException(string message)
            : base(message)
        { }

        public InvalidNumArgsException(string message, Exception inner)
            : base(message, inner)
        { } 
    }
}
