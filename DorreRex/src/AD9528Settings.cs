/*
 * Drives a clock device through text commands and holds its configuration. Each public method of
 * AD9528 checks hw.Connected, sends a command starting with "RunApiFunction ad9528_" through
 * hw.Query and throws when the reply is not the expected one. The nested settings classes keep the
 * configuration in five groups, and their ToString overrides emit it as one comma-separated list
 * of 115 numbers in a fixed order. initDeviceDataStructure sends that list when rw is 1 and
 * unpacks a returned list in the same order when rw is 0, so the serialization order, the
 * read-back order and MemberCount must change together. parseAd9528Profile fills the same settings
 * from a tagged, line-based profile text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace DorreRex
{
    /// <summary>
    /// Every device operation follows one pattern: throw "No Hardware Connection" when hw.Connected
    /// is false, otherwise issue one query and check the reply. Most checks compare the reply with
    /// the exact string "OK\n", so a reply such as "OK" without the newline, or with extra text,
    /// also throws. The nested types describe the configuration that initDeviceDataStructure(byte,
    /// AD9528Settings) exchanges with the device.
    /// </summary>
    public class AD9528
    {
        /// <summary>
        /// The only channel to the device; every method here goes through its Connected property
        /// and its Query call, which returns the reply as a string.
        /// </summary>
        private Zc706TcpipClient hw;
        /// <summary>
        /// Only stores the channel and builds a default configuration; it does not check the
        /// connection, so an instance can be created before the link is up.
        /// </summary>
        public AD9528(Zc706TcpipClient hw)
        {
            this.hw = hw;
            ad9528Settings = new AD9528Settings();
        }

        /// <summary>
        /// Starts with the defaults from each settings constructor. The device methods never read
        /// this property; callers pass a settings object to initDeviceDataStructure explicitly.
        /// </summary>
        public AD9528Settings ad9528Settings { get; set; }
        /// <summary>
        /// Checks the connection and then forwards the three frequencies unchanged to the
        /// three-argument initDeviceDataStructure, which repeats the check and does all of the
        /// work.
        /// </summary>
        public void initDeviceDataStructureFor9369CE02A(UInt32 vcxoFrequency_Hz, UInt32 refclkAFrequency_Hz, UInt32 outputDeviceClock_Hz)
        {
            if (hw.Connected)
            {
                initDeviceDataStructure(vcxoFrequency_Hz, refclkAFrequency_Hz, outputDeviceClock_Hz);
                return;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// Sends the three frequencies in the order VCXO, reference A, device clock, as decimal
        /// text after the function name. For example, 122880000, 30720000 and 245760000 produce
        /// "RunApiFunction ad9528_initDeviceDataStructure,122880000,30720000,245760000". The reply
        /// must be exactly "OK\n"; anything else raises an exception that carries the reply text.
        /// </summary>
        public void initDeviceDataStructure(UInt32 vcxoFrequency_Hz, UInt32 refclkAFrequency_Hz, UInt32 outputDeviceClock_Hz)
        {
            if (hw.Connected)
            {
                string ar1 = "RunApiFunction ad9528_initDeviceDataStructure,";
                ar1 += vcxoFrequency_Hz.ToString() + ",";
                ar1 += refclkAFrequency_Hz.ToString() + ",";
                ar1 += outputDeviceClock_Hz.ToString();
                // Echoes the full command to the console before it is sent, so the exact text is
                // visible even when the query fails.
                Console.WriteLine(ar1);
                string ret = hw.Query(ar1);
                if (ret != "OK\n"){ throw new Exception("ERROR during Ad9528_initDeviceDataStructureFor9369CE02A: " + ret); }
                return;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// The rw byte selects the direction. With 1 it writes the given settings to the device;
        /// with 0 it reads the device's values into the given object. Any other value sends "0"
        /// like a read but skips the unpacking, so nothing changes locally. The parameter hides the
        /// property of the same name, so a read fills the object passed in and not the
        /// ad9528Settings property, unless the caller passes that property.
        /// </summary>
        public void initDeviceDataStructure(byte rw, AD9528Settings ad9528Settings)
        {
            if (hw.Connected)
            {
                // "0" is both the default argument and the read request; only rw == 1 replaces it
                // with the serialized settings.
                string ar1 = "0";
                if (rw == 1)
                {
                    ar1 = rw.ToString() + ",";
                    ar1 += ad9528Settings.ToString();
                    // The 1024-character limit applies to the argument text only ("1," plus the
                    // 115 values), not to the "RunApiFunction ad9528_loadDeviceDataStructure,"
                    // prefix added below.
                    if (ar1.Length > 1024) { throw new Exception("ERROR during ad9528_loadDeviceDataStructure: Size of command outside boundary"); }
                }
                string ret = hw.Query("RunApiFunction ad9528_loadDeviceDataStructure," + ar1);
                // Unlike the other methods, success is not tested against "OK\n". Only a reply
                // containing "ERROR" is rejected, because a read returns data rather than an
                // acknowledgement.
                if (ret.Contains("ERROR")) { throw new Exception("ERROR during ad9528_loadDeviceDataStructure: " + ret); }
                if (rw == 0)
                {
                    // UInt32.Parse allows trailing white space by default, so a final newline on
                    // the last value still parses. A non-numeric piece throws FormatException, and
                    // a negative or too-large piece throws OverflowException.
                    List<UInt32> retList = ret.Split(',').Select(UInt32.Parse).ToList();
                    // The reply must carry exactly MemberCount values (115 by default). This
                    // guards the fixed index walk below against a reply with a different layout
                    // before any field is changed.
                    if (retList.Count != ad9528Settings.MemberCount)
                    { throw new Exception("ERROR during ad9528_loadDeviceDataStructure: Command Server returned incorrect member count"); }

                    // idx walks the list in the same order the ToString overrides write it: SPI
                    // (10 values), PLL1 (10), PLL2 (3), outputs (85) and SYSREF (7). Reordering
                    // fields on one side without the other silently swaps values. Convert.ToByte
                    // and Convert.ToUInt16 throw OverflowException when a value does not fit, for
                    // example 300 into a byte.
                    int idx = 0;
                    ad9528Settings.SpiSettings.ChipSelectIndex = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.WriteBitPolarity = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.LongInstructionWord = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.MsbFirst = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.Cpha = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.Cpol = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.EnSpiStreaming = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.AutoIncAddrUp = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.FourWireMode = Convert.ToByte(retList[idx++]);
                    ad9528Settings.SpiSettings.SpiClkFreq_Hz = Convert.ToUInt32(retList[idx++]);

                    ad9528Settings.Pll1Settings.RefAFrequency_Hz = Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.Pll1Settings.RefADivider = Convert.ToUInt16(retList[idx++]);
                    ad9528Settings.Pll1Settings.RefABufferCtrl = (AD9528.RefBuffer)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.Pll1Settings.RefBFrequency_Hz = Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.Pll1Settings.RefBDivider = Convert.ToUInt16(retList[idx++]);
                    ad9528Settings.Pll1Settings.RefBBufferCtrl = (AD9528.RefBuffer)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.Pll1Settings.VcxoFrequency_Hz = Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.Pll1Settings.VcxoBufferCtrl = (AD9528.RefBuffer)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.Pll1Settings.NDivider = Convert.ToUInt16(retList[idx++]);
                    ad9528Settings.Pll1Settings.BypassPll1 = Convert.ToByte(retList[idx++]);

                    ad9528Settings.Pll2Settings.RfDivider = Convert.ToByte(retList[idx++]);
                    ad9528Settings.Pll2Settings.N2Divider = Convert.ToByte(retList[idx++]);
                    ad9528Settings.Pll2Settings.TotalNDiv = Convert.ToByte(retList[idx++]);

                    ad9528Settings.OutputSettings.OutPowerDown = Convert.ToUInt16(retList[idx++]);
                    // Each of the six per-output arrays takes 14 consecutive values, so the output
                    // block spans 1 + 6 × 14 = 85 entries. Enum casts accept any number, so values
                    // outside the declared members are stored unchanged.
                    for (int i = 0; i < 14; i++) { ad9528Settings.OutputSettings.OutSource[i] = (AD9528.OutSourceSel)Convert.ToUInt32(retList[idx++]); }
                    for (int i = 0; i < 14; i++) { ad9528Settings.OutputSettings.OutBufferCtrl[i] = (AD9528.OutBufferControl)Convert.ToUInt32(retList[idx++]); }
                    for (int i = 0; i < 14; i++) { ad9528Settings.OutputSettings.OutTelritixDelay[i] = Convert.ToByte(retList[idx++]); }
                    for (int i = 0; i < 14; i++) { ad9528Settings.OutputSettings.OutDigitalDelay[i] = Convert.ToByte(retList[idx++]); }
                    for (int i = 0; i < 14; i++) { ad9528Settings.OutputSettings.OutChannelDiv[i] = Convert.ToByte(retList[idx++]); }
                    for (int i = 0; i < 14; i++) { ad9528Settings.OutputSettings.OutFrequency_Hz[i] = Convert.ToUInt32(retList[idx++]); }

                    ad9528Settings.SysrefSettings.SysrefRequestMethod = (AD9528.SysrefRequestMethod)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.SysrefSettings.SysrefSource = (AD9528.SysrefSourceSelection)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.SysrefSettings.SysrefPinEdgeMode = (AD9528.SysrefPinEdgeMode)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.SysrefSettings.SysrefPinBufferMode = (AD9528.RefBuffer)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.SysrefSettings.SysrefPatternMode = (AD9528.SysrefPatternMode)Convert.ToUInt32(retList[idx++]);
                    ad9528Settings.SysrefSettings.SysrefNshotMode = (AD9528.SysrefNshotMode)Convert.ToUInt32(retList[idx++]);
                    // This is the last entry, index 114 when MemberCount is 115, so idx is not
                    // advanced afterwards.
                    ad9528Settings.SysrefSettings.SysrefDivide = (UInt16)Convert.ToUInt16(retList[idx]);
                }
                return;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// Sends the parameterless initialize command and requires the exact reply "OK\n". It takes
        /// no settings, so any configuration the device should use has to be sent before this call.
        /// </summary>
        public void initialize()
        {
            if (hw.Connected)
            {
                string ret = hw.Query("RunApiFunction ad9528_initialize");
                if (ret != "OK\n") { throw new Exception("ERROR during ad9528_initialize: " + ret); }
                return;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// Returns the status byte reported by the device, parsed as hexadecimal text. A reply
        /// containing "ERROR" is turned into an exception about the reference clock or PLL lock
        /// instead of a status value.
        /// </summary>
        public byte readPllStatus()
        {
            byte ret = 0;
            if (hw.Connected)
            {
                try {
                    string r = hw.Query("RunApiFunction ad9528_readPllStatus");
                    if (r.Contains("ERROR")) { throw new Exception("AD9528 REFCLK not detected or PLLs not locked"); }
                    // NumberStyles.HexNumber accepts digits such as "3" or "1F" with surrounding
                    // white space but no "0x" prefix. A value above FF overflows the byte and
                    // throws.
                    ret = byte.Parse(r, System.Globalization.NumberStyles.HexNumber);
                }
                catch { throw; }
                return ret;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// Returns true only for the exact reply "OK\n" and false for any other reply, so a failed
        /// lock is reported through the return value rather than an exception. Exceptions raised by
        /// the query itself still reach the caller.
        /// </summary>
        public bool waitForPllLock()
        {
            if (hw.Connected)
            {
                try
                {
                    string r = hw.Query("RunApiFunction ad9528_waitForPllLock");
                    if (r == "OK\n") { return true; }
                    return false;
                }
                catch { throw; }
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// The mask is sent as uppercase hexadecimal without a prefix or leading zeros; for
        /// example, 4098 is sent as "1002" and 0xCFF5 as "CFF5".
        /// </summary>
        public void enableClockOutputs(UInt16 clockEnables)
        {
            if (hw.Connected)
            {
                string r = hw.Query("RunApiFunction ad9528_enableClockOutputs," + clockEnables.ToString("X"));
                if (r != "OK\n") { throw new Exception("ERROR during Ad9528_enableClockOutputs: " + r); }
                return;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// The flag becomes the argument 1 or 0 of the same command, and the reply must be exactly
        /// "OK\n".
        /// </summary>
        public void requestSysref(bool enableSysref)
        {
            if (hw.Connected)
            {
                string r = "";
                if (enableSysref) { r = hw.Query("RunApiFunction ad9528_requestSysref,1"); }
                else { r = hw.Query("RunApiFunction ad9528_requestSysref,0"); }
                if (r != "OK\n") { throw new Exception("ERROR during Ad9528_requestSysref: " + r); }
                return;
            }
            throw new Exception("No Hardware Connection");
        }
        /// <summary>
        /// Sends the reset command with no arguments and requires the exact reply "OK\n"; a failure
        /// raises an exception whose message text names ad9528_requestSysref.
        /// </summary>
        public void resetDevice()
        {
            if (hw.Connected)
            {
                string r = "";
                r = hw.Query("RunApiFunction ad9528_resetDevice");
                if (r != "OK\n") { throw new Exception("ERROR during Ad9528_requestSysref: " + r); }
                return;
            }
            throw new Exception("No Hardware Connection");
        }

        /// <summary>
        /// Ten SPI link parameters. Nine are byte flags or indices and the last is the SPI clock in
        /// hertz; they form the first 10 values of the serialized list.
        /// </summary>
        public class SpiSettings
        {
            public byte ChipSelectIndex { get; set; }
            public byte WriteBitPolarity { get; set; }
            public byte LongInstructionWord { get; set; }
            public byte MsbFirst { get; set; }
            public byte Cpha { get; set; }
            public byte Cpol { get; set; }
            public byte EnSpiStreaming { get; set; }
            public byte AutoIncAddrUp { get; set; }
            public byte FourWireMode { get; set; }
            public UInt32 SpiClkFreq_Hz { get; set; }

            /// <summary>
            /// Default link settings: chip select index 2, 25000000 Hz SPI clock, and 1 for long
            /// instruction word, MSB first, auto increment and four-wire mode.
            /// </summary>
            public SpiSettings()
            {
                ChipSelectIndex = 2;
                WriteBitPolarity = 0;
                LongInstructionWord = 1;
                MsbFirst = 1;
                Cpha = 0;
                Cpol = 0;
                EnSpiStreaming = 0;
                AutoIncAddrUp = 1;
                FourWireMode = 1;
                SpiClkFreq_Hz = 25000000;
            }

            /// <summary>
            /// Writes the 10 values comma-separated with no trailing comma, so the parent can join
            /// groups with a single comma. The defaults give "2,0,1,1,0,0,0,1,1,25000000".
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new StringBuilder();
                str.Append(ChipSelectIndex + ",");
                str.Append(WriteBitPolarity + ",");
                str.Append(LongInstructionWord + ",");
                str.Append(MsbFirst + ",");
                str.Append(Cpha + ",");
                str.Append(Cpol + ",");
                str.Append(EnSpiStreaming + ",");
                str.Append(AutoIncAddrUp + ",");
                str.Append(FourWireMode + ",");
                str.Append(SpiClkFreq_Hz);
                return str.ToString();
            }

            /// <summary>
            /// An overload taking SpiSettings, not an override of object.Equals, so collections and
            /// object.Equals still use reference equality. It returns false for null or a different
            /// runtime type and true for the same instance, then compares every property.
            /// </summary>
            public bool Equals(SpiSettings comp)
            {
                if (comp == null) { return false; }
                if (Object.ReferenceEquals(this, comp)) { return true; }
                if (this.GetType() != comp.GetType()) { return false; }
                if (ChipSelectIndex != comp.ChipSelectIndex) { return false; }
                if (WriteBitPolarity != comp.WriteBitPolarity) { return false; }
                if (LongInstructionWord != comp.LongInstructionWord) { return false; }
                if (MsbFirst != comp.MsbFirst) { return false; }
                if (Cpha != comp.Cpha) { return false; }
                if (Cpol != comp.Cpol) { return false; }
                if (EnSpiStreaming != comp.EnSpiStreaming) { return false; }
                if (AutoIncAddrUp != comp.AutoIncAddrUp) { return false; }
                if (FourWireMode != comp.FourWireMode) { return false; }
                if (SpiClkFreq_Hz != comp.SpiClkFreq_Hz) { return false; }
                return true;
            }
        }

        /// <summary>
        /// Ten first-loop values: frequency, divider and buffer mode for references A and B, the
        /// VCXO frequency and buffer mode, NDivider and BypassPll1. Buffer modes are serialized as
        /// their RefBuffer numbers.
        /// </summary>
        public class Pll1Settings
        {
            public UInt32 RefAFrequency_Hz { get; set; }
            public UInt16 RefADivider { get; set; }
            public AD9528.RefBuffer RefABufferCtrl { get; set; }
            public UInt32 RefBFrequency_Hz { get; set; }
            public UInt16 RefBDivider { get; set; }
            public AD9528.RefBuffer RefBBufferCtrl { get; set; }
            public UInt32 VcxoFrequency_Hz { get; set; }
            public AD9528.RefBuffer VcxoBufferCtrl { get; set; }
            public UInt16 NDivider { get; set; }
            public byte BypassPll1 { get; set; }


            /// <summary>
            /// Reference B defaults to 0 Hz with its buffer disabled, so only reference A and the
            /// VCXO are active in the default profile.
            /// </summary>
            public Pll1Settings()
            {
                RefAFrequency_Hz = 30720000;
                RefADivider = 1;
                RefABufferCtrl = AD9528.RefBuffer.Differential;
                RefBFrequency_Hz = 0;
                RefBDivider = 1;
                RefBBufferCtrl = AD9528.RefBuffer.Disabled;
                // 122880000 is 4 × 30720000, the same factor as the default NDivider, with
                // RefADivider at 1.
                VcxoFrequency_Hz = 122880000;
                VcxoBufferCtrl = AD9528.RefBuffer.NegSingleEnded;
                NDivider = 4;
                BypassPll1 = 0;
            }

            /// <summary>
            /// Enum values are cast to UInt32 so they are written as numbers rather than member
            /// names; for example, the default RefABufferCtrl Differential is written as 3.
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new StringBuilder();
                str.Append(RefAFrequency_Hz + ",");
                str.Append(RefADivider + ",");
                str.Append((UInt32)RefABufferCtrl + ",");
                str.Append(RefBFrequency_Hz + ",");
                str.Append(RefBDivider + ",");
                str.Append((UInt32)RefBBufferCtrl + ",");
                str.Append(VcxoFrequency_Hz + ",");
                str.Append((UInt32)VcxoBufferCtrl + ",");
                str.Append(NDivider + ",");
                str.Append(BypassPll1);
                return str.ToString();
            }

            /// <summary>
            /// Same pattern as the other Equals overloads. It compares the reference A and B, VCXO
            /// and NDivider properties one by one and returns at the first difference.
            /// </summary>
            public bool Equals(Pll1Settings comp)
            {
                if (comp == null) { return false; }
                if (Object.ReferenceEquals(this, comp)) { return true; }
                if (this.GetType() != comp.GetType()) { return false; }
                if (RefAFrequency_Hz != comp.RefAFrequency_Hz) { return false; }
                if (RefADivider != comp.RefADivider) { return false; }
                if (RefABufferCtrl != comp.RefABufferCtrl) { return false; }
                if (RefBFrequency_Hz != comp.RefBFrequency_Hz) { return false; }
                if (RefBDivider != comp.RefBDivider) { return false; }
                if (RefBBufferCtrl != comp.RefBBufferCtrl) { return false; }
                if (VcxoFrequency_Hz != comp.VcxoFrequency_Hz) { return false; }
                if (VcxoBufferCtrl != comp.VcxoBufferCtrl) { return false; }
                if (NDivider != comp.NDivider) { return false; }
                return true;
            }

        }

        /// <summary>
        /// Three second-loop dividers. TotalNDiv is stored as its own value and is not recomputed
        /// when RfDivider or N2Divider are changed later or read from a profile.
        /// </summary>
        public class Pll2Settings
        {
            public byte RfDivider { get; set; }
            public byte N2Divider { get; set; }
            public byte TotalNDiv { get; set; }

            public Pll2Settings()
            {
                RfDivider = 3;
                N2Divider = 10;
                // The product 3 × 10 = 30 fits in a byte. The cast keeps only the low eight bits,
                // so a product such as 26 × 10 = 260 would be stored as 4.
                TotalNDiv = (byte)(RfDivider * N2Divider);
            }

            /// <summary>
            /// Writes RfDivider, N2Divider and TotalNDiv, which is "3,10,30" for the defaults.
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new StringBuilder();
                str.Append(RfDivider + ",");
                str.Append(N2Divider + ",");
                str.Append(TotalNDiv);
                return str.ToString();
            }

            /// <summary>
            /// Compares all three dividers, including TotalNDiv, so two objects with equal
            /// RfDivider and N2Divider but different TotalNDiv values are not equal.
            /// </summary>
            public bool Equals(Pll2Settings comp)
            {
                if (comp == null) { return false; }
                if (Object.ReferenceEquals(this, comp)) { return true; }
                if (this.GetType() != comp.GetType()) { return false; }
                if (RfDivider != comp.RfDivider) { return false; }
                if (N2Divider != comp.N2Divider) { return false; }
                if (TotalNDiv != comp.TotalNDiv) { return false; }
                return true;
            }

        }

        /// <summary>
        /// Source choices for each output, serialized as the numbers shown. Values outside 0 to 3
        /// can still be stored, because the read-back and the profile parser cast numbers without
        /// checking them.
        /// </summary>
        public enum OutSourceSel
        {
            ChannelDiv = 0,
            Pll1Output = 1,
            Sysref = 2,
            InvPll1Output = 3
            /* Invalid = other values */
        } 
        /// <summary>
        /// Buffer modes for each output, serialized as 0 to 2. The zero-filled default array
        /// therefore means Lvds for every output.
        /// </summary>
        public enum OutBufferControl
        {
            Lvds = 0,
            LvdsBoost = 1,
            Hstl = 2,
            /* Invalid = other values */
            
        }
        /// <summary>
        /// Per-output configuration for 14 outputs: one power-down mask plus six parallel arrays
        /// indexed by output number. ToString, Equals and the read-back all assume exactly 14
        /// entries in each array, and a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public class OutputSettings
        {
            public UInt16 OutPowerDown { get; set; }
            public AD9528.OutSourceSel[] OutSource { get; set; }
            public AD9528.OutBufferControl[] OutBufferCtrl { get; set; }
            public byte[] OutTelritixDelay { get; set; }
            public byte[] OutDigitalDelay { get; set; }
            public byte[] OutChannelDiv { get; set; }
            public UInt32[] OutFrequency_Hz { get; set; }

            public OutputSettings() 
            { 
                // The 16-bit mask is sent as the single decimal value 53237, because ToString
                // appends the UInt16 in decimal.
                OutPowerDown = 0xCFF5;
                OutSource = new AD9528.OutSourceSel[] {
                    AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.Sysref,
                    AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv,
                    AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv, AD9528.OutSourceSel.ChannelDiv,
                    AD9528.OutSourceSel.Sysref, AD9528.OutSourceSel.ChannelDiv };
                // Buffer control, telritix delay and digital delay default to all zeros, which means
                // Lvds for buffer control.
                OutBufferCtrl = new AD9528.OutBufferControl[14];
                OutTelritixDelay = new byte[14];
                OutDigitalDelay = new byte[14];
                OutChannelDiv = new byte[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
                // The non-zero entries are outputs 1 and 13 at 245760000 Hz, which is twice the
                // default VCXO frequency, and outputs 3 and 12 at 120000 Hz, the two outputs whose
                // default source is Sysref.
                OutFrequency_Hz = new UInt32[] { 0, 245760000, 0, 120000, 0, 0, 0, 0, 0, 0, 0, 0, 120000, 245760000 };
            }

            /// <summary>
            /// Emits the mask and then each array in full, one array after another rather than
            /// interleaved per output: 1 + 14 × 6 = 85 values.
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new StringBuilder();
                str.Append(OutPowerDown + ",");
                uint i = 0;
                for(; i < 14; i++){ str.Append((UInt32)OutSource[i] + ","); }
                for(i = 0; i < 14; i++){ str.Append((UInt32)OutBufferCtrl[i] + ","); }
                for(i = 0; i < 14; i++){ str.Append((UInt32)OutTelritixDelay[i] + ","); }
                for(i = 0; i < 14; i++){ str.Append((UInt32)OutDigitalDelay[i] + ","); }
                for(i = 0; i < 14; i++){ str.Append((UInt32)OutChannelDiv[i] + ","); }
                // The final array stops one short so the last frequency is appended without a
                // trailing comma, keeping the separator rule the same as in the other groups.
                for(i = 0; i < 13; i++){ str.Append(OutFrequency_Hz[i] + ","); }
                str.Append(OutFrequency_Hz[i]);
                return str.ToString();
            }

            /// <summary>
            /// Compares the mask and then every element of all six arrays for indices 0 to 13, so
            /// both objects need arrays of at least 14 entries.
            /// </summary>
            public bool Equals(OutputSettings comp)
            {
                if (comp == null) { return false; }
                if (Object.ReferenceEquals(this, comp)) { return true; }
                if (this.GetType() != comp.GetType()) { return false; }
                if (OutPowerDown != comp.OutPowerDown) { return false; }
                for (int i = 0; i < 14; i++) { if (OutSource[i] != comp.OutSource[i]) { return false; } }
                for (int i = 0; i < 14; i++) { if (OutBufferCtrl[i] != comp.OutBufferCtrl[i]) { return false; } }
                for (int i = 0; i < 14; i++) { if (OutTelritixDelay[i] != comp.OutTelritixDelay[i]) { return false; } }
                for (int i = 0; i < 14; i++) { if (OutDigitalDelay[i] != comp.OutDigitalDelay[i]) { return false; } }
                for (int i = 0; i < 14; i++) { if (OutChannelDiv[i] != comp.OutChannelDiv[i]) { return false; } }
                for (int i = 0; i < 14; i++) { if (OutFrequency_Hz[i] != comp.OutFrequency_Hz[i]) { return false; } }
                return true;
            }
        }

        /// <summary>
        /// Serialized as 0 or 1; the default settings use Spi.
        /// </summary>
        public enum SysrefRequestMethod
        {
            Spi = 0,
            Pin = 1
        }
        public enum SysrefSourceSelection
        {
            External = 0,
            ExtResampled = 1,
            Internal = 2
        }
        public enum SysrefPinEdgeMode
        {
            LevelActiveHigh = 0,
            LevelActiveLow = 1,
            RisingEdge = 2,
            FallingEdge = 3
        }
        /// <summary>
        /// Shared by the reference A, reference B, VCXO and SYSREF pin buffer settings; each is
        /// serialized as 0 to 3.
        /// </summary>
        public enum RefBuffer
        {
            Disabled = 0,
            SingledEnded = 1,
            NegSingleEnded = 2,
            Differential = 3
        }
        public enum SysrefPatternMode
        {
            Nshot = 0,
            Continuous = 1,
            Prbs = 2,
            Stop = 3
        }
        /// <summary>
        /// The declared members skip the value 1; a value of 1 from the device or a profile is
        /// still stored, as an unnamed enum value.
        /// </summary>
        public enum SysrefNshotMode
        {
            OnePulse = 0,
            TwoPulses = 2,
            FourPulses = 3,
            SixPulses = 4,
            EightPulses = 5
        }

        /// <summary>
        /// Seven SYSREF values that form the final part of the serialized list: six enum selections
        /// followed by the divider.
        /// </summary>
        public class SysrefSettings
        {
            public AD9528.SysrefRequestMethod SysrefRequestMethod { get; set; }
            public AD9528.SysrefSourceSelection SysrefSource { get; set; }
            public AD9528.SysrefPinEdgeMode SysrefPinEdgeMode { get; set; }
            public AD9528.RefBuffer SysrefPinBufferMode { get; set; }
            public AD9528.SysrefPatternMode SysrefPatternMode { get; set; }
            public AD9528.SysrefNshotMode SysrefNshotMode { get; set; }
            public UInt16 SysrefDivide { get; set; }

            /// <summary>
            /// Default: the request comes over SPI from the internal source as one pulse in n-shot
            /// pattern mode, with the pin buffer disabled and a divider of 512.
            /// </summary>
            public SysrefSettings()
            {
                SysrefRequestMethod = SysrefRequestMethod.Spi;
                SysrefSource = SysrefSourceSelection.Internal;
                SysrefPinEdgeMode = SysrefPinEdgeMode.LevelActiveHigh;
                SysrefPinBufferMode = AD9528.RefBuffer.Disabled;
                SysrefPatternMode = SysrefPatternMode.Nshot;
                SysrefNshotMode = SysrefNshotMode.OnePulse;
                SysrefDivide = 512;
            }

            /// <summary>
            /// Casts each enum to UInt32 and ends with the divider, giving "0,2,0,0,0,0,512" for
            /// the defaults.
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new StringBuilder();
                str.Append((UInt32)SysrefRequestMethod + ",");
                str.Append((UInt32)SysrefSource + ",");
                str.Append((UInt32)SysrefPinEdgeMode + ",");
                str.Append((UInt32)SysrefPinBufferMode + ",");
                str.Append((UInt32)SysrefPatternMode + ",");
                str.Append((UInt32)SysrefNshotMode + ",");
                str.Append(SysrefDivide);
                return str.ToString();
            }

            /// <summary>
            /// Compares all seven properties with the same null, reference and exact-type checks as
            /// the other groups.
            /// </summary>
            public bool Equals(SysrefSettings comp)
            {
                if (comp == null) { return false; }
                if (Object.ReferenceEquals(this, comp)) { return true; }
                if (this.GetType() != comp.GetType()) { return false; }
                if (SysrefRequestMethod != comp.SysrefRequestMethod) { return false; }
                if (SysrefSource != comp.SysrefSource) { return false; }
                if (SysrefPinEdgeMode != comp.SysrefPinEdgeMode) { return false; }
                if (SysrefPinBufferMode != comp.SysrefPinBufferMode) { return false; }
                if (SysrefPatternMode != comp.SysrefPatternMode) { return false; }
                if (SysrefNshotMode != comp.SysrefNshotMode) { return false; }
                if (SysrefDivide != comp.SysrefDivide) { return false; }
                return true;
            }
        }


        /// <summary>
        /// The complete configuration. It joins the five groups in the order used by the device
        /// read-back, holds the expected value count and records whether a profile has been parsed.
        /// </summary>
        public class AD9528Settings
        {
            public AD9528.SpiSettings SpiSettings { get; set; }
            public AD9528.Pll1Settings Pll1Settings { get; set; }
            public AD9528.Pll2Settings Pll2Settings { get; set; }
            public AD9528.OutputSettings OutputSettings { get; set; }
            public AD9528.SysrefSettings SysrefSettings { get; set; }
            /// <summary>
            /// MemberCount relates to the number of data members of the configuration structure in file C.
            ///  It is used for consistency checking when loading/saving data of the C structure into C#.
            ///  MemberCount = 115 is expected for the current version of the API.
            /// </summary>
            public UInt32 MemberCount { get; set; }
            /// <summary>
            /// Becomes true only after parseAd9528Profile has counted exactly MemberCount values;
            /// the constructor sets it to false and no other code shown resets it.
            /// </summary>
            public bool ProfileLoaded { get; set; }

            /// <summary>
            /// Builds every group with its defaults. MemberCount 115 matches the group sizes: 10 +
            /// 10 + 3 + 85 + 7.
            /// </summary>
            public AD9528Settings()
            {
                SpiSettings = new AD9528.SpiSettings();
                Pll1Settings = new AD9528.Pll1Settings();
                Pll2Settings = new AD9528.Pll2Settings();
                OutputSettings = new AD9528.OutputSettings();
                SysrefSettings = new AD9528.SysrefSettings();
                MemberCount = 115;
                ProfileLoaded = false;
            }

            /// <summary>
            /// Equal only when all five groups are equal by their own Equals overloads. MemberCount
            /// and ProfileLoaded are not compared, so a parsed and an unparsed object with the same
            /// values are equal.
            /// </summary>
            public bool Equals(AD9528Settings comp)
            {
                if (comp == null) { return false; }
                if (Object.ReferenceEquals(this, comp)) { return true; }
                if (this.GetType() != comp.GetType()) { return false; }
                if (SpiSettings.Equals(comp.SpiSettings) && 
                    Pll1Settings.Equals(comp.Pll1Settings) && 
                    Pll2Settings.Equals(comp.Pll2Settings) && 
                    OutputSettings.Equals(comp.OutputSettings) &&
                    SysrefSettings.Equals(comp.SysrefSettings))
                { return true; }
                return false;
            }

            /// <summary>
            /// Joins the five group strings with single commas, giving 115 values in the exact
            /// order the read-back unpacks them. This string goes after "1," in a write, and
            /// ParseAd9528Profile's counter is checked against the same total.
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new StringBuilder();
                str.Append(SpiSettings.ToString() + ",");
                str.Append(Pll1Settings.ToString() + ",");
                str.Append(Pll2Settings.ToString() + ",");
                str.Append(OutputSettings.ToString() + ",");
                str.Append(SysrefSettings.ToString());
                return str.ToString();
            }

            /// <summary>
            /// Reads the text one line at a time as a flat state machine. A line holding a section
            /// tag only opens or closes that section, and any other line inside the device element
            /// is matched against the keys of every open section. Values are written into the
            /// current groups as soon as they are read, so a file that later fails the count check
            /// still leaves the settings partly changed. Exceptions from parsing propagate.
            /// </summary>
            public void parseAd9528Profile(StreamReader reader)
            {
                string line = string.Empty;
                bool AD9528Config = false;
                bool SpiSettingsReg = false;
                bool PllSettingsReg1 = false;
                bool PllSettingsReg2 = false;
                bool OutputSettingsReg = false;
                bool SysrefSettingsReg = false;
                bool OutSource = false;
                bool OutBufferCtrl = false;
                bool OutTelritixDelay = false;
                bool OutDigitalDelay = false;
                bool OutChannelDiv = false;
                bool OutFrequency_Hz = false;
                // tempInt32 is the shared output of every mykScanf call. arrayIndex is the write
                // position inside the currently open per-output array, and arrayCount counts each
                // accepted value, including array entries.
                uint tempInt32 = 0;
                uint arrayIndex = 0;
                uint arrayCount = 0;

                // Reading stops at the end of the stream or at the closing device tag, whichever
                // comes first. Lines after the closing tag are never read.
                while ((line = reader.ReadLine()) != null)
                {
                    // Skips blank lines, '#' comment lines, lines that start with a carriage
                    // return and lines that start with a NUL character. A line with leading spaces
                    // before '#' is not skipped.
                    if (line != null && line.Length != 0 && line[0] != '#' && line[0] != '\r' && line[0] != 0)
                    {
                        // The first line containing the opening device tag starts parsing. Lines
                        // before it, and section tags before it, match nothing because every later
                        // branch requires AD9528Config or a section flag.
                        if ((AD9528Config == false) && line.Contains("<raldaren_ad9528_Device_t"))
                        {
                            AD9528Config = true;
                            // Reads an id value into tempInt32, which is then only overwritten by
                            // the next matched key; the id is not stored anywhere.
                            mykScanf(line, @"id=", ref tempInt32);
                        }
                        else if ((AD9528Config == true) && line.Contains("</raldaren_ad9528_Device_t>")) { break; }
                        else if ((AD9528Config == true) && line.Contains("<spiSettings>")) { SpiSettingsReg = true; }
                        else if ((SpiSettingsReg == true) && line.Contains("</spiSettings>")) { SpiSettingsReg = false; }
                        else if ((AD9528Config == true) && line.Contains("<pll1Settings>")) { PllSettingsReg1 = true; }
                        else if ((PllSettingsReg1 == true) && line.Contains("</pll1Settings>")) { PllSettingsReg1 = false; }
                        else if ((AD9528Config == true) && line.Contains("<pll2Settings>")) { PllSettingsReg2 = true; }
                        else if ((PllSettingsReg2 == true) && line.Contains("</pll2Settings>")) { PllSettingsReg2 = false; }
                        else if ((AD9528Config == true) && line.Contains("<outputSettings>")) { OutputSettingsReg = true; }
                        else if ((OutputSettingsReg == true) && line.Contains("</outputSettings>")) { OutputSettingsReg = false; }
                        else if ((AD9528Config == true) && line.Contains("<sysrefSettings>")) { SysrefSettingsReg = true; }
                        else if ((SysrefSettingsReg == true) && line.Contains("</sysrefSettings>")) { SysrefSettingsReg = false; }
                        else if ((OutputSettingsReg == true) && line.Contains("<outSource>")) { OutSource = true; }
                        else if ((OutSource == true) && line.Contains("</outSource>")) { OutSource = false; arrayIndex = 0; }
                        else if ((OutputSettingsReg == true) && line.Contains("<outBufferCtrl>")) { OutBufferCtrl = true; }
                        else if ((OutBufferCtrl == true) && line.Contains("</outBufferCtrl>")) { OutBufferCtrl = false; arrayIndex = 0; }
                        else if ((OutputSettingsReg == true) && line.Contains("<outTelritixDelay>")) { OutTelritixDelay = true; }
                        else if ((OutTelritixDelay == true) && line.Contains("</outTelritixDelay>")) { OutTelritixDelay = false; arrayIndex = 0; }
                        else if ((OutputSettingsReg == true) && line.Contains("<outDigitalDelay>")) { OutDigitalDelay = true; }
                        else if ((OutDigitalDelay == true) && line.Contains("</outDigitalDelay>")) { OutDigitalDelay = false; arrayIndex = 0; }
                        else if ((OutputSettingsReg == true) && line.Contains("<outChannelDiv>")) { OutChannelDiv = true; }
                        else if ((OutChannelDiv == true) && line.Contains("</outChannelDiv>")) { OutChannelDiv = false; arrayIndex = 0; }
                        else if ((OutputSettingsReg == true) && line.Contains("<outFrequency_Hz>")) { OutFrequency_Hz = true; }
                        else if ((OutFrequency_Hz == true) && line.Contains("</outFrequency_Hz>")) { OutFrequency_Hz = false; arrayIndex = 0; }
                        else if (AD9528Config == true)
                        {
                            // Each key branch stores the value and jumps to the next line with
                            // continue, so one line supplies at most one value. Values are
                            // truncated by the casts, for example chipSelectIndex=258 is stored as
                            // 2.
                            if (SpiSettingsReg == true)
                            {
                                if (mykScanf(line, @"chipSelectIndex=", ref tempInt32))
                                {
                                    SpiSettings.ChipSelectIndex = (byte)tempInt32;
                                    // The counter is advanced once per accepted key, so a key
                                    // repeated in the file is counted twice and a missing key is
                                    // not counted. Either way the total can miss MemberCount and
                                    // cause the final check to throw.
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"writeBitPolarity=", ref tempInt32))
                                {
                                    SpiSettings.WriteBitPolarity = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"longInstructionWord=", ref tempInt32))
                                {
                                    SpiSettings.LongInstructionWord = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"MSBFirst=", ref tempInt32))
                                {
                                    SpiSettings.MsbFirst = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"CPHA=", ref tempInt32))
                                {
                                    SpiSettings.Cpha = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"CPOL=", ref tempInt32))
                                {
                                    SpiSettings.Cpol = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"enSpiStreaming=", ref tempInt32))
                                {
                                    SpiSettings.EnSpiStreaming = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"autoIncAddrUp=", ref tempInt32))
                                {
                                    SpiSettings.AutoIncAddrUp = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"fourWireMode=", ref tempInt32))
                                {
                                    SpiSettings.FourWireMode = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"spiClkFreq_Hz=", ref tempInt32))
                                {
                                    SpiSettings.SpiClkFreq_Hz = tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                            }
                            if (PllSettingsReg1 == true)
                            {
                                if (mykScanf(line, @"refA_Frequency_Hz=", ref tempInt32))
                                {
                                    Pll1Settings.RefAFrequency_Hz = tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"refA_Divider=", ref tempInt32))
                                {
                                    Pll1Settings.RefADivider = (UInt16)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"refA_bufferCtrl=", ref tempInt32))
                                {
                                    Pll1Settings.RefABufferCtrl = (RefBuffer)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"refB_Frequency_Hz=", ref tempInt32))
                                {
                                    Pll1Settings.RefBFrequency_Hz = tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"refB_Divider=", ref tempInt32))
                                {
                                    Pll1Settings.RefBDivider = (UInt16)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"refB_bufferCtrl=", ref tempInt32))
                                {
                                    Pll1Settings.RefBBufferCtrl = (RefBuffer)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"vcxo_Frequency_Hz=", ref tempInt32))
                                {
                                    Pll1Settings.VcxoFrequency_Hz = tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"vcxoBufferCtrl=", ref tempInt32))
                                {
                                    Pll1Settings.VcxoBufferCtrl = (RefBuffer)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"nDivider=", ref tempInt32))
                                {
                                    Pll1Settings.NDivider = (UInt16)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"bypassPll1=", ref tempInt32))
                                {
                                    Pll1Settings.BypassPll1 = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                            }
                            if (PllSettingsReg2 == true)
                            {
                                if (mykScanf(line, @"n2Divider=", ref tempInt32))
                                {
                                    Pll2Settings.N2Divider = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"totalNdiv=", ref tempInt32))
                                {
                                    Pll2Settings.TotalNDiv = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                if (mykScanf(line, @"rfDivider=", ref tempInt32))
                                {
                                    Pll2Settings.RfDivider = (byte)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                            }
                            // Inside the output section, outPowerDown is matched by key, while the
                            // arrays expect one bare number per line between their tags.
                            if (OutputSettingsReg == true)
                            {
                                if (mykScanf(line, @"outPowerDown=", ref tempInt32))
                                {
                                    OutputSettings.OutPowerDown = (UInt16)tempInt32;
                                    arrayCount++;
                                    continue;
                                }
                                else if (OutSource == true)
                                {
                                    // The whole line is parsed as the number, with surrounding
                                    // white space allowed, so a line like "2" works but "2 # note"
                                    // throws FormatException. A fifteenth entry before the closing
                                    // tag throws IndexOutOfRangeException because the arrays hold
                                    // 14; the closing tag resets arrayIndex to 0 for the next
                                    // array.
                                    OutputSettings.OutSource[arrayIndex++] = (OutSourceSel)UInt32.Parse(line);
                                    arrayCount++;
                                    continue;
                                }
                                else if (OutBufferCtrl == true)
                                {
                                    OutputSettings.OutBufferCtrl[arrayIndex++] = (OutBufferControl)UInt32.Parse(line);
                                    arrayCount++;
                                    continue;
                                }
                                else if (OutTelritixDelay == true)
                                {
                                    OutputSettings.OutTelritixDelay[arrayIndex++] = Byte.Parse(line);
                                    arrayCount++;
                                    continue;
                                }
                                else if (OutDigitalDelay == true)
                                {
                                    OutputSettings.OutDigitalDelay[arrayIndex++] = Byte.Parse(line);
                                    arrayCount++;
                                    continue;
                                }
                                else if (OutChannelDiv == true)
                                {
                                    OutputSettings.OutChannelDiv[arrayIndex++] = Byte.Parse(line);
                                    arrayCount++;
                                    continue;
                                }
                                else if (OutFrequency_Hz == true)
                                {
                                    OutputSettings.OutFrequency_Hz[arrayIndex++] = UInt32.Parse(line);
                                    arrayCount++;
                                    continue;
                                }
                            }
                            // These branches use else-if instead of continue; the effect is the
                            // same because nothing follows them in the loop body.
                            if (SysrefSettingsReg == true)
                            {
                                if (mykScanf(line, @"sysrefRequestMethod=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefRequestMethod = (SysrefRequestMethod)tempInt32;
                                    arrayCount++;
                                }
                                else if (mykScanf(line, @"sysrefSource=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefSource = (SysrefSourceSelection)tempInt32;
                                    arrayCount++;
                                }
                                else if (mykScanf(line, @"sysrefPinEdgeMode=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefPinEdgeMode = (SysrefPinEdgeMode)tempInt32;
                                    arrayCount++;
                                }
                                else if (mykScanf(line, @"sysrefPinBufferMode=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefPinBufferMode = (RefBuffer)tempInt32;
                                    arrayCount++;
                                }
                                else if (mykScanf(line, @"sysrefPatternMode=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefPatternMode = (SysrefPatternMode)tempInt32;
                                    arrayCount++;
                                }
                                else if (mykScanf(line, @"sysrefNshotMode=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefNshotMode = (SysrefNshotMode)tempInt32;
                                    arrayCount++;
                                }
                                else if (mykScanf(line, @"sysrefDivide=", ref tempInt32))
                                {
                                    SysrefSettings.SysrefDivide = (UInt16)tempInt32;
                                    arrayCount++;
                                }
                            }
                        }
                    }
                }
                // The check runs after the loop, so a stream that ends before the closing tag is
                // judged only by how many values were accepted. With the default MemberCount, all
                // 115 values must be present exactly once for ProfileLoaded to be set.
                if (arrayCount != MemberCount) { throw new Exception("AD9528 Configuration File is not formatted correctly"); }
                ProfileLoaded = true;
            }

            /// <summary>
            /// Finds the key text followed directly by one or more decimal digits anywhere in the
            /// line and returns the digits as a uint through d. On no match it returns false and
            /// leaves d unchanged. For example, key "spiClkFreq_Hz=" on "  spiClkFreq_Hz=25000000"
            /// sets d to 25000000.
            /// </summary>
            public static bool mykScanf(String s, String format, ref uint d)
            {
                // The key becomes part of the regular expression, so any regex metacharacter in it
                // would change the match; the keys used here contain only letters, digits,
                // underscores and '='. A hexadecimal value such as "=0x10" matches only its
                // leading "0".
                Regex re = new Regex(format + @"(?<format>\d+)");
                if (re.Match(s).Success)
                {
                    String semiResult = re.Match(s).Result("${format}");
                    // Parses the captured digits, so a value above 4294967295 throws
                    // OverflowException rather than returning false.
                    d = UInt32.Parse(semiResult);
                    return true;
                }
                return false;
            }
        }
    }
}
