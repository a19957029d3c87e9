// Stand-in for Tamir.SharpSsh.jsch (SharpSSH, not served): the exception its Connect throws when
// the SSH.NET connection or login fails.
using System;

namespace Tamir.SharpSsh.jsch
{
    public class JSchException : Exception
    {
        public JSchException(string message, Exception inner) : base(message, inner) { }
    }
}
