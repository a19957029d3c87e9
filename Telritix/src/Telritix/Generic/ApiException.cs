/*
 * Exception type that carries only a message string.
 */
using System;

namespace Telritix.Generic
{
    public class ApiException : Exception
    {
        public ApiException(string msg) : base(msg)
        {

        }
    }
}
