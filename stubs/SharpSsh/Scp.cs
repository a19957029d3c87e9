// Stand-in for Tamir.SharpSsh (SharpSSH, not served) built on the SSH.NET package: only the
// members this tree calls. Put copies a local file to a remote path (relative to the login folder).
using System.IO;
using Renci.SshNet;

namespace Tamir.SharpSsh
{
    public abstract class SshTransferProtocolBase : SshBase
    {
        protected SshTransferProtocolBase(string sshHost, string user) : base(sshHost, user) { }

        public abstract void Put(string fromFilePath, string toFilePath);
    }

    public class Scp : SshTransferProtocolBase
    {
        public Scp(string sshHost, string user) : base(sshHost, user) { }

        protected override BaseClient CreateClient(string host, string user, string password)
        {
            return new ScpClient(host, user, password);
        }

        public override void Put(string fromFilePath, string toFilePath)
        {
            ((ScpClient)client).Upload(new FileInfo(fromFilePath), toFilePath);
        }
    }
}
