/*
 * Wraps device configuration calls as text commands. Each public method checks that the shared
 * Zc706TcpipClient is connected and builds a comma-separated argument whose first field is the
 * direction. It then sends "runapifunction <function>,<args>" through Query and keeps the reply in
 * the shared resp field. On READ, most methods split the reply at commas, parse each field as an
 * unsigned integer and copy the values back into their ref parameters by position, so the field
 * order on both sides must match. FIR coefficients can come from a text file parsed between marker
 * lines, and several profile overloads append ADC data arrays to the same mykonos_init_profiles
 * command. Callers reach one shared instance through Instance, and no call order between the
 * methods is enforced here.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DorreRex
{
    public sealed partial class Mykonos
    {
        /// <summary>
        /// Created once by the static initializer. The private constructor stops other code from
        /// making a second instance, so every caller shares the same client and the same resp
        /// field.
        /// </summary>
        private static readonly Mykonos _instance = new Mykonos();

        /// <summary>
        /// Every API method tests hw.Connected first. When it is false, the method throws
        /// InvalidOperationException before building any command. All queries go through this one
        /// client.
        /// </summary>
        private Zc706TcpipClient hw;
        public static Mykonos Instance { get { return _instance; } }
        /// <summary>
        /// Public and assignable. The constructor sets it to the shared Dbg instance.
        /// </summary>
        public Dbg Debug;

        /// <summary>
        /// Holds the raw reply of the most recent query from any method, and each call overwrites
        /// it. Read paths parse it right after their own query.
        /// </summary>
        string resp = "";
        private const string ack = "OK" + "\n";    // TCP/IP aknowledge to CmdClientServer

        private Mykonos()
        {
            // Both references come from their singletons, so this instance shares them with any
            // other users rather than creating its own.
            hw = Zc706TcpipClient.Instance;
            Debug = Dbg.Instance;
        }

        // API Functions ////////////////////////////////

        public string init_firfilters(byte rw, FILTERNAME name, string fileName)
        {
            // On WRITE, loads a FIR filter from a text file; on READ, asks the device for a
            // filter. Either way it sends one mykonos_init_firfilters command. WRITE returns an
            // empty string and READ returns the raw reply. If rw matches neither direction, arg
            // stays empty and the command goes out with nothing after its comma.
            string filyName;
            string line = null;     // read "line" from the file
            List<string> lines = new List<string>(); // all the "lines" taken from the file
            int lines2process = 0;  // number of lines in the filter file
            int i = 0;              // loop counter
            string str = null;      // contains "All Tx coeffcients" title from filter file
            string stre = null;     // contains "All Tx coeffcients end" title from filter file
            string str2 = null;     // contains the filter gain title from the file
            List<int> Coeff = new List<int>();   // contains all the filter coeffcients
            sbyte FIRGain = 0;           // FIR gain value determined by what filter you choose
            if (hw.Connected)
            {
                string arg = "";
                if (rw == (byte)DIRECTION.WRITE)    // we want to WRITE the filter taken from the file
                {
                    filyName = fileName;                    // which filter we are using...
                    // Reads the whole file to count its lines; the parsing below reads it a second
                    // time through the StreamReader. A missing file throws here, before any
                    // command is sent.
                    lines2process = File.ReadAllLines(filyName).Length; // the number of lines in the filter file
                    // TX uses the TX markers. RX, ORX and SNIFFER use the RX markers. Any
                    // other name falls back to the TX markers.
                    if (name == FILTERNAME.TX) // if we want to use TX filter
                    {
                        str2 = "TXFIR_GAIN";
                        str = "TXFIR";  // these strings will help us parse through the *.m file and find the values we need for the fucntion call
                        stre = "TXFIR_END";
                    }
                    else if (name == FILTERNAME.RX)
                    {
                        str2 = "RXFIR_GAIN";
                        str = "RXFIR";
                        stre = "RXFIR_END";
                    }
                    else if (name == FILTERNAME.ORX || name == FILTERNAME.SNIFFER)
                    {
                        str2 = "RXFIR_GAIN";
                        str = "RXFIR";
                        stre = "RXFIR_END";
                    }
                    else
                    {
                        str2 = "TXFIR_GAIN";
                        str = "TXFIR";
                        stre = "TXFIR_END";
                    }

                    // Rereads the file line by line into lines. The using block closes the file
                    // before parsing starts, so a parse exception further down leaves no file
                    // open.
                    using (StreamReader reader = new StreamReader(filyName))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            lines.Add(line);    // put all the contents of the filter into a string list
                        }
                    }

                    // Scans from the first line until a line equals the start marker exactly.
                    // Leading or trailing spaces or extra text on that line keep it from matching.
                    // If no line matches, i runs past the end and lines[i] throws
                    // ArgumentOutOfRangeException.
                    while (!lines[i].Equals(str))     // parse through value until we reach the start of the filter data
                    {
                        // Any line before the start marker that contains the gain marker sets the
                        // gain. If several do, the last one wins; if none does, the gain stays 0.
                        if (lines[i].Contains(str2))
                        {
                            // Takes the text after the first '=' and keeps what comes before the
                            // first 'd'. For example, "TXFIR_GAIN=-6dB" gives "-6dB", then "-6",
                            // then -6. A line with no '=' throws on the [1] index, and a value
                            // outside -128 to 127 throws in sbyte.Parse.
                            FIRGain = sbyte.Parse(lines[i].Split(new char[] { '=' })[1].Split(new char[] { 'd' })[0]);    // get the filter gain value from the filter file
                        }
                        i++;
                    }

                    // Steps over the start-marker line itself, so coefficient parsing begins on
                    // the line after it.
                    i++;

                    // Every line between the markers must be a whole Int32. A blank line, a
                    // comment or a decimal such as 1.5 throws InvalidOperationException naming the
                    // file, and no command is sent. If the end marker is missing, indexing past
                    // the last line throws instead.
                    while (!lines[i].Equals(stre))     // parse through values and put all the coeffs into the coeffcient list
                    {
                        int tmp = 0;
                        if (Int32.TryParse(lines[i], out tmp))      // use this loop to check the validity of the coeffs
                        {
                            Coeff.Add(tmp);
                        }
                        else
                        {
                            throw new InvalidOperationException("Filter coeficientes not valid for " + filyName);
                        }
                        i++;
                    }

                    // The argument holds rw, the filter's enum number, the gain, the coefficient
                    // count, then the coefficients. The count is capped at 129 and the loop below
                    // uses the same cap, so count and list agree. With 150 coefficients, the count
                    // is 129 and only the first 129 values go out. With gain -6 and coefficients
                    // 10, -2, 7, the argument ends in -6,3,10,-2,7.
                    arg = rw.ToString() + "," + (int)name + "," + FIRGain + "," + System.Math.Min(129, Coeff.Count).ToString() + ",";

                    for (i = 0; i < System.Math.Min(129, Coeff.Count); i++)
                    {
                        arg = arg + Coeff[i];
                        // Adds a comma after every coefficient except the last. With no
                        // coefficients, the argument ends in the comma that follows the count.
                        if (i < System.Math.Min(129, Coeff.Count) - 1)
                        {
                            arg += ",";
                        }
                    }
                }
                else if (rw == (byte)DIRECTION.READ)   // if we want to READ settings
                {
                    // READ sends a literal 0 and the filter's number, with no file, gain or
                    // coefficients.
                    arg = "0," + ((byte)name);
                }

                resp = hw.Query("runapifunction mykonos_init_firfilters," + arg);
                // A reply containing ERROR, in either direction, becomes an Exception carrying the
                // reply text.
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.init_firfilters(): " + resp);
                }
                // WRITE returns an empty string even when the device replied with other text; only
                // READ hands the reply back.
                if (rw == (byte)DIRECTION.WRITE)
                {
                    return "";
                }
                else
                {
                    return resp;
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }


        /// <summary>
        /// Sends caller-supplied coefficients instead of reading a file. The argument layout (rw,
        /// filter number, gain, count, coefficients) and the reply handling match the file
        /// overload. The coefficient loop runs in both directions, so firData must hold at least
        /// min(129, numTaps) entries even on READ, or indexing throws.
        /// </summary>
        public string init_firfilters(byte rw, FILTERNAME name, Int16 gain, byte numTaps, Int16[] firData)
        {
            if (hw.Connected)
            {
                string arg = "0";
                int i = 0;

                arg = rw.ToString() + ",";
                // GetHashCode of a byte returns the byte's own value, so this appends the filter's
                // number just as an int cast would.
                arg += ((byte)name).GetHashCode() + ",";
                arg += gain + ",";
                arg += numTaps + ",";
                // For example, numTaps 3 and firData {5, -1, 5} end the argument with 3,5,-1,5.
                // With numTaps 0, no coefficients are added and the argument ends in the comma
                // after the count.
                for (i = 0; (i < System.Math.Min(129, (int)numTaps)); i++)                    // constructs the argument with all the FIR/FIR settings as well as
                {                                                                   // all the filter coefficients
                    arg += firData[i];
                    if (i < System.Math.Min(129, (int)numTaps) - 1)
                    {
                        arg += ",";
                    }
                }

                resp = hw.Query("runapifunction mykonos_init_firfilters," + arg);
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.init_firfilters(): " + resp);
                }
                if (rw == (byte)DIRECTION.WRITE)
                {
                    return "";
                }
                else
                {
                    return resp;
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads or writes the TX profile through mykonos_init_profiles, whose second field selects
        /// the profile type; TX uses 0. On WRITE the ref arguments are only sent. On READ they are
        /// overwritten from the reply in the order they are declared.
        /// </summary>
        public void init_txProfiles(byte rw, ref DACDIV txDACDiv, ref byte txFirInterpolation, ref byte thb1Interpolation, ref byte thb2Interpolation,
                                  ref byte txInputHbInterpolation, ref uint iqRate_kHz, ref uint primarySigBw_Hz, ref uint rfBandwidth_Hz,
                                  ref uint txDac3dBCorner_kHz, ref uint txBbf3dBCorner_kHz)
        {
            if (hw.Connected)
            {
                // READ sends only direction 0 and profile type 0.
                string arg = "0,0";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    // txDACDiv is an enum joined into a string. It is cast to int so its number,
                    // not its name text, is sent.
                    arg = rw.ToString() + ",0," + (int)txDACDiv + ","
                          + txFirInterpolation.ToString() + "," + thb1Interpolation.ToString() + "," + thb2Interpolation.ToString() + ","
                          + txInputHbInterpolation.ToString() + "," + iqRate_kHz.ToString() + "," + primarySigBw_Hz.ToString() + ","
                          + rfBandwidth_Hz.ToString() + "," + txDac3dBCorner_kHz.ToString() + "," + txBbf3dBCorner_kHz.ToString();
                }

                // There is no ERROR check here. On READ, an error reply fails in UInt32.Parse with
                // FormatException; on WRITE the reply is left in resp.
                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if (rw == (byte)DIRECTION.READ)
                {
                    // The reply must hold at least ten comma-separated unsigned integers; fewer
                    // throw ArgumentOutOfRangeException on indexing. A negative or non-numeric
                    // field throws during parsing.
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    // Fields map by position. Field 0 is cast back to DACDIV, fields 1 to 4 are
                    // narrowed to byte, and fields 5 to 9 stay uint.
                    txDACDiv = (DACDIV)data[0];
                    txFirInterpolation = (byte)data[1];
                    thb1Interpolation = (byte)data[2];
                    thb2Interpolation = (byte)data[3];
                    txInputHbInterpolation = (byte)data[4];
                    iqRate_kHz = data[5];
                    primarySigBw_Hz = data[6];
                    rfBandwidth_Hz = data[7];
                    txDac3dBCorner_kHz = data[8];
                    txBbf3dBCorner_kHz = data[9];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Builds the same WRITE command as init_txProfiles, but its parameters are passed by value
        /// and nothing is parsed. After a READ, the reply exists only in resp.
        /// </summary>
        public void init_txProfilesTest(byte rw, DACDIV txDACDiv, byte txFirInterpolation, byte thb1Interpolation, byte thb2Interpolation,
                                  byte txInputHbInterpolation, uint iqRate_kHz, uint primarySigBw_Hz, uint rfBandwidth_Hz,
                                  uint txDac3dBCorner_kHz, uint txBbf3dBCorner_kHz)
        {
            if (hw.Connected)
            {
                string arg = "0,0";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",0," + (int)txDACDiv + ","
                          + txFirInterpolation.ToString() + "," + thb1Interpolation.ToString() + "," + thb2Interpolation.ToString() + ","
                          + txInputHbInterpolation.ToString() + "," + iqRate_kHz.ToString() + "," + primarySigBw_Hz.ToString() + ","
                          + rfBandwidth_Hz.ToString() + "," + txDac3dBCorner_kHz.ToString() + "," + txBbf3dBCorner_kHz.ToString();
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// RX profile, type 1. WRITE puts 0,0 after the baseband corner, so the argument has twelve
        /// fields, the same count as the TX layout.
        /// </summary>
        public void init_rxProfiles(byte rw, ref byte adcDiv, ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte enHighRejDec5,
                                     ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz)
        {
            if (hw.Connected)
            {
                string arg = "0,1";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",1," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ","
                            + enHighRejDec5.ToString() + "," + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString() + ",0,0";
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if (rw == (byte)DIRECTION.READ)
                {
                    // Only the first eight reply fields are used, and any extra fields are
                    // ignored. The enable field at position 3 is read here, unlike in the
                    // observation and sniffer methods.
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    enHighRejDec5 = (byte)data[3];
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Same as the previous overload, except that WRITE appends every adcData value after the
        /// baseband corner instead of the two zero fields. On WRITE, a null adcData makes Count()
        /// throw ArgumentNullException; on READ the array is not touched.
        /// </summary>
        public void init_rxProfiles(byte rw, ref byte adcDiv, ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte enHighRejDec5,
                                     ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz,
                                     ref UInt16[] adcData)
        {
            if (hw.Connected)
            {
                var sb = new StringBuilder();
                string arg = "0,1";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",1," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ","
                            + enHighRejDec5.ToString() + "," + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString();

                    for (int i = 0; i < adcData.Count(); i++)
                    {
                        // Each value is preceded by a comma, so {10, 20} adds ",10,20" and an
                        // empty array adds nothing.
                        sb.Append("," + adcData[i]);
                    }
                    arg += sb.ToString();
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if (rw == (byte)DIRECTION.READ)
                {
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    enHighRejDec5 = (byte)data[3];
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Writes an RX, ORX or sniffer profile from a MykonosProfileData in a single command. The
        /// first field is a literal 1, and the reply is checked for ERROR but never parsed.
        /// </summary>
        public void init_rxProfiles(MykonosProfileData profile)
        {
            if (hw.Connected)
            {
                byte enHighRejDec5 = 0;
                var sb = new StringBuilder();
                string arg = "1,";

                // Profile type codes match the other overloads: RX 1, ORX 2, sniffer 3. Only RX
                // passes on its high-rejection setting; ORX and sniffer send 0 in that slot. Any
                // other type throws before a query is made.
                switch (profile.ProfileType)
                {
                    case MykonosProfileData.PROFILE_TYPE.ORX:
                        arg += "2,";
                        enHighRejDec5 = 0;
                        break;
                    case MykonosProfileData.PROFILE_TYPE.SNIFFER:
                        arg += "3,";
                        enHighRejDec5 = 0;
                        break;
                    case MykonosProfileData.PROFILE_TYPE.RX:    // RX 1
                        arg += "1,";
                        enHighRejDec5 = profile.EnableRxDec5HighRejection;
                        break;
                    default:
                        throw new Exception("Error in init_rxProfiles(): " + resp);
                }
                // adcDacDiv fills the slot the ref overloads call adcDiv, and Hb2Decimation fills
                // the slot they call rxDec5Decimation.
                arg += profile.adcDacDiv.ToString() + "," + profile.FirDecimation.ToString() + "," + profile.Hb2Decimation.ToString() + ","
                            + enHighRejDec5.ToString() + "," + profile.Hb1Decimation.ToString() + "," + profile.IqRate_kHz.ToString() + "," + profile.RfBw_Hz.ToString()
                            + "," + profile.BasebandFilter3dB_kHz.ToString();
                // ADCData values follow the baseband corner, then LpbkADC values if that array is
                // not null. A null ADCData throws ArgumentNullException from Count().
                for (int i = 0; i < profile.ADCData.Count(); i++)
                {
                    sb.Append("," + profile.ADCData[i]);
                }
                if (profile.LpbkADC != null)
                {
                    for (int i = 0; i < profile.LpbkADC.Count(); i++)
                    {
                        sb.Append("," + profile.LpbkADC[i]);
                    }
                }

                arg += sb.ToString();

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if(resp.Contains("ERROR"))
                {
                    throw new Exception("Error in init_rxProfiles(): " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Observation profile, type 2. On WRITE the high-rejection slot is always 0, and 0,0 pads
        /// the end as in the RX overload.
        /// </summary>
        public void init_obsProfiles(byte rw, ref byte adcDiv, ref byte rxFirDecimation, ref byte rxDec5Decimation,
                                     ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz)
        {
            if (hw.Connected)
            {
                string arg = "0,2";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",2," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ",0,"
                            + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString() + ",0,0";
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if (rw == (byte)DIRECTION.READ)
                {
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    // Reply field 3, the high-rejection slot, has no matching parameter and is
                    // skipped. The other fields keep the same positions as in the RX read.
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Like the previous overload, but WRITE appends adcData instead of the zero padding.
        /// adcData must not be null on WRITE.
        /// </summary>
        public void init_obsProfiles(byte rw, ref byte adcDiv, ref byte rxFirDecimation, ref byte rxDec5Decimation,
                                     ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz,
                                     ref UInt16[] adcData)
        {
            if (hw.Connected)
            {
                var sb = new StringBuilder();
                string arg = "0,2";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",2," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ",0,"
                            + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString();
                    for (int i = 0; i < adcData.Count(); i++)
                    {
                        sb.Append("," + adcData[i]);
                    }
                    arg += sb.ToString();
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);
                if (rw == (byte)DIRECTION.READ)
                {
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// On WRITE, appends lpbkAdcData after adcData. lpbkAdcData may be null and is then left
        /// out, but a null adcData throws.
        /// </summary>
        public void init_obsProfiles(byte rw, ref byte adcDiv, ref byte rxFirDecimation, ref byte rxDec5Decimation,
                                     ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz,
                                     ref UInt16[] adcData, ref UInt16[] lpbkAdcData)
        {
            if (hw.Connected)
            {
                var sb = new StringBuilder();
                string arg = "0,2";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",2," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ",0,"
                            + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString();
                    for (int i = 0; i < adcData.Count(); i++)
                    {
                        sb.Append("," + adcData[i]);
                    }
                    if (lpbkAdcData != null)
                    {
                        for (int i = 0; i < lpbkAdcData.Count(); i++)
                        {
                            sb.Append("," + lpbkAdcData[i]);
                        }
                    }
                    arg += sb.ToString();
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);
                if (rw == (byte)DIRECTION.READ)
                {
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sniffer profile, type 3. It uses the same field layout and reply mapping as the
        /// observation profile, including the fixed 0 in the high-rejection slot.
        /// </summary>
        public void init_snifferProfiles(byte rw, ref byte adcDiv,
                                         ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte rhb1Decimation,
                                         ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz)
        {
            if (hw.Connected)
            {
                string arg = "0,3";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",3," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ",0,"
                            + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString() + ",0,0";
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if (rw == (byte)DIRECTION.READ)
                {
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sniffer variant that, on WRITE, appends adcData after the baseband corner instead of the
        /// 0,0 padding.
        /// </summary>
        public void init_snifferProfiles(byte rw, ref byte adcDiv,
                                         ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte rhb1Decimation,
                                         ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz,
                                         ref UInt16[] adcData)
        {
            if (hw.Connected)
            {
                var sb = new StringBuilder();
                string arg = "0,3";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + ",3," + adcDiv.ToString() + "," + rxFirDecimation.ToString() + "," + rxDec5Decimation.ToString() + ",0,"
                            + rhb1Decimation.ToString() + "," + iqRate_kHz.ToString() + "," + rfBandwidth_Hz.ToString()
                            + "," + rxBbf3dBCorner_kHz.ToString();
                    for (int i = 0; i < adcData.Count(); i++)
                    {
                        sb.Append("," + adcData[i]);
                    }
                    arg += sb.ToString();
                }

                resp = hw.Query("runapifunction mykonos_init_profiles," + arg);

                if (rw == (byte)DIRECTION.READ)
                {
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();

                    adcDiv = (byte)data[0];
                    rxFirDecimation = (byte)data[1];
                    rxDec5Decimation = (byte)data[2];
                    rhb1Decimation = (byte)data[4];
                    iqRate_kHz = data[5];
                    rfBandwidth_Hz = data[6];
                    rxBbf3dBCorner_kHz = data[7];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Write-only form that forwards all sixteen values with DIRECTION.WRITE to the ref
        /// overload. The ref arguments point at this method's own parameters, so nothing the call
        /// assigns reaches the caller.
        /// </summary>
        public void init_armGpioStructure(byte useRx2EnablePin, byte useTx2EnablePin, byte txRxPinMode, byte orxPinMode, byte orxTriggerPin,
                                          byte orxMode2Pin, byte orxMode1Pin, byte orxMode0Pin, byte rx1EnableAck, byte rx2EnableAck,
                                          byte tx1EnableAck, byte tx2EnableAck, byte orx1EnableAck, byte orx2EnableAck, byte srxEnableAck,
                                          byte txObsSelect)
        {
            init_armGpioStructure((byte)DIRECTION.WRITE, ref useRx2EnablePin, ref useTx2EnablePin, ref txRxPinMode, ref orxPinMode,
                                ref orxTriggerPin, ref orxMode2Pin, ref orxMode1Pin, ref orxMode0Pin, ref rx1EnableAck, ref rx2EnableAck,
                                ref tx1EnableAck, ref tx2EnableAck, ref orx1EnableAck, ref orx2EnableAck, ref srxEnableAck, ref txObsSelect);

        }

        /// <summary>
        /// Reads or writes the ARM GPIO settings as sixteen fields after the direction, in
        /// declaration order. READ sends only 0.
        /// </summary>
        public void init_armGpioStructure(byte rw, ref byte useRx2EnablePin, ref byte useTx2EnablePin, ref byte txRxPinMode, ref byte orxPinMode,
                                          ref byte orxTriggerPin, ref byte orxMode2Pin, ref byte orxMode1Pin, ref byte orxMode0Pin, ref byte rx1EnableAck,
                                          ref byte rx2EnableAck, ref byte tx1EnableAck, ref byte tx2EnableAck, ref byte orx1EnableAck,
                                          ref byte orx2EnableAck, ref byte srxEnableAck, ref byte txObsSelect)
        {
            if (hw.Connected)
            {
                string arg = "0";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString()+ "," +
                        useRx2EnablePin + "," + useTx2EnablePin + "," + txRxPinMode + "," + orxPinMode + "," + orxTriggerPin + "," +
                        orxMode2Pin + "," + orxMode1Pin + "," + orxMode0Pin + "," + rx1EnableAck + "," + rx2EnableAck + "," +
                        tx1EnableAck + "," + tx2EnableAck + "," + orx1EnableAck + "," + orx2EnableAck + "," + srxEnableAck + "," +
                        txObsSelect;
                }

                // The command name is sent exactly as written, including its case.
                resp = hw.Query("runapifunction MYKONOS_init_armGpioStruct," + arg);

                // Here the ERROR check comes before parsing, so an error reply raises an Exception
                // with the reply text rather than a parse failure.
                if(resp.Contains("ERROR"))
                {
                    throw new Exception("Error in init_armGpioStructure(): " + resp);
                }

                if (rw == (byte)DIRECTION.READ)
                {
                    // The reply must hold at least sixteen fields. Convert.ToByte throws
                    // OverflowException for any field above 255.
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();
                    useRx2EnablePin = Convert.ToByte(data[0]);
                    useTx2EnablePin = Convert.ToByte(data[1]);
                    txRxPinMode = Convert.ToByte(data[2]);
                    orxPinMode = Convert.ToByte(data[3]);
                    orxTriggerPin = Convert.ToByte(data[4]);
                    orxMode2Pin = Convert.ToByte(data[5]);
                    orxMode1Pin = Convert.ToByte(data[6]);
                    orxMode0Pin = Convert.ToByte(data[7]);
                    rx1EnableAck = Convert.ToByte(data[8]);
                    rx2EnableAck = Convert.ToByte(data[9]);
                    tx1EnableAck = Convert.ToByte(data[10]);
                    tx2EnableAck = Convert.ToByte(data[11]);
                    orx1EnableAck = Convert.ToByte(data[12]);
                    orx2EnableAck = Convert.ToByte(data[13]);
                    srxEnableAck = Convert.ToByte(data[14]);
                    txObsSelect = Convert.ToByte(data[15]);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Write-only form that forwards all fourteen AGC values with DIRECTION.WRITE. As with the
        /// GPIO wrapper, the ref overload can change only this method's own copies.
        /// </summary>
        public void init_rxAgcStructure(byte agcRx1MaxGainIndex, byte agcRx1MinGainIndex,byte agcRx2MaxGainIndex, byte agcRx2MinGainIndex, 
                                        byte agcObsRxMaxGainIndex, byte agcObsRxMinGainIndex,byte agcObsRxSelect, byte agcPeakThresholdMode, 
                                        byte agcLowThsPreventGainIncrease, uint agcGainUpdateCounter, byte agcSlowLoopSettlingDelay, 
                                        byte agcPeakWaitTime, byte agcResetOnRxEnable, byte agcEnableSyncPulseForGainCounter)
        {
            init_rxAgcStructure((byte)DIRECTION.WRITE, ref agcRx1MaxGainIndex, ref agcRx1MinGainIndex, ref agcRx2MaxGainIndex,
                                ref agcRx2MinGainIndex, ref agcObsRxMaxGainIndex, ref agcObsRxMinGainIndex,
                                ref agcObsRxSelect, ref agcPeakThresholdMode, ref agcLowThsPreventGainIncrease,
                                ref agcGainUpdateCounter, ref agcSlowLoopSettlingDelay, ref agcPeakWaitTime,
                                ref agcResetOnRxEnable, ref agcEnableSyncPulseForGainCounter);
        }

        /// <summary>
        /// Reads or writes the RX AGC settings as fourteen fields after the direction.
        /// agcGainUpdateCounter is the only uint among them and is sent and read at full width.
        /// </summary>
        public void init_rxAgcStructure(byte rw, ref byte agcRx1MaxGainIndex, ref byte agcRx1MinGainIndex, ref byte agcRx2MaxGainIndex, ref byte agcRx2MinGainIndex,
                                        ref byte agcObsRxMaxGainIndex, ref byte agcObsRxMinGainIndex, ref byte agcObsRxSelect, ref byte agcPeakThresholdMode,
                                        ref byte agcLowThsPreventGainIncrease, ref uint agcGainUpdateCounter, ref byte agcSlowLoopSettlingDelay,
                                        ref byte agcPeakWaitTime, ref byte agcResetOnRxEnable, ref byte agcEnableSyncPulseForGainCounter)
        {
            if (hw.Connected)
            {
                string arg = "0";

                if (rw == (byte)DIRECTION.WRITE)
                {
                    arg = rw.ToString() + "," +
                        agcRx1MaxGainIndex + "," + agcRx1MinGainIndex + "," + agcRx2MaxGainIndex + "," + agcRx2MinGainIndex + "," +
                        agcObsRxMaxGainIndex + "," + agcObsRxMinGainIndex + "," + agcObsRxSelect + "," + agcPeakThresholdMode + "," + agcLowThsPreventGainIncrease + "," +
                        agcGainUpdateCounter + "," + agcSlowLoopSettlingDelay + "," + agcPeakWaitTime + "," + agcResetOnRxEnable + "," + agcEnableSyncPulseForGainCounter;
                }

                resp = hw.Query("runapifunction MYKONOS_init_rxAgcStruct," + arg);

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("Error in init_rxAgcStructure(): " + resp);
                }

                if (rw == (byte)DIRECTION.READ)
                {
                    // nCount walks the reply in order, so each assignment takes the next field,
                    // and reordering these lines changes which value each parameter receives. At
                    // least fourteen fields are needed.
                    int nCount = 0;
                    List<uint> data = resp.Split(new char[] { ',' }).Select(n => UInt32.Parse(n)).ToList();
                    agcRx1MaxGainIndex = Convert.ToByte(data[nCount++]);
                    agcRx1MinGainIndex = Convert.ToByte(data[nCount++]);
                    agcRx2MaxGainIndex = Convert.ToByte(data[nCount++]);
                    agcRx2MinGainIndex = Convert.ToByte(data[nCount++]);
                    agcObsRxMaxGainIndex = Convert.ToByte(data[nCount++]);
                    agcObsRxMinGainIndex = Convert.ToByte(data[nCount++]);
                    agcObsRxSelect = Convert.ToByte(data[nCount++]);
                    agcPeakThresholdMode = Convert.ToByte(data[nCount++]);
                    agcLowThsPreventGainIncrease = Convert.ToByte(data[nCount++]);
                    // This field stays a uint, so it bypasses the byte range check that
                    // Convert.ToByte applies to the other fields.
                    agcGainUpdateCounter = data[nCount++];
                    agcSlowLoopSettlingDelay = Convert.ToByte(data[nCount++]);
                    agcPeakWaitTime = Convert.ToByte(data[nCount++]);
                    agcResetOnRxEnable = Convert.ToByte(data[nCount++]);
                    agcEnableSyncPulseForGainCounter = Convert.ToByte(data[nCount++]);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Write-only form that forwards all twenty peak-AGC values with DIRECTION.WRITE to the ref
        /// overload of the same name. The caller's arguments are not changed.
        /// </summary>
        public void init_rxPeakAgcStructure(byte apdHighThresh, byte apdLowThresh, byte hb2HighThresh, byte hb2LowThresh, byte hb2VeryLowThresh, byte apdHighThreshExceededCnt,
                                            byte apdLowThreshExceededCnt, byte hb2HighThreshExceededCnt, byte hb2LowThreshExceededCnt, byte hb2VeryLowThreshExceededCnt,
                                            byte apdHighGainStepAttack, byte apdLowGainStepRecovery, byte hb2HighGainStepAttack, byte hb2LowGainStepRecovery, byte hb2VeryLowGainStepRecovery,
                                            byte apdFastAttack, byte hb2FastAttack, byte hb2OverloadDetectEnable, byte hb2OverloadDurationCnt, byte hb2OverloadThreshCnt)
        {
            init_rxPeakAgcStructure((byte)DIRECTION.WRITE, ref apdHighThresh, ref apdLowThresh, ref hb2HighThresh, ref hb2LowThresh, ref hb2VeryLowThresh, ref apdHighThreshExceededCnt,
                                    ref apdLowThreshExceededCnt, ref hb2HighThreshExceededCnt, ref hb2LowThreshExceededCnt, ref hb2VeryLowThreshExceededCnt,
                                    ref apdHighGainStepAttack, ref apdLowGainStepRecovery, ref hb2HighGainStepAttack, ref hb2LowGainStepRecovery, ref hb2VeryLowGainStepRecovery,
                                    ref apdFastAttack, ref hb2FastAttack, ref hb2OverloadDetectEnable, ref hb2OverloadDurationCnt, ref hb2OverloadThreshCnt);
        }
    }
}
