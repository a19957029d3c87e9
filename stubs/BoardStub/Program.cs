// Stand-in for the evaluation board's command server (a device), not the real board.
// A small TCP server on 127.0.0.1 that speaks the board's line protocol ("verb args\n", arguments
// comma-separated, SPI/FPGA addresses and data in hex without 0x) in the reply forms that the
// client in DorreRex/src (Zc706TcpipClient, LanlaNex and the API classes) parses. It keeps
// register and RAM state so reads give back what was written; no radio is simulated. On "shutdown" it
// goes down, as the board powers off.
//
// Usage: mono BoardStub.exe [port]      (default port 55555)

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BoardStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 55555;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: BoardStub.exe [port]");
                return 2;
            }
            var state = new BoardState();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("BoardStub: stand-in for the eval board command server, listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var thread = new Thread(() => new Session(client, state).Run()) { IsBackground = true };
                thread.Start();
            }
        }
    }

    /// <summary>One client connection: reads command lines and answers them.</summary>
    sealed class Session
    {
        // The client reads a text reply with a single Receive of at most 1024 bytes, so each
        // reply is one write, and a text reply is kept apart from what follows it by a pause.
        public const int MaxReply = 1024;
        const int PauseMs = 40;
        const int MaxWaitMs = 1000;   // "Wait ms" sleeps at most this long

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly BoardState st;
        readonly byte[] buffer = new byte[64 * 1024];
        int bufStart, bufEnd;

        public Session(TcpClient client, BoardState state)
        {
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
            st = state;
        }

        public void Run()
        {
            string peer = client.Client.RemoteEndPoint.ToString();
            Console.WriteLine("client connected: " + peer);
            try
            {
                string line;
                while ((line = ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length > 0) Handle(line);
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                client.Close();
                Console.WriteLine("client disconnected: " + peer);
            }
        }

        // ---- input: lines and raw bytes share one buffer, so binary data after a line is not lost ----
        bool Fill()
        {
            if (bufStart == bufEnd) bufStart = bufEnd = 0;
            if (bufEnd == buffer.Length) { Array.Copy(buffer, bufStart, buffer, 0, bufEnd - bufStart); bufEnd -= bufStart; bufStart = 0; }
            int n = stream.Read(buffer, bufEnd, buffer.Length - bufEnd);
            if (n <= 0) return false;
            bufEnd += n;
            return true;
        }

        string ReadLine()
        {
            var line = new StringBuilder();
            while (true)
            {
                if (bufStart == bufEnd && !Fill()) return line.Length > 0 ? line.ToString() : null;
                byte b = buffer[bufStart++];
                if (b == (byte)'\n') return line.ToString().TrimEnd('\r');
                line.Append((char)b);
            }
        }

        /// <summary>Reads exactly n raw bytes that the client sends after a command.</summary>
        public byte[] ReceiveBinary(int n)
        {
            var data = new byte[n];
            int got = 0;
            while (got < n)
            {
                if (bufStart == bufEnd && !Fill()) throw new IOException("client closed during a binary upload");
                int take = Math.Min(n - got, bufEnd - bufStart);
                Array.Copy(buffer, bufStart, data, got, take);
                bufStart += take; got += take;
            }
            if (n == 0) Thread.Sleep(PauseMs);   // the ack and the final OK must not arrive as one read
            return data;
        }

        // ---- output ----
        public void Send(string reply)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(reply);
            if (bytes.Length > MaxReply) Console.WriteLine("warning: reply longer than 1024 bytes: " + reply.Substring(0, 60) + "...");
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Sends raw bytes after a header line, pausing so the header is read on its own.</summary>
        public void SendBinary(byte[] data)
        {
            Thread.Sleep(PauseMs);
            stream.Write(data, 0, data.Length);
        }

        // ---- commands ----
        void Handle(string line)
        {
            int sp = line.IndexOfAny(new[] { ' ', '\t' });
            string verb = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string[] a = rest.Length == 0 ? new string[0] : rest.Split(',').Select(x => x.Trim()).ToArray();
            try
            {
                if (verb.Equals("runapifunction", StringComparison.OrdinalIgnoreCase))
                    Api.Run(this, st, rest);
                else
                    Link(verb, rest, a);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is ArgumentException)
            {
                Send("ERROR: bad arguments for " + verb + " (" + rest + "): " + e.Message + "\n");
            }
        }

        static uint Hex(string s) { return uint.Parse(s, NumberStyles.HexNumber); }

        void Link(string verb, string rest, string[] a)
        {
            switch (verb.ToLowerInvariant())
            {
                case "*idn?": Send("Telritix Devices,ADRV9009 evaluation platform (BoardStub stand-in),STUB0001,1.0\n"); return;
                case "version": Send("cmd_server 1.0 (BoardStub stand-in)\n"); return;
                case "getpcbinfo": Send("Manufacturer:Telritix Devices;Board:ADRV9009-W/PCBZ (stand-in);Serial:STUB0001;SAP:02-000000-01\n"); return;
                case "getpcbdescription": Send("PCB Description:9009-W/PCBZ B0 (stand-in)\n"); return;
                case "getpcbname": Send("PCB Name:ADRV9009-W/PCBZ\n"); return;
                case "getpcbserial": Send("Serial:STUB0001\n"); return;

                case "setspichannel": lock (st.Gate) st.SpiChannel = int.Parse(a[0]); Send("OK\n"); return;
                case "setspiclock": int.Parse(a[0]); uint.Parse(a[1]); Send("OK\n"); return;
                case "spiwrite":
                    if (SpiAddressBad(a[0])) return;
                    lock (st.Gate) st.SpiSet((int)Hex(a[0]), (byte)Hex(a[1]));
                    Send("OK\n"); return;
                case "spiwritefield":
                    {
                        if (SpiAddressBad(a[0])) return;
                        int addr = (int)Hex(a[0]), value = (int)Hex(a[1]), mask = (int)Hex(a[2]), start = (int)Hex(a[3]);
                        lock (st.Gate) st.SpiSet(addr, (byte)((st.SpiGet(addr) & ~mask) | ((value << start) & mask)));
                        Send("OK\n"); return;
                    }
                case "spiread":
                    if (SpiAddressBad(a[0])) return;
                    lock (st.Gate) Send(st.SpiGet((int)Hex(a[0])).ToString("X") + "\n");
                    return;
                case "spireadfield":
                    {
                        if (SpiAddressBad(a[0])) return;
                        int addr = (int)Hex(a[0]), mask = (int)Hex(a[1]), start = (int)Hex(a[2]);
                        lock (st.Gate) Send(((st.SpiGet(addr) & mask) >> start).ToString("X") + "\n");
                        return;
                    }
                case "fpgawrite": lock (st.Gate) st.FpgaSet(Hex(a[0]), Hex(a[1])); Send("OK\n"); return;
                case "fpgaread": lock (st.Gate) Send(st.FpgaGet(Hex(a[0])).ToString("X") + "\n"); return;

                case "wait": Thread.Sleep((int)Math.Min(uint.Parse(a[0]), MaxWaitMs)); Send("OK\n"); return;
                case "flushlog": case "openlog": case "closelog": Send("OK\n"); return;
                case "setloglevel": uint.Parse(a[0]); Send("OK\n"); return;

                case "readram":
                    {
                        int ch, count; long offset;
                        if (!RamArgs(a, out ch, out offset, out count)) return;
                        byte[] data;
                        lock (st.Gate) data = st.ReadRam(ch, offset, count);
                        Send("," + count + "\n");
                        SendBinary(data);
                        Send("OK\n");
                        return;
                    }
                case "writeram":
                    {
                        int ch, count; long offset;
                        if (!RamArgs(a, out ch, out offset, out count)) return;
                        Send("," + count + "\n");
                        byte[] data = ReceiveBinary(count);
                        lock (st.Gate) st.WriteRam(ch, offset, data, true);
                        Send("OK\n");
                        return;
                    }

                case "reboot": lock (st.Gate) st.Reset(); Send("OK\n"); return;
                case "shutdown": Send("OK\n"); Console.WriteLine("shutdown: the board powers off"); Environment.Exit(0); return;

                default: Send("ERROR: unknown command " + verb + "\n"); return;
            }
        }

        // Test hook: addresses beyond the device's 15-bit SPI space answer with an ERROR line.
        bool SpiAddressBad(string addr)
        {
            if (Hex(addr) <= 0x7FFF) return false;
            Send("ERROR: SPI address 0x" + addr + " out of range\n");
            return true;
        }

        bool RamArgs(string[] a, out int ch, out long offset, out int count)
        {
            ch = int.Parse(a[0]); offset = long.Parse(a[1]); count = int.Parse(a[2]);
            if (ch < 1 || ch > 8) { Send("ERROR: invalid RAM channel " + ch + "\n"); return false; }
            if (offset < 0 || count < 0 || offset + count > BoardState.RamLimit)
            {
                Send("ERROR: RAM access outside the 128 MiB buffer\n");
                return false;
            }
            return true;
        }
    }
}
