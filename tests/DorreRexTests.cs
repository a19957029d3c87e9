/*
 * Exercises the LanlaNex client against the BoardStub process: identification, SPI and FPGA
 * register round trips, RAM transfers, concurrent access, error replies, log-only mode, and
 * refused or dropped connections. Tests that point hw at another endpoint, or may leave it out of
 * step, reconnect through the shared fixture before ending.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DorreRex;
using Xunit;

namespace Tests
{
    [Collection("board")]
    public class DorreRexTests
    {
        readonly BoardFixture board;
        readonly LanlaNex link = LanlaNex.Instance;

        public DorreRexTests(BoardFixture board)
        {
            this.board = board;
            if (!link.hw.Connected) board.Connect();
            // LogExecute sends each command; LogOnlyModeSendsNothing switches away from it and
            // restores it.
            link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
        }

        [Fact]
        public void IdentifiesTheBoard()
        {
            Assert.NotEqual("", link.Identify());
            Assert.NotEqual("", link.Version());
        }

        [Fact]
        public void RegisterWritesReadBack()
        {
            link.SpiWrite(0x0123, 0x5A);
            Assert.Equal(0x5A, link.SpiRead(0x0123));
            link.FpgaWrite(0x4C, 0x12345678);
            Assert.Equal(0x12345678u, link.FpgaRead(0x4C));
        }

        [Fact]
        public void ApiFunctionReturnsValues()
        {
            Assert.Matches(@"^\d+\.\d+\.\d+\.\d+$", link.Talise.GetApiVersion());
        }

        [Fact]
        public void RamWriteReadsBackBinaryData()
        {
            // Both short extremes and negative values, so a sign or byte-order slip in the binary
            // transfer would show in the read-back.
            short[] data = { 1, -2, 300, -32768, 32767, 0, 7, -7 };
            link.WriteRam(FpgaTalise.FpgaChannel.Tx1, 16, data);
            Assert.Equal(data, link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 16, data.Length));
        }

        /// <summary>A second thread's queries while a capture's ReadRam runs (DPD with tracking on): each exchange stays whole.</summary>
        [Fact]
        public void QueriesFromAnotherThreadStayOutOfARamRead()
        {
            short[] data = Enumerable.Range(0, 4096).Select(i => (short)i).ToArray();
            link.WriteRam(FpgaTalise.FpgaChannel.Tx2, 0, data);
            Exception fault = null;
            // 30 reads of 4096 samples on a second thread; a failure there is stored in fault,
            // since an exception on that thread would not fail the test.
            var capture = new Thread(() =>
            {
                try { for (int i = 0; i < 30; i++) Assert.Equal(data, link.ReadRam(FpgaTalise.FpgaChannel.Tx2, 0, data.Length)); }
                catch (Exception e) { fault = e; }
            });
            capture.Start();
            try
            {
                // Register writes and reads run on this thread for as long as the reader lives;
                // each read must return the value just written.
                for (uint i = 0; capture.IsAlive; i++)
                {
                    link.FpgaWrite(0x4C, i);
                    Assert.Equal(i, link.FpgaRead(0x4C));
                }
                Assert.Null(fault);
            }
            finally
            {
                // Waits up to 60 s, so a stuck reader cannot hold up the test forever.
                capture.Join(60000);
                board.Connect(); // in step again, should the exchanges have mixed
            }
        }

        [Fact]
        public void ErrorReplyRaisesTheClientsException()
        {
            // The cast yields a channel value the board rejects; its error reply must surface as
            // InvalidRespException.
            Assert.Throws<InvalidRespException>(() => link.ReadRam((FpgaTalise.FpgaChannel)9, 0, 8));
        }

        [Fact]
        public void LogOnlyModeSendsNothing()
        {
            link.SpiWrite(0x0124, 0x11);
            link.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;
            link.SpiWrite(0x0124, 0x22);
            // In LogOnly mode the read is not sent either and gives 0; back in LogExecute the
            // register still holds 0x11, so 0x22 never reached the board.
            Assert.Equal(0, link.SpiRead(0x0124));
            link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
            Assert.Equal(0x11, link.SpiRead(0x0124));
        }

        [Fact]
        public void ConnectingWhereNothingListensFails()
        {
            var client = LanlaNex.Instance.hw;
            // FreePort releases its port, so nothing listens there.
            Assert.False(client.Connect("127.0.0.1", BoardFixture.FreePort()));
            Assert.False(client.Connected);
            board.Connect();
        }

        [Fact]
        public void ABinaryReadEndsWhenTheBoardDropsTheLink()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = LanlaNex.Instance.hw;
            Assert.True(client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            // The socket closes after sending 10 bytes, so ReadBinary(100) meets the end of the
            // stream after 10.
            using (Socket dropped = listener.AcceptSocket()) dropped.Send(new byte[10]);   // 10 of 100 bytes, then the board is gone
            listener.Stop();
            Task<byte[]> read = Task.Run(() => client.ReadBinary(100));
            // Wait rethrows the task's fault inside an AggregateException, hence InnerException;
            // 10 s bounds the wait.
            Exception e = Record.Exception(() => read.Wait(10000));
            Assert.True(read.IsCompleted, "ReadBinary still waits for the bytes");
            Assert.IsType<SocketException>(e.InnerException);
            // hw still points at the closed listener.
            board.Connect();
        }
    }
}
