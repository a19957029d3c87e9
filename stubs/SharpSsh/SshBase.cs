// Stand-in for Tamir.SharpSsh (SharpSSH, not served) built on the SSH.NET package: only the
// members this tree calls. Connect() uses port 22 with password authentication.
using System;
using Renci.SshNet;
using Tamir.SharpSsh.jsch;

namespace Tamir.SharpSsh
{
    public abstract class SshBase
    {
        protected readonly string host, user;
        protected BaseClient client;

        protected SshBase(string sshHost, string user)
        {
            host = sshHost;
            this.user = user;
        }

        public string Password { get; set; }

        protected abstract BaseClient CreateClient(string host, string user, string password);

        public virtual void Connect()
        {
            client = CreateClient(host, user, Password);
            try { client.Connect(); }
            catch (Exception ex) { throw new JSchException(ex.Message, ex); }
        }

        public virtual void Close()
        {
            if (client != null) client.Dispose();
            client = null;
        }
    }
}
