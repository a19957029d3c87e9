// Stand-in for the evaluation board's command server (a device), not the real board.
// "runapifunction <name>[,args]": names are matched without regard to case. Functions with a
// binary transfer or board-level effect (capture, RAM, ARM memory, gain tables, ...) have a
// handler below; functions that answer values are described in ApiTable.cs; everything else is
// a setter or action and answers "OK\n". The name "stub_error" answers an ERROR line (test hook).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace BoardStub
{
    static class Api
    {
        sealed class Entry
        {
            public char Form;          // 'n' decimal, 'h' hex, 'x' 8-digit hex, 't' text
            public int Count;          // -1: as many values as were stored
            public string Setter;      // source function, or null
            public int RwIndex = -1;   // >= 0: rw-style function
            public int Keys, Skip;
            public bool MaskKeys;
            public string[] Defaults;
            public string Text;
        }

        static readonly Dictionary<string, Entry> table = ParseTable(ApiTable.Text);

        delegate void Handler(Session s, BoardState st, string[] a);
        static readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase)
        {
            // -- capture and transmit (channel ids: Rx1=1 Rx2=2 ObsRx1=3 Tx1=4 Tx2=5 Rx3=6 Rx4=7 ObsRx2=8)
            { "setRxCaptureBytes", (s, st, a) => { lock (st.Gate) st.CaptureBytes[int.Parse(a[0])] = int.Parse(a[1]); s.Send("OK\n"); } },
            { "captureRxData", (s, st, a) => { lock (st.Gate) st.Capture(); s.Send("OK\n"); } },
            // -- uploads whose length is echoed back as ",<len>\n"
            { "TALISE_loadArmFromBinary", (s, st, a) => Upload(s, st, "arm", int.Parse(a[0]), true) },
            { "TALISE_loadStreamFromBinary", (s, st, a) => Upload(s, st, "stream", int.Parse(a[0]), true) },
            { "mykonos_loadArmFromBinary", (s, st, a) => Upload(s, st, "arm", int.Parse(a[0]), true) },
            { "mykonos_loadArmConcurrent", (s, st, a) => Upload(s, st, "arm", int.Parse(a[0]), true) },
            { "MYKONOS_restoreDpdModel", (s, st, a) => Upload(s, st, "dpdmodel#" + a[0], int.Parse(a[1]), true) },
            // -- uploads acknowledged with OK, length from the command or fixed by the structure
            { "TALISE_programRxGainTable", (s, st, a) => Upload(s, st, "rxgaintable#" + a[2], int.Parse(a[0]) * int.Parse(a[1]), false) },
            { "TALISE_programOrxGainTable", (s, st, a) => Upload(s, st, "orxgaintable#" + a[2], int.Parse(a[0]) * int.Parse(a[1]), false) },
            { "TALISE_programDualBandLnaGainTable", (s, st, a) => Upload(s, st, "dualbandgaintable#" + a[2], int.Parse(a[0]) * int.Parse(a[1]), false) },
            { "initTDD", (s, st, a) => Upload(s, st, "tdd", int.Parse(a[1]), false) },
            { "TALISE_initAgcPeakRegisters", (s, st, a) => Upload(s, st, "agcpeak", 32, false) },
            { "TALISE_initAgcCtrlRegisters", (s, st, a) => Upload(s, st, "agcctrl", 22, false) },
            { "TALISE_initAgcPowerRegisters", (s, st, a) => Upload(s, st, "agcpower", 21, false) },
            { "MYKONOS_setRxGainCompensation", (s, st, a) => Upload(s, st, "rxgaincomp", 4, false) },
            { "MYKONOS_setObsRxGainCompensation", (s, st, a) => Upload(s, st, "obsrxgaincomp", 3, false) },
            { "MYKONOS_setFloatPointFrmt", (s, st, a) => Upload(s, st, "floatpointfrmt", 5, false) },
            { "TALISE_writeArmMem", WriteArmMem },
            { "MYKONOS_writeArmMem", WriteArmMem },
            { "TALISE_writeArmConfig", WriteArmConfig },
            { "MYKONOS_writeArmConfig", WriteArmConfig },
            // -- downloads: header line, raw bytes, OK
            { "TALISE_readArmMem", ReadArmMem },
            { "MYKONOS_readArmMem", ReadArmMem },
            { "TALISE_readArmConfig", (s, st, a) => Download(s, st, "armconfig#" + a[0], int.Parse(a[1]), int.Parse(a[2]), true) },
            { "MYKONOS_readArmConfig", (s, st, a) => Download(s, st, "armconfig#" + a[0], int.Parse(a[1]), int.Parse(a[2]), true) },
            { "mykonos_saveDpdModel", (s, st, a) => Download(s, st, "dpdmodel#" + a[0], 0, int.Parse(a[1]), true) },
            { "TALISE_getAgcCtrlRegisters", (s, st, a) => Download(s, st, "agcctrl", 0, 22, false) },
            { "TALISE_getAgcPeakRegisters", (s, st, a) => Download(s, st, "agcpeak", 0, 32, false) },
            { "TALISE_getAgcPowerRegisters", (s, st, a) => Download(s, st, "agcpower", 0, 21, false) },
            { "MYKONOS_getRxGainCompensation", (s, st, a) => Download(s, st, "rxgaincomp", 0, 4, false) },
            { "MYKONOS_getObsRxGainCompensation", (s, st, a) => Download(s, st, "obsrxgaincomp", 0, 3, false) },
            { "MYKONOS_getFloatPointFrmt", (s, st, a) => Download(s, st, "floatpointfrmt", 0, 5, false) },
            { "MYKONOS_framerGetPatternGen", FramerGetPatternGen },
            // -- small stateful answers
            { "TALISE_radioOn", (s, st, a) => { lock (st.Gate) st.RadioOn = true; s.Send("OK\n"); } },
            { "TALISE_radioOff", (s, st, a) => { lock (st.Gate) st.RadioOn = false; s.Send("OK\n"); } },
            { "TALISE_getRadioState", (s, st, a) => { lock (st.Gate) s.Send((st.RadioOn ? "3" : "2") + "\n"); } },   // ARM state: 3 radio on, 2 idle
            { "TALISE_getInitCalStatus", InitCalStatus },
            { "stub_error", (s, st, a) => s.Send("ERROR: stub_error test hook, the board reports a failure\n") },
        };

        public static void Run(Session s, BoardState st, string rest)
        {
            string[] parts = rest.Split(',');
            string name = parts[0].Trim();
            string key = name.ToLowerInvariant();
            string[] a = parts.Skip(1).Select(x => x.Trim()).ToArray();
            if (name.Length == 0) { s.Send("ERROR: runapifunction without a function name\n"); return; }

            Handler h;
            if (handlers.TryGetValue(name, out h)) h(s, st, a);
            else
            {
                string reply;
                lock (st.Gate) reply = Answer(st, key, a);
                s.Send(reply);
            }
            lock (st.Gate) st.Remember(key, a);
        }

        // ---- table-driven answers ----
        static string Answer(BoardState st, string key, string[] a)
        {
            Entry e;
            if (!table.TryGetValue(key, out e)) return "OK\n";

            string[] stored = null;
            string variant;
            if (e.RwIndex >= 0)
            {
                int i = e.RwIndex;
                if (a.Length > i && a[i] == "1") return "OK\n";   // write: remembered by Run
                string[] readKey = Slice(a, i + 1, e.Keys);
                var write = st.LastCall(key, c => c.Length > i && c[i] == "1" && Slice(c, i + 1, e.Keys).SequenceEqual(readKey));
                if (write != null) stored = write.Skip(i + 1 + e.Skip).ToArray();
                variant = string.Join(",", readKey);
            }
            else
            {
                if (e.Setter != null)
                {
                    var set = st.LastCall(e.Setter, c => KeysMatch(c, a, e.Keys, e.MaskKeys));
                    if (set != null) stored = set.Skip(e.Skip).ToArray();
                }
                variant = a.Length > 0 ? a[0] : "";
            }

            Entry v;
            if (table.TryGetValue(key + "#" + variant, out v)) e = new Entry { Form = v.Form, Count = v.Count, Defaults = v.Defaults, Text = v.Text };

            if (e.Form == 't') return string.Format(e.Text, a.Cast<object>().Concat(Enumerable.Repeat((object)"", 4)).ToArray()) + "\n";

            var values = new List<string>();
            int count = e.Count >= 0 ? e.Count : stored != null ? stored.Length : e.Defaults.Length;   // n*: as many as stored
            for (int j = 0; j < count; j++)
            {
                if (stored != null && j < stored.Length) values.Add(FromStored(stored[j], e.Form));
                else
                {
                    string d = j < e.Defaults.Length ? e.Defaults[j] : "0";
                    values.Add(e.Form == 'x' ? FromStored(d, 'x') : d);
                }
            }
            return string.Join(",", values) + "\n";
        }

        static string[] Slice(string[] a, int start, int count)
        {
            return Enumerable.Range(start, count).Select(i => i < a.Length ? a[i] : "").ToArray();
        }

        static bool KeysMatch(string[] setter, string[] getter, int keys, bool mask)
        {
            for (int i = 0; i < keys; i++)
            {
                string x = i < setter.Length ? setter[i] : "", y = i < getter.Length ? getter[i] : "";
                long lx, ly;
                if (x == y) continue;
                if (mask && long.TryParse(x, out lx) && long.TryParse(y, out ly) && (lx & ly) != 0) continue;
                return false;
            }
            return true;
        }

        static readonly Regex number = new Regex(@"^-?\d+(\.\d+)?$");

        // A value the client sent to a setter, in the form the getter's caller parses.
        static string FromStored(string value, char form)
        {
            long n;
            switch (form)
            {
                case 'h': return long.TryParse(value, out n) ? n.ToString("X") : "0";
                case 'x':
                    uint x;
                    return uint.TryParse(value, NumberStyles.HexNumber, null, out x) ? x.ToString("X8") : "00000000";
                default: return number.IsMatch(value) ? value : "0";
            }
        }

        static Dictionary<string, Entry> ParseTable(string text)
        {
            var result = new Dictionary<string, Entry>();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('|').Select(x => x.Trim()).ToArray();
                var e = new Entry { Form = f[1][0] };
                if (e.Form == 't') e.Text = f[3];
                else
                {
                    e.Count = e.Form == 'x' ? 1 : f[1] == "n*" ? -1 : int.Parse(f[1].Substring(1));
                    e.Defaults = f[3].Split(',').SelectMany(Expand).ToArray();
                }
                string[] src = f[2].Length == 0 ? new string[0] : f[2].Split('/');
                if (src.Length > 0 && src[0] == "rw")
                {
                    e.RwIndex = int.Parse(src[1]); e.Keys = int.Parse(src[2]); e.Skip = int.Parse(src[3]);
                }
                else if (src.Length > 0)
                {
                    e.Setter = src[0].ToLowerInvariant();
                    e.Keys = src.Length > 1 ? int.Parse(src[1]) : 0;
                    e.Skip = src.Length > 2 ? int.Parse(src[2]) : e.Keys;
                    e.MaskKeys = src.Length > 3 && src[3] == "m";
                }
                result[f[0].ToLowerInvariant()] = e;
            }
            return result;
        }

        static IEnumerable<string> Expand(string item)
        {
            int star = item.IndexOf('*');
            return star < 0 ? new[] { item.Trim() } : Enumerable.Repeat(item.Substring(0, star).Trim(), int.Parse(item.Substring(star + 1)));
        }

        // ---- binary transfers ----
        // Upload: acknowledge (",<len>\n" where the client checks the echo, else "OK\n"),
        // receive exactly len raw bytes, store them, answer "OK\n".
        static void Upload(Session s, BoardState st, string blob, int length, bool echoLength)
        {
            s.Send(echoLength ? "," + length + "\n" : "OK\n");
            byte[] data = s.ReceiveBinary(length);
            lock (st.Gate) { st.Blobs.Remove(blob); st.BlobWrite(blob, 0, data); }
            s.Send("OK\n");
        }

        // Download: a header line (",<n>\n", or the byte count alone where the client parses it
        // as a number), then n raw bytes, then "OK\n".
        static void Download(Session s, BoardState st, string blob, int offset, int length, bool commaHeader)
        {
            byte[] data;
            lock (st.Gate) data = st.Blob(blob, offset, length);
            s.Send((commaHeader ? "," : "") + length + "\n");
            s.SendBinary(data);
            s.Send("OK\n");
        }

        static void WriteArmMem(Session s, BoardState st, string[] a)
        {
            long address = long.Parse(a[0]);
            s.Send("OK\n");
            byte[] data = s.ReceiveBinary(int.Parse(a[1]));
            lock (st.Gate) for (int i = 0; i < data.Length; i++) st.ArmMemory[address + i] = data[i];
            s.Send("OK\n");
        }

        static void ReadArmMem(Session s, BoardState st, string[] a)
        {
            long address = long.Parse(a[0]);
            var data = new byte[int.Parse(a[1])];
            lock (st.Gate) for (int i = 0; i < data.Length; i++) { byte b; st.ArmMemory.TryGetValue(address + i, out b); data[i] = b; }
            s.Send("," + data.Length + "\n");
            s.SendBinary(data);
            s.Send("OK\n");
        }

        static void WriteArmConfig(Session s, BoardState st, string[] a)
        {
            s.Send("OK\n");
            byte[] data = s.ReceiveBinary(int.Parse(a[2]));
            lock (st.Gate) st.BlobWrite("armconfig#" + a[0], int.Parse(a[1]), data);
            s.Send("OK\n");
        }

        // 6 bytes: JESD core, 24-bit pattern (little-endian), enable, toggle, from framerSetPatternGen.
        static void FramerGetPatternGen(Session s, BoardState st, string[] a)
        {
            var data = new byte[6];
            lock (st.Gate)
            {
                var set = st.LastCall("mykonos_framersetpatterngen", c => c.Length > 0 && c[0] == a[0]);
                uint pattern = 0, core, enable = 0, toggle = 0;
                uint.TryParse(a[0], out core);
                if (set != null)
                {
                    if (set.Length > 1) uint.TryParse(set[1], out pattern);
                    if (set.Length > 2) uint.TryParse(set[2], out enable);
                    if (set.Length > 3) uint.TryParse(set[3], out toggle);
                }
                data[0] = (byte)core; data[1] = (byte)pattern; data[2] = (byte)(pattern >> 8); data[3] = (byte)(pattern >> 16);
                data[4] = (byte)enable; data[5] = (byte)toggle;
            }
            s.Send("6\n");
            s.SendBinary(data);
            s.Send("OK\n");
        }

        // calsSincePowerUp, calsLastRun, calsMinimum, initErrCal, initErrCode, message: the cals are
        // the mask of the last TALISE_runInitCals, all done without error.
        static void InitCalStatus(Session s, BoardState st, string[] a)
        {
            string mask;
            lock (st.Gate)
            {
                var run = st.LastCall("talise_runinitcals", c => true);
                mask = run != null && run.Length > 0 && number.IsMatch(run[0]) ? run[0] : "0";
            }
            s.Send(mask + "," + mask + "," + mask + ",0,0,No init cal failure\n");
        }
    }
}
