/*
 * Runs BoardStub.exe under mono on a free loopback port, polls until it accepts TCP connections,
 * then connects LanlaNex.Instance.hw to it. One fixture serves every class in the "board"
 * collection, with parallel runs turned off, so tests that drop the link or shut the board down
 * call Connect or Start again themselves.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DorreRex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the board stand-in (stubs/BoardStub) on 127.0.0.1 and connects LanlaNex to it.</summary>
    public sealed class BoardFixture : IDisposable
    {
        /// <summary>
        /// Chosen once per fixture, so every restart through Start and every reconnect uses this
        /// same port.
        /// </summary>
        public readonly int Port = FreePort();
        Process board;

        public BoardFixture()
        {
            Start();
            Connect();
        }

        /// <summary>Starts the stand-in once the one before has gone down (it does on shutdown, as the board does).</summary>
        public void Start()
        {
            // Waits up to 10 s for the previous process to exit, so the new one can bind the same
            // port.
            Assert.True(board == null || board.WaitForExit(10000));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoardStub.exe");
            board = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port) { UseShellExecute = false });
            // Polls up to 100 × 100 ms, about 10 s; if the port never opens, Start still returns
            // and Connect's assertion then fails.
            for (int i = 0; i < 100 && !Listening(Port); i++) Thread.Sleep(100);
        }

        public void Connect()
        {
            Assert.True(LanlaNex.Instance.hw.Connect("127.0.0.1", Port));
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static bool Listening(int port)
        {
            try { using (var c = new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            LanlaNex.Instance.hw.Disconnect();
            if (!board.HasExited) board.Kill();
        }
    }

    [CollectionDefinition("board")]
    public class BoardCollection : ICollectionFixture<BoardFixture> { }
}
