// Stand-in for Tamir.SharpSsh (SharpSSH, not served) built on the SSH.NET package: only the
// members this tree calls. Each command runs on its own exec channel and is waited for.
using Renci.SshNet;

namespace Tamir.SharpSsh
{
    public class SshExec : SshBase
    {
        public SshExec(string sshHost, string user) : base(sshHost, user) { }

        protected override BaseClient CreateClient(string host, string user, string password)
        {
            return new SshClient(host, user, password);
        }

        /// <summary>Runs the command and returns its standard output.</summary>
        public string RunSingleCommand(string command)
        {
            string stdout = string.Empty, stderr = string.Empty;
            RunCommand(command, ref stdout, ref stderr);
            return stdout;
        }

        /// <summary>Runs the command; returns its exit status, its output in stdout and errors in stderr.</summary>
        public int RunCommand(string command, ref string stdout, ref string stderr)
        {
            using (SshCommand cmd = ((SshClient)client).RunCommand(command))
            {
                stdout = cmd.Result;
                stderr = cmd.Error;
                return cmd.ExitStatus ?? -1;
            }
        }
    }
}
