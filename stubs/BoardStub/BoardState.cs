// Stand-in for the evaluation board's command server (a device), not the real board.
// The board's state: SPI and FPGA registers, sample RAM per FPGA channel, the arguments of past
// API calls (so getters answer what setters wrote) and binary blobs uploaded by the client.
// One instance is shared by all client connections; every access holds Gate.

using System;
using System.Collections.Generic;

namespace BoardStub
{
    sealed class BoardState
    {
        public readonly object Gate = new object();

        public const long RamLimit = 1L << 27;                  // 128 MiB per channel, as the client checks
        public static readonly int[] RxChannels = { 1, 2, 3, 6, 7, 8 }; // Rx1, Rx2, ObsRx1, Rx3, Rx4, ObsRx2
        const int HistoryPerFunction = 256;

        public int SpiChannel;
        readonly Dictionary<long, byte> spi = new Dictionary<long, byte>();          // (chip select, address)
        readonly Dictionary<uint, uint> fpga = new Dictionary<uint, uint>();
        readonly Dictionary<int, byte[]> ram = new Dictionary<int, byte[]>();
        readonly HashSet<int> ramWrittenByClient = new HashSet<int>();
        public readonly Dictionary<int, int> CaptureBytes = new Dictionary<int, int>();
        readonly Dictionary<string, List<string[]>> calls = new Dictionary<string, List<string[]>>();
        public readonly Dictionary<string, byte[]> Blobs = new Dictionary<string, byte[]>();
        public readonly Dictionary<long, byte> ArmMemory = new Dictionary<long, byte>();
        public bool RadioOn;

        public void Reset()
        {
            SpiChannel = 0;
            spi.Clear(); fpga.Clear(); ram.Clear(); ramWrittenByClient.Clear(); CaptureBytes.Clear();
            calls.Clear(); Blobs.Clear(); ArmMemory.Clear(); RadioOn = false;
        }

        // ---- registers ----
        public byte SpiGet(int addr) { byte v; return spi.TryGetValue(((long)SpiChannel << 16) | (uint)addr, out v) ? v : (byte)0; }
        public void SpiSet(int addr, byte v) { spi[((long)SpiChannel << 16) | (uint)addr] = v; }
        public uint FpgaGet(uint addr) { uint v; return fpga.TryGetValue(addr, out v) ? v : 0; }
        public void FpgaSet(uint addr, uint v) { fpga[addr] = v; }

        // ---- sample RAM (int16 little-endian samples, I/Q interleaved for Rx captures) ----
        public byte[] ReadRam(int ch, long offset, int count)
        {
            var result = new byte[count];
            byte[] mem;
            if (ram.TryGetValue(ch, out mem) && offset < mem.Length)
                Array.Copy(mem, offset, result, 0, (int)Math.Min(count, mem.Length - offset));
            return result;   // beyond what was written or captured reads as 0
        }

        public void WriteRam(int ch, long offset, byte[] data, bool byClient)
        {
            byte[] mem;
            ram.TryGetValue(ch, out mem);
            long end = offset + data.Length;
            if (mem == null || mem.Length < end)
            {
                var grown = new byte[end];
                if (mem != null) Array.Copy(mem, grown, mem.Length);
                mem = grown;
                ram[ch] = mem;
            }
            Array.Copy(data, 0, mem, offset, data.Length);
            if (byClient) ramWrittenByClient.Add(ch);
        }

        // captureRxData: each Rx channel given a capture length (setRxCaptureBytes) gets a fresh
        // capture, unless the client has written that channel's RAM itself (then it reads that back).
        public void Capture()
        {
            foreach (var kv in CaptureBytes)
            {
                if (Array.IndexOf(RxChannels, kv.Key) < 0 || ramWrittenByClient.Contains(kv.Key) || kv.Value <= 0) continue;
                ram[kv.Key] = Tone(kv.Value, kv.Key);
            }
        }

        // A complex tone at a fixed offset of fs/32 (fs/16 on the ObsRx channels), amplitude
        // -10 dBFS, as I/Q interleaved int16 little-endian samples.
        public static byte[] Tone(int bytes, int ch)
        {
            var data = new byte[bytes];
            double amplitude = 32767 * Math.Pow(10, -10 / 20.0);
            double cyclesPerSample = (ch == 3 || ch == 8) ? 1 / 16.0 : 1 / 32.0;
            for (int n = 0; n * 4 + 3 < bytes; n++)
            {
                double phase = 2 * Math.PI * cyclesPerSample * n;
                short i = (short)Math.Round(amplitude * Math.Cos(phase));
                short q = (short)Math.Round(amplitude * Math.Sin(phase));
                data[n * 4] = (byte)i; data[n * 4 + 1] = (byte)(i >> 8);
                data[n * 4 + 2] = (byte)q; data[n * 4 + 3] = (byte)(q >> 8);
            }
            return data;
        }

        // ---- API call history ----
        public void Remember(string function, string[] args)
        {
            List<string[]> list;
            if (!calls.TryGetValue(function, out list)) calls[function] = list = new List<string[]>();
            list.RemoveAll(a => string.Join(",", a) == string.Join(",", args));
            list.Add(args);
            if (list.Count > HistoryPerFunction) list.RemoveAt(0);
        }

        // The newest call of a function that satisfies match, or null.
        public string[] LastCall(string function, Func<string[], bool> match)
        {
            List<string[]> list;
            if (!calls.TryGetValue(function, out list)) return null;
            for (int i = list.Count - 1; i >= 0; i--)
                if (match(list[i])) return list[i];
            return null;
        }

        // ---- blobs (binary structures, ARM config objects, DPD models, ...) ----
        public byte[] Blob(string key, int offset, int size)
        {
            byte[] b;
            var result = new byte[size];
            if (Blobs.TryGetValue(key, out b) && offset < b.Length)
                Array.Copy(b, offset, result, 0, Math.Min(size, b.Length - offset));
            return result;
        }

        public void BlobWrite(string key, int offset, byte[] data)
        {
            byte[] b;
            Blobs.TryGetValue(key, out b);
            if (b == null || b.Length < offset + data.Length)
            {
                var grown = new byte[offset + data.Length];
                if (b != null) Array.Copy(b, grown, b.Length);
                b = grown;
            }
            Array.Copy(data, 0, b, offset, data.Length);
            Blobs[key] = b;
        }
    }
}
