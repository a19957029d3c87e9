/*
 * Turns a line-oriented text profile into device settings, and pushes binary and configuration
 * data to connected hardware. The section parsers (clocks, Rx/ORx, Tx, loopback) share one
 * StreamReader and a ref line counter. Each one skips blank and '#' lines, matches keys with two
 * regex helpers that convert the captured digits through a TypeConverter, hands nested filter or
 * ADC blocks to parseFilter or parseADC, and stops at its closing tag. Those nested parsers also
 * write FIR taps and ADC coefficients to text files in the temp folder. A static method simulates
 * an Rx DDC chain in the frequency domain, and two hardware methods follow the logging mode in
 * dllScriptAction.
 */
using static DorreRex.LanlaNex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text.RegularExpressions;

namespace DorreRex
{
    /// <summary>
    /// Talise class.
    /// </summary>
    public sealed partial class Talise
    {
        /// <summary>
        /// Reads clock settings from the current reader position until a line containing
        /// "&lt;/clocks&gt;", storing each value found in the matching ref parameter. Parameters
        /// whose key never appears keep the caller's value, except clkPllVcoDiv. Returns true at
        /// the closing tag or at end of stream. Returns false as soon as a non-blank, non-comment
        /// line matches none of the expected keys, so any unknown entry inside the section stops
        /// the parse.
        /// </summary>
        private bool parseClocks(StreamReader reader, ref int lineRead, ref int deviceClk_kHz, ref int clkPllVcoFreq_kHz, ref int clkPllVcoDiv, ref HsDiv clkPllHsDiv)
        {
            string tempString = string.Empty;
            string thisline = string.Empty;
            int tempInt = 0;
            int tempInt2 = 0;

            // Assigned before the loop, so it is 2 even when the reader is already at end of
            // stream or the parse later returns false.
            clkPllVcoDiv = 2; // always 2

            // Each iteration consumes one line and bumps lineRead, which the caller's counter sees
            // through ref. Empty lines and lines starting with '#', carriage return or NUL are
            // counted but ignored.
            while ((tempString = reader.ReadLine()) != null)
            {
                lineRead++;
                if (tempString == null || tempString.Length == 0) continue;
                if (tempString[0] == '#') continue;
                if (tempString[0] == '\r') continue;
                if (tempString[0] == '\0') continue;

                // For "<deviceClock_kHz=245760>" the helper's regex backtracks so the group is
                // "245760". A value of one or two digits does not match, and such a line ends up
                // returning false below.
                if (ParseProfileLine<int>("<deviceClock_kHz=", tempString, out tempInt))
                {
                    deviceClk_kHz = tempInt;
                    continue;
                }

                if (ParseProfileLine<int>("<clkPllVcoFreq_kHz=", tempString, out tempInt2))
                {
                    clkPllVcoFreq_kHz = tempInt2;
                    continue;
                }

                if (tempString.Contains("<clkPllHsDiv="))
                {
                    // The HS divider may be fractional, so it is read by stripping the key and the
                    // '>' instead of using the integer helpers: "<clkPllHsDiv=2.5>" leaves "2.5".
                    string myStr = System.Text.RegularExpressions.Regex.Replace(tempString, "<clkPllHsDiv=", "");
                    double val = 0;
                    string sub = System.Text.RegularExpressions.Regex.Replace(myStr, ">", "").Trim();
                    // Echoes the extracted text to the console before conversion, so a value that
                    // then fails to parse is still printed.
                    Console.WriteLine(sub.ToString());
                    val = Convert.ToDouble(sub, System.Globalization.CultureInfo.InvariantCulture);

                    // Each accepted divider is matched within ±0.01, so 2.5 or 2.505 map to
                    // HsDiv2p5, while 3.5 matches no window and throws below.
                    if ((val > 1.99) & (val < 2.01))
                    {
                        clkPllHsDiv = HsDiv.HsDiv2;
                    }
                    else if ((val > 2.49) & (val < 2.51))
                    {
                        clkPllHsDiv = HsDiv.HsDiv2p5;
                    }
                    else if ((val > 2.99) & (val < 3.01))
                    {
                        clkPllHsDiv = HsDiv.HsDiv3;
                    }
                    else if ((val > 3.99) & (val < 4.01))
                    {
                        clkPllHsDiv = HsDiv.HsDiv4;
                    }
                    else if ((val > 4.99) & (val < 5.01))
                    {
                        clkPllHsDiv = HsDiv.HsDiv5;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("Invalid Talise Profile CLKPLL HS Divider: " + val);
                    }

                    continue;
                }

                // Every recognised key ends in continue, so reaching this test means the line is
                // unknown. The closing tag leaves the loop with true; anything else fails the
                // section.
                if (tempString.Contains("</clocks>"))
                {
                    break;
                }
                else
                {
                    return false;
                }

            }
            // Also reached when the stream runs out before "</clocks>", which the caller cannot
            // tell apart from a complete section.
            return true;
        }

        /// <summary>
        ///  parse different profile data values and store it in a vector and return it
        /// </summary>
        /// <typeparam name="T">parameter.</typeparam>
        /// <param name="key">parameter.</param>
        /// <param name="text">parameter.</param>
        /// <param name="result">parameter.</param>
        private bool ParseProfileLine<T>(string key, string text, out T result)
        {
            // The key is used as a regex pattern unescaped, followed by "(\d+.\d)" where '.'
            // matches any character. Match searches anywhere in the line, so leading whitespace is
            // allowed. The capture needs at least three characters: "<rxOutputRate_kHz=245760>"
            // yields "245760", "<x=12.5>" yields "12.5", and "<x=7>" does not match.
            Regex profileRegex = new Regex(key + @"(\d+.\d)");
            Match m = profileRegex.Match(text);
            bool returnVal = false;

            string dataString = string.Empty;
            // result is set to default(T) first because an out parameter must be assigned on every
            // path, including the no-match return.
            result = default(T);

            if (m.Success)
            {
                dataString = m.Groups[1].Value;
            }
            else
            {
                return returnVal; // failed to parse
            }

            // The captured text is turned into T by the TypeDescriptor converter for that type.
            // Text such as "12.5" for uint, or a value too large for T, is left to the converter,
            // which can throw instead of returning false.
            TypeConverter conv = TypeDescriptor.GetConverter(typeof(T));
            if (conv != null)
            {
                // Cast ConvertFromString(string text) :
                //  the return value to T
                result = (T)conv.ConvertFromString(dataString);
                returnVal = true;
            }

            return returnVal;

        }

        /// <summary>
        /// Works like ParseProfileLine, but the pattern is "(\d+)", so single-digit values match:
        /// "&lt;rxFirDecimation=2&gt;" gives 2. A minus sign right after the key stops the match. A
        /// value beyond T's range, such as 300 for byte, is left to the converter.
        /// </summary>
        private bool ParseProfileLineShort<T>(string key, string text, out T result)
        {
            Regex profileRegex = new Regex(key + @"(\d+)");
            Match m = profileRegex.Match(text);
            bool returnVal = false;

            string dataString = string.Empty;
            result = default(T);

            if (m.Success)
            {
                dataString = m.Groups[1].Value;
            }
            else
            {
                return returnVal; // failed to parse
            }

            TypeConverter conv = TypeDescriptor.GetConverter(typeof(T));
            if (conv != null)
            {
                // Cast ConvertFromString(string text) :
                //  the return value to T
                result = (T)conv.ConvertFromString(dataString);
                returnVal = true;
            }

            return returnVal;

        }

        /// <summary>
        ///  Parses the Rx or ORx profile settings and stores them in the profile.
        /// </summary>
        /// <param name="reader">a stream reader for the file in question.</param>
        /// <param name="lineRead">current line number of file.</param>
        /// <param name="Profile">profile object used for carrying the parsed profile data.</param>
        /// <returns>True if successful, otherwise false</returns>
        private bool parseRxProfile(StreamReader reader, ref int lineRead, TaliseProfileData Profile)
        {
            string tempString = string.Empty;
            string thisline = string.Empty;
            byte tempUInt8 = 0;
            byte tempRxFirDecimation = 0;
            byte tempRxDec5Decimation = 0;
            byte tempRhb1Decimation = 0;
            byte tempRxDdcMode = 0;
            uint tempRxOutputRate_kHz = 0;
            uint tempRfBandwidth_Hz = 0;
            uint temprxBbf3dBCorner_kHz = 0;

            // A Tx profile is refused with an exception, not a false return.
            if (Profile.ProfileType == TaliseProfileData.ProfileTypes.Tx)
            {
                throw new FormatException("Invalid profile passed");
            }
            while ((tempString = reader.ReadLine()) != null)
            {
                lineRead++;
                if (tempString == null || tempString.Length == 0) continue;
                if (tempString[0] == '#') continue;
                if (tempString[0] == '\r') continue;
                if (tempString[0] == '\0') continue;

                // Integer-only fields use ParseProfileLineShort. Rates and bandwidths use
                // ParseProfileLine, so their values need at least three characters to match.
                if (ParseProfileLineShort<byte>("<rxFirDecimation=", tempString, out tempRxFirDecimation))
                {
                    Profile.FirDecimation = tempRxFirDecimation;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<rxDec5Decimation=", tempString, out tempRxDec5Decimation))
                {
                    Profile.Dec5Int5 = tempRxDec5Decimation;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<rhb1Decimation=", tempString, out tempRhb1Decimation))
                {
                    Profile.Hb1Decimation = tempRhb1Decimation;
                    continue;
                }

                // Match searches the whole line, but "<orxOutputRate_kHz=" does not contain
                // "<rxOutputRate_kHz=" because of the 'o' after '<'. The two keys therefore never
                // catch each other's lines; the same holds for the two DDC mode keys.
                if (ParseProfileLine<uint>("<rxOutputRate_kHz=", tempString, out tempRxOutputRate_kHz))
                {
                    Profile.IqRate_kHz = tempRxOutputRate_kHz;
                    continue;
                }

                if (ParseProfileLine<uint>("<orxOutputRate_kHz=", tempString, out tempRxOutputRate_kHz))
                {
                    Profile.IqRate_kHz = tempRxOutputRate_kHz;
                    continue;
                }

                // Rx profiles carry a single RF bandwidth, so it is copied into both
                // PrimarySigBw_Hz and RfBw_Hz; parseTxProfile reads these from separate keys.
                if (ParseProfileLine<uint>("<rfBandwidth_Hz=", tempString, out tempRfBandwidth_Hz))
                {
                    Profile.PrimarySigBw_Hz = tempRfBandwidth_Hz;
                    Profile.RfBw_Hz = tempRfBandwidth_Hz;
                    continue;
                }

                if (ParseProfileLine<uint>("<rxBbf3dBCorner_kHz=", tempString, out temprxBbf3dBCorner_kHz))
                {
                    Profile.BaseBandFilter3dB_kHz = temprxBbf3dBCorner_kHz;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<rxDdcMode=", tempString, out tempRxDdcMode))
                {
                    Profile.DdcMode = tempRxDdcMode;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<orxDdcMode=", tempString, out tempRxDdcMode))
                {
                    Profile.DdcMode = tempRxDdcMode;
                    continue;
                }

                // Any nonzero value enables stitching, so 1 and 2 both give true.
                if (ParseProfileLineShort<byte>("<enAdcStitching=", tempString, out tempUInt8))
                {
                    if (tempUInt8 == 0)
                    {
                        Profile.AdcStitchingEnabled = false;
                    }
                    else
                    {
                        Profile.AdcStitchingEnabled = true;
                    }
                    continue;
                }

                // The nested parsers read from the same reader and advance the same lineRead. On
                // return, this loop continues with the line after that block's closing tag.
                if (tempString.Contains("<filter"))
                {
                    if (!parseFilter(reader, tempString, ref lineRead, Profile))
                    {
                        return false;
                    }
                    continue;
                }
                else if (tempString.Contains("<rxAdcProfile") || tempString.Contains("<orxLowPassAdcProfile") || tempString.Contains("<orxBandPassAdcProfile") || tempString.Contains("<orxMergeFilter") || tempString.Contains("<lpbkAdcProfile"))
                {
                    if (!parseADC(reader, tempString, ref lineRead, Profile))
                    {
                        return false;
                    }
                    continue;
                }

                // Checked after the key tests, so a line holding both a key and a closing tag is
                // handled as the key and the section continues.
                if (tempString.Contains("</rx>") || tempString.Contains("</obsRx>"))
                {
                    break;
                }

            }
            return true;
        }

        /// <summary>
        /// parse FIR filter information and store it in the profile.
        /// </summary>
        /// <param name="reader">a stream reader for the file in question.</param>
        /// <param name="Profile">profile object used for carrying the desired frequency profile.</param>
        /// <returns>True if successful, otherwise false</returns>
        private bool parseFilter(StreamReader reader, string prevLine, ref int lineRead, TaliseProfileData Profile)
        {
            string tempString = string.Empty;
            string thisline = string.Empty;

            short tempCoefficient = 0;
            List<short> coefficients = new List<short>();
            short gain = 0;
            byte numCoefs = 0;

            // The header is read by string replacement. For "<filter FIR gain_dB=-6
            // numFirCoefs=48>" the replacements give "-6 ,48", and splitting on ',' yields "-6 "
            // and "48". TryParse accepts the trailing space, so gain is -6 and numCoefs is 48. A
            // header without this exact prefix leaves both at 0, so only an immediate "</filter>"
            // succeeds.
            if (prevLine.Contains("<filter FIR gain_dB="))
            {
                string str3 = Regex.Replace(prevLine, "numFirCoefs=", ",");
                string str2 = Regex.Replace(str3, "<filter FIR gain_dB=", "");
                string str1 = Regex.Replace(str2, ">", "");
                string[] strings = str1.Split(',');

                if (short.TryParse(strings[0], out gain) == false)
                {
                    throw new FormatException("Error in Filter gain in profile line " + lineRead.ToString());
                }
                // numCoefs is a byte, so a header count above 255 fails TryParse and throws here.
                if (byte.TryParse(strings[1], out numCoefs) == false)
                {
                    throw new FormatException("Error in Filter numtaps in profile line " + lineRead.ToString());
                }
            }
            while ((tempString = reader.ReadLine()) != null)
            {
                lineRead++;
                if (tempString == null || tempString.Length == 0) continue;
                if (tempString[0] == '#') continue;
                if (tempString[0] == '\r') continue;
                if (tempString[0] == '\0') continue;

                // The closing tag is only honoured once numCoefs taps are collected. An early
                // "</filter>" falls through to the tap parse below and throws a FormatException.
                if (tempString.Contains("</filter>") && coefficients.Count >= numCoefs)
                {
                    //write taps to temp dir
                    string tempPath = System.IO.Path.GetTempPath();

                    // Rx and ORx write the same RXFIR_GAIN/RXFIR/RXFIR_END layout to different
                    // files, while Tx uses TX names; any other profile type writes nothing. Each
                    // file is overwritten. For gain -6 and taps 1, -2 the file reads
                    // "RXFIR_GAIN=-6dB", an empty line, "RXFIR", "1", "-2", "RXFIR_END".
                    if (Profile.ProfileType == TaliseProfileData.ProfileTypes.Rx)
                    {
                        // The name is appended with a leading backslash to whatever
                        // Path.GetTempPath returns, whereas parseADC builds its paths with
                        // Path.Combine.
                        tempPath += "\\RX_FIR.txt";

                        using (StreamWriter writer = new StreamWriter(tempPath, false))
                        {
                            string firGain = "RXFIR_GAIN=" + gain + "dB";
                            writer.WriteLine(firGain);
                            writer.WriteLine("\nRXFIR");
                            // The list never holds more than numCoefs taps here, since an extra
                            // tap line makes the method return false before the closing tag is
                            // reached.
                            for (int loop = 0; loop < numCoefs; loop++)
                            {
                                writer.WriteLine((Int32)coefficients[loop]);
                            }
                            writer.WriteLine("RXFIR_END");
                        }
                    }
                    else if (Profile.ProfileType == TaliseProfileData.ProfileTypes.ORx)
                    {
                        tempPath += "\\ORX_FIR.txt";

                        using (StreamWriter writer = new StreamWriter(tempPath, false))
                        {
                            string firGain = "RXFIR_GAIN=" + gain + "dB";
                            writer.WriteLine(firGain);
                            writer.WriteLine("\nRXFIR");
                            for (int loop = 0; loop < numCoefs; loop++)
                            {
                                writer.WriteLine((Int32)coefficients[loop]);
                            }
                            writer.WriteLine("RXFIR_END");
                        }
                    }
                    else if (Profile.ProfileType == TaliseProfileData.ProfileTypes.Tx)
                    {
                        tempPath += "\\TX_FIR.txt";

                        using (StreamWriter writer = new StreamWriter(tempPath, false))
                        {
                            string firGain = "TXFIR_GAIN=" + gain + "dB";
                            writer.WriteLine(firGain);
                            writer.WriteLine("\nTXFIR");
                            for (int loop = 0; loop < numCoefs; loop++)
                            {
                                writer.WriteLine((Int32)coefficients[loop]);
                            }
                            writer.WriteLine("TXFIR_END");
                        }
                    }

                    break;
                }

                // Tap lines are parsed as signed 16-bit integers. Surrounding spaces are accepted
                // by TryParse; any other text throws with the current line number.
                if (coefficients.Count < numCoefs)
                {
                    if (short.TryParse(tempString, out tempCoefficient) == false)
                    {
                        throw new FormatException("Error in Filter taps line " + lineRead.ToString());
                    }
                    coefficients.Add(tempCoefficient);
                }
                else
                {
                    // A non-closing line after all taps are read fails the filter. parseRxProfile
                    // passes this false on, while parseTxProfile turns it into an exception.
                    return false;
                }
            }
            // Also reached if the stream ends mid-block, in which case no file is written.
            return true;
        }

        /// <summary>
        ///  parse LP BK profile and store it in a vector.
        /// </summary>
        /// <param name="reader">a stream reader for the file in question.</param>
        /// <param name="lineRead">current line number being processed.</param>
        /// <param name="Profile">profile object used for carrying the desired frequency profile.</param>
        /// <returns>True if successful, otherwise false</returns>
        private bool parseLpBkProfile(StreamReader reader, ref int lineRead, TaliseProfileData Profile)
        {
            string tempString = string.Empty;
            string thisline = string.Empty;

            // Decrementing before the loop means the first line read leaves lineRead at its
            // incoming value; later lines count up from there.
            lineRead--;
            // Only Tx profiles are accepted, and parseADC writes a Tx profile's coefficients to
            // ADCcodes_TxLb.txt.
            if (Profile.ProfileType != TaliseProfileData.ProfileTypes.Tx)
            {
                throw new FormatException("Invalid profile passed to parseTxProfile()");
            }
            while ((tempString = reader.ReadLine()) != null)
            {
                lineRead++;
                if (tempString == null || tempString.Length == 0) continue;
                if (tempString[0] == '#') continue;
                if (tempString[0] == '\r') continue;
                if (tempString[0] == '\0') continue;

                if (tempString.Contains("<lpbkAdcProfile"))
                {
                    if (!parseADC(reader, tempString, ref lineRead, Profile))
                    {
                        return false;
                    }
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// parse Tx profile settings and store it in the profile.
        /// </summary>
        /// <param name="reader">a stream reader for the file in question.</param>
        /// <param name="lineRead">current profile line number being processed.</param>
        /// <param name="Profile">profile object used for carrying the desired frequency profile.</param>
        /// <returns>True if successful, otherwise false</returns>
        private bool parseTxProfile(StreamReader reader, ref int lineRead, TaliseProfileData Profile)
        {
            string tempString = string.Empty;
            string thisline = string.Empty;

            byte tempTxFirInterpolation = 0;
            byte tempThb1Interpolation = 0;
            byte tempThb2Interpolation = 0;
            byte tempThb3Interpolation = 0;
            byte tempTxInt5Interpolation = 0;
            uint tempTxInputRate_kHz = 0;
            uint tempPrimarySigBandwidth_Hz = 0;
            uint temprfBandwidth_Hz = 0;
            uint tempTxDac3dBCorner_kHz = 0;
            uint temptxBbf3dBCorner_kHz = 0;

            // Unlike the other parsers, this one resets the counter, so line numbers in later
            // error messages count from the first line this method reads.
            lineRead = 0;
            if (Profile.ProfileType != TaliseProfileData.ProfileTypes.Tx)
            {
                throw new FormatException("Invalid profile passed to parseTxProfile()");
            }
            while ((tempString = reader.ReadLine()) != null)
            {
                lineRead++;
                if (tempString == null || tempString.Length == 0) continue;
                if (tempString[0] == '#') continue;
                if (tempString[0] == '\r') continue;
                if (tempString[0] == '\0') continue;

                // The DAC divider is read by stripping the key and '>' and converting with
                // Convert.ToByte. "<dacDiv=2>" gives 2, while a fractional or out-of-range value
                // throws rather than being skipped.
                if (tempString.Contains("<dacDiv="))
                {
                    string dacDiv = Regex.Replace(tempString, "<dacDiv=", "");
                    dacDiv = Regex.Replace(dacDiv, ">", "");
                    Profile.AdcDacDiv = Convert.ToByte(dacDiv);
                    continue;
                }

                if (ParseProfileLineShort<byte>("<txFirInterpolation=", tempString, out tempTxFirInterpolation))
                {
                    Profile.FirDecimation = tempTxFirInterpolation;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<thb1Interpolation=", tempString, out tempThb1Interpolation))
                {
                    Profile.Hb1Decimation = tempThb1Interpolation;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<thb2Interpolation=", tempString, out tempThb2Interpolation))
                {
                    Profile.Hb2Interpolation = tempThb2Interpolation;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<thb3Interpolation=", tempString, out tempThb3Interpolation))
                {
                    Profile.Hb3Interpolation = tempThb3Interpolation;
                    continue;
                }

                if (ParseProfileLineShort<byte>("<txInt5Interpolation=", tempString, out tempTxInt5Interpolation))
                {
                    Profile.Dec5Int5 = tempTxInt5Interpolation;
                    continue;
                }

                if (ParseProfileLine<uint>("<txInputRate_kHz=", tempString, out tempTxInputRate_kHz))
                {
                    Profile.IqRate_kHz = tempTxInputRate_kHz;
                    continue;
                }

                // Tx keeps primary signal bandwidth and RF bandwidth as two keys, each going to
                // its own field.
                if (ParseProfileLine<uint>("<primarySigBandwidth_Hz=", tempString, out tempPrimarySigBandwidth_Hz))
                {
                    Profile.PrimarySigBw_Hz = tempPrimarySigBandwidth_Hz;
                    continue;
                }

                if (ParseProfileLine<uint>("<rfBandwidth_Hz=", tempString, out temprfBandwidth_Hz))
                {
                    Profile.RfBw_Hz = temprfBandwidth_Hz;
                    continue;
                }

                if (ParseProfileLine<uint>("<txDac3dBCorner_kHz=", tempString, out tempTxDac3dBCorner_kHz))
                {
                    Profile.TxDacFilter3dB_kHz = tempTxDac3dBCorner_kHz;
                    continue;
                }

                if (ParseProfileLine<uint>("<txBbf3dBCorner_kHz=", tempString, out temptxBbf3dBCorner_kHz))
                {
                    Profile.BaseBandFilter3dB_kHz = temptxBbf3dBCorner_kHz;
                    continue;
                }

                // A false result from parseFilter becomes a FormatException carrying the counter
                // as it stands after the filter block.
                if (tempString.Contains("<filter"))
                {
                    if (!parseFilter(reader, tempString, ref lineRead, Profile))
                    {
                        throw new FormatException("Error in FIR " + lineRead.ToString());
                    }
                    continue;
                }
                else if (tempString.Contains("</tx>"))
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the first numCoefs items of data as one tab-separated line, overwriting or
        /// appending according to the flag; numCoefs must not exceed data.Count. For data 5, 7, 9
        /// and numCoefs 3 the line is "5\t7\t9". With numCoefs 0 the string stays null and an empty
        /// line is written.
        /// </summary>
        private void writeAdcCodesToFile<T>(string filename, int numCoefs, List<T> data, bool append)
        {
            using (StreamWriter writer = new StreamWriter(filename, append))
            {
                string tempOutput = null;
                for (int loop = 0; loop < numCoefs; loop++)
                {
                    // The tab goes after every item but the last, so the line has no trailing
                    // separator.
                    if (loop != numCoefs - 1)
                    {
                        tempOutput += data[loop] + "\t";
                    }
                    else
                    {
                        tempOutput += data[loop];
                    }
                }
                writer.WriteLine(tempOutput);
            }
        }

        /// <summary>
        ///  parse ADC profile and store it in a vector.
        /// </summary>
        /// <param name="reader">a stream reader for the file in question.</param>
        /// <param name="lineRead">current line number of file.</param>
        /// <param name="Profile">profile object used for carrying the desired frequency profile.</param>
        /// <returns>True if successful, otherwise false</returns>
        private bool parseADC(StreamReader reader, string prevLine, ref int lineRead, TaliseProfileData Profile)
        {
            string tempString = string.Empty;
            string thisline = string.Empty;

            List<UInt16> coefficients = new List<UInt16>();
            List<Int16> signedCoefficients = new List<Int16>();
            Int16 tempSignedCoefficient = 0;
            UInt16 tempCoefficient = 0;
            int numCoefs = 0;
            bool mergeFilter = false;

            // For "<rxAdcProfile num=16>" the prefix and '>' are removed, leaving "16", so
            // numCoefs is 16. Any other leftover text, such as a further attribute, fails TryParse
            // and throws. A header matching none of these names leaves numCoefs at 0.
            if (prevLine.Contains("<rxAdcProfile") || prevLine.Contains("<orxLowPassAdcProfile") || prevLine.Contains("<orxBandPassAdcProfile") || prevLine.Contains("<orxMergeFilter") || prevLine.Contains("<lpbkAdcProfile"))
            {
                string temp = String.Empty;
                if (prevLine.Contains("<lpbkAdcProfile"))
                    temp = Regex.Replace(prevLine, "<lpbkAdcProfile num=", "");
                else if (prevLine.Contains("<rxAdcProfile"))
                    temp = Regex.Replace(prevLine, "<rxAdcProfile num=", "");
                else if (prevLine.Contains("<orxLowPassAdcProfile"))
                    temp = Regex.Replace(prevLine, "<orxLowPassAdcProfile num=", "");
                else if (prevLine.Contains("<orxBandPassAdcProfile"))
                    temp = Regex.Replace(prevLine, "<orxBandPassAdcProfile num=", "");
                else if (prevLine.Contains("<orxMergeFilter"))
                {
                    temp = Regex.Replace(prevLine, "<orxMergeFilter num=", "");
                    // Only the merge filter switches collection to the signed list; every other
                    // block fills the unsigned list.
                    mergeFilter = true;
                }

                temp = Regex.Replace(temp, ">", "");
                if (int.TryParse(temp, out numCoefs) == false)
                {
                    throw new FormatException("Error in ADC coeficients count line " + lineRead.ToString());
                }
            }
            while ((tempString = reader.ReadLine()) != null)
            {
                lineRead++;
                if (tempString == null || tempString.Length == 0) continue;
                if (tempString[0] == '#') continue;
                if (tempString[0] == '\r') continue;
                if (tempString[0] == '\0') continue;

                // Any of the five closing tags ends the block, not only the one matching the
                // header, provided enough values are collected. With too few values, the tag line
                // drops to the numeric parse below and throws.
                if (tempString.Contains("</rxAdcProfile>") || tempString.Contains("</lpbkAdcProfile>") || tempString.Contains("</orxLowPassAdcProfile>") || tempString.Contains("</orxBandPassAdcProfile>") || tempString.Contains("</orxMergeFilter>"))
                {
                    if (coefficients.Count >= numCoefs || signedCoefficients.Count >= numCoefs)
                    {
                        if (Profile.ProfileType == TaliseProfileData.ProfileTypes.Rx)
                        {
                            writeAdcCodesToFile<UInt16>(Path.Combine(Path.GetTempPath(), "ADCcodes_Rx.txt"), numCoefs, coefficients, false);
                        }
                        if (Profile.ProfileType == TaliseProfileData.ProfileTypes.ORx)
                        {
                            bool append = false;
                            // All ORx output goes to one file. The low-pass block overwrites it,
                            // while band-pass and merge blocks append, so a profile giving
                            // low-pass, then band-pass, then merge produces three lines in that
                            // order.
                            if (tempString.Contains("</orxMergeFilter>") | tempString.Contains("</orxBandPassAdcProfile>"))
                                append = true;
                            if (tempString.Contains("</orxMergeFilter>"))
                            {
                                // The merge filter must mirror around its centre: index i is
                                // compared with index Count-1-i across the first half. For 23
                                // values, item 0 must equal item 22, and item 11 is the unpaired
                                // centre.
                                for (int i = 0; i < (signedCoefficients.Count / 2); i++)
                                {
                                    if (signedCoefficients[i] != signedCoefficients[signedCoefficients.Count - i - 1])
                                    {
                                        throw new FormatException("Error: ORx ADC stitching merge filter is not symmetric");
                                    }
                                }
                                // Only half the symmetric filter plus one value is written. 22 or
                                // 23 values give 22/2+1 or 23/2+1 = 12 and pass; 21 values give 11
                                // and throw. The file then holds items 0 to 11.
                                numCoefs = (signedCoefficients.Count / 2) + 1;
                                if (numCoefs != 12)
                                {
                                    throw new FormatException("Error: ORx ADC stitching merge filter does not have correct number of coefficients");
                                }
                                writeAdcCodesToFile<Int16>(Path.Combine(Path.GetTempPath(), "ADCcodes_Orx.txt"), numCoefs, signedCoefficients, append);
                            }
                            else
                            {
                                writeAdcCodesToFile<UInt16>(Path.Combine(Path.GetTempPath(), "ADCcodes_Orx.txt"), numCoefs, coefficients, append);
                            }
                        }
                        // A Tx profile's coefficients overwrite ADCcodes_TxLb.txt. Profile types
                        // other than Rx, ORx and Tx write nothing but still end the block.
                        if (Profile.ProfileType == TaliseProfileData.ProfileTypes.Tx)
                        {
                            writeAdcCodesToFile<UInt16>(Path.Combine(Path.GetTempPath(), "ADCcodes_TxLb.txt"), numCoefs, coefficients, false);
                        }
                        break;
                    }
                }
                // Values are parsed as Int16 for the merge filter and UInt16 otherwise, so a
                // negative ADC profile value throws while a negative merge tap is accepted.
                if (mergeFilter == true)
                {
                    if (signedCoefficients.Count < numCoefs)
                    {
                        if (Int16.TryParse(tempString, out tempSignedCoefficient) == false)
                        {
                            throw new FormatException("Error in Merge Filter coefs line " + lineRead.ToString());
                        }
                        signedCoefficients.Add(tempSignedCoefficient);
                    }
                    else
                    {
                        // Extra values beyond the header's count fail the block instead of being
                        // ignored.
                        return false;
                    }
                }
                else
                {
                    if (coefficients.Count < numCoefs)
                    {
                        if (UInt16.TryParse(tempString, out tempCoefficient) == false)
                        {
                            throw new FormatException("Error in ADC coefs line " + lineRead.ToString());
                        }
                        coefficients.Add(tempCoefficient);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // End of stream before a closing tag returns true with nothing written.
            return true;
        }


        #region DemoAPI

        /// <summary>
        /// Builds a simulated spectrum with two flat bands over a noise floor. It runs that
        /// spectrum through NCO1 mixing, the DDC filter stage chosen by rxDdcMode and NCO2 mixing,
        /// separately for band A and band B, and returns each stage as a dB waveform. All work is
        /// on 8192 frequency bins, with quantization applied between an inverse FFT and a forward
        /// FFT. Frequencies are in kHz, and an unknown mode throws ArgumentException.
        /// </summary>
        public static List<DoubleWaveform> GetRxDdcResponse(UInt32 rxOutputRate_kHz, UInt32 rxRfBw_kHz, RxDdcMode rxDdcMode, UInt32 bandAInputBandwidth_kHz, Int32 bandAInputCenterFreq_kHz, 
            Int32 bandANco1Freq_kHz, Int32 bandANco2Freq_kHz, UInt32 bandBInputBandwidth_kHz, Int32 bandBInputCenterFreq_kHz, Int32 bandBNco1Freq_kHz, Int32 bandBNco2Freq_kHz)
        {
            List<DoubleWaveform> returnData = new List<DoubleWaveform>();
            int arraySize = 8192;
            // 2^15 = 32768 is the full-scale factor combined with an array length to form the
            // Quantize scale after the DDC filter.
            double fsFormatFactor = Math.Pow(2, 15);
            double ddcInterpFactor = 1.0;

            switch (rxDdcMode)
            {
                case RxDdcMode.RxDdcBypass:
                case RxDdcMode.RxDdcFilterOnly:
                case RxDdcMode.RxDdcBypassRealIf:
                case RxDdcMode.RxDdcFilterOnlyRealIf:
                    ddcInterpFactor = 1.0;
                    break;
                case RxDdcMode.RxDdcInt2:
                case RxDdcMode.RxDdcInt2RealIf:
                    ddcInterpFactor = 2.0;
                    break;
                case RxDdcMode.RxDdcDec2:
                case RxDdcMode.RxDdcDec2RealIf:
                    ddcInterpFactor = 0.5;
                    break;
                default:
                    throw new ArgumentException("Invalid rxDdcMode parameter");
            }

            // fs is the rate at the DDC input: decimate-by-2 doubles the output rate and
            // interpolate-by-2 halves it. With rxOutputRate_kHz 245760 in a Dec2 mode, fs is
            // 491520 kHz.
            double fs = rxOutputRate_kHz / ddcInterpFactor;
            double settingQuantBits = 11.8;
            // The floor combines the quantization SNR of 11.8 bits (6.02×11.8+1.76 ≈ 72.8 dB) with
            // 10·log10(8192) ≈ 39.1 dB and 10·log10(fs/rxRfBw_kHz). For fs 491520 and bandwidth
            // 200000 the last term is about 3.9, so about -115.8 is passed to Dsp.dBInv.
            double myDin = 10.0 * Math.Log10(arraySize);
            double myDout = 10.0 * Math.Log10((double)fs / (double)rxRfBw_kHz);
            double noiseFloordBFs = Dsp.dBInv(-1.0 * ((6.02 * settingQuantBits) + 1.76 + myDin + myDout));
            Complex[] mixerOutput = new Complex[arraySize];
            for (int i = 0; i < mixerOutput.Length; i++)
            {
                // Every bin starts at the noise-floor magnitude with zero phase; the band loops
                // then overwrite their bins with magnitude 1.
                mixerOutput[i] = Complex.FromPolarCoordinates(noiseFloordBFs, 0);
            }

            //Array of index values which map the bins in the test signal 
            //to the FFT index values
            double tempRes = fs / mixerOutput.Length;

            //Setup Band A receieve tone
            double tempBandACenterFreq = ((double)bandAInputCenterFreq_kHz + (fs/2.0)) / tempRes;
            // Bins are indexed from -fs/2, so a frequency f maps to (f + fs/2)/tempRes. With fs
            // 491520, tempRes is 60 kHz; a band centred at 0 kHz sits at bin 4096, and 20000 kHz
            // of bandwidth spans about 333 bins.
            double tempBandAf = (double)bandAInputBandwidth_kHz / tempRes;
            double tempBandAfLow = tempBandACenterFreq - (tempBandAf / 2.0);
            double tempBandAfHigh = tempBandACenterFreq + (tempBandAf / 2.0);
            // Convert.ToInt32 rounds to the nearest integer, with ties to even, so edges 3929.33
            // and 4262.67 give bins 3929 to 4262. Bins outside 0..8191 are skipped, so a band
            // partly beyond ±fs/2 is clipped rather than wrapped.
            for (int i = Convert.ToInt32(tempBandAfLow); i < Convert.ToInt32(tempBandAfHigh); i++)
            {
                if (i >= 0 && i <= (mixerOutput.Length - 1))
                {
                    mixerOutput[i] = Complex.FromPolarCoordinates(1.0, 0);
                }
            }

            //Setup Band B receieve tone
            double tempBandBCenterFreq = ((double)bandBInputCenterFreq_kHz + (fs/2.0)) / tempRes;
            double tempBandBf = (double)bandBInputBandwidth_kHz / tempRes;
            double tempBandBfLow = tempBandBCenterFreq - (tempBandBf / 2.0);
            double tempBandBfHigh = tempBandBCenterFreq + (tempBandBf / 2.0);
            // Band B is written into the same array, so overlapping bins are simply set to 1 again
            // and both bands share one input spectrum.
            for (int i = Convert.ToInt32(tempBandBfLow); i < Convert.ToInt32(tempBandBfHigh); i++)
            {
                if (i >= 0 && i <= (mixerOutput.Length - 1))
                {
                    mixerOutput[i] = Complex.FromPolarCoordinates(1.0, 0);
                }
            }

            // Quantize is applied to the time-domain samples of the combined two-band signal with
            // scale arraySize × 32768, and the spectrum is then recomputed before mixing.
            Dsp.Ifft(ref mixerOutput, true);

            Dsp.Quantize(mixerOutput, arraySize * 32768, 0);

            Dsp.Fft(ref mixerOutput, true);

            // Each band gets its own NCO1 mix from the same spectrum, so from here band A and band
            // B follow separate copies of the chain.
            Complex[] NCO1Data = Dsp.DigitalMix(mixerOutput, tempRes, (double)bandANco1Freq_kHz);
            Complex[] NCO1BData = Dsp.DigitalMix(mixerOutput, tempRes, (double)bandBNco1Freq_kHz);

            Complex[] interpOutput = new Complex[0];
            Complex[] interpBOutput = new Complex[0];
            // The 55 taps are symmetric about the 32768 centre tap, and every tap at an even,
            // nonzero distance from the centre is zero.
            double[] settingPFIRBASE = new double[55] { -6, 0, 16, 0, -38, 0, 80, 0, -150, 0, 260, 0,
-428, 0, 672, 0, -1028, 0, 1546, 0, -2338, 0, 3690, 0, -6654, 0, 20760, 32768, 20760, 0, -6654, 0, 3690, 0, -2338, 0, 1546, 0,
-1028, 0, 672, 0, -428, 0, 260, 0, -150, 0, 80, 0, -38, 0, 16, 0, -6 };

            //Normalize PFIR to 0dBFS in 16-bit word space S[1.15]
            for (int i = 0; i < settingPFIRBASE.Length; i++)
            {
                // After division the centre tap is 0.5 and the outermost taps are -6/65536.
                settingPFIRBASE[i] = settingPFIRBASE[i] / 65536;
            }

            // Bypass modes pass the NCO1 spectra straight to NCO2 with no filtering or
            // requantization.
            if (rxDdcMode == RxDdcMode.RxDdcBypass || rxDdcMode == RxDdcMode.RxDdcBypassRealIf)
            {
                interpOutput = NCO1Data;
                interpBOutput = NCO1BData;

            }
            else if (rxDdcMode == RxDdcMode.RxDdcFilterOnly || rxDdcMode == RxDdcMode.RxDdcFilterOnlyRealIf)
            {
                // The taps are zero-padded to the 8192-bin length so that their FFT can be
                // multiplied bin by bin with the NCO1 spectra.
                double[] settingPFIRZeroImag = new double[arraySize];
                double[] settingPFIRZeroReal = new double[arraySize];

                for (int i = 0; i < settingPFIRBASE.Length; i++)
                {
                    settingPFIRZeroReal[i] = settingPFIRBASE[i];
                    settingPFIRZeroImag[i] = 0;
                }
                Dsp.Fft(ref settingPFIRZeroReal, ref settingPFIRZeroImag, true);

                interpOutput = Dsp.InitComplexArray(interpOutput, settingPFIRZeroReal, settingPFIRZeroImag);
                interpOutput = Dsp.Multiply(interpOutput, NCO1Data);

                // Requantization after filtering uses 8192 × 32768 as its scale, and the same
                // scale serves band B.
                double SFactor = arraySize * fsFormatFactor;

                Dsp.Ifft(ref interpOutput, true);
                Dsp.Quantize(interpOutput, SFactor, 0);
                Dsp.Fft(ref interpOutput, true);
                
                interpBOutput = Dsp.InitComplexArray(interpBOutput, settingPFIRZeroReal, settingPFIRZeroImag);
                interpBOutput = Dsp.Multiply(interpBOutput, NCO1BData);

                Dsp.Ifft(ref interpBOutput, true);
                Dsp.Quantize(interpBOutput, SFactor, 0);
                Dsp.Fft(ref interpBOutput, true);
            }
            else if (rxDdcMode == RxDdcMode.RxDdcDec2 || rxDdcMode == RxDdcMode.RxDdcDec2RealIf)
            {
                double[] settingPFIRZeroImag = new double[arraySize];
                double[] settingPFIRZeroReal = new double[arraySize];

                for (int i = 0; i < settingPFIRBASE.Length; i++)
                {
                    settingPFIRZeroReal[i] = settingPFIRBASE[i];
                    settingPFIRZeroImag[i] = 0;
                }

                Dsp.Fft(ref settingPFIRZeroReal, ref settingPFIRZeroImag, true);

                interpOutput = Dsp.InitComplexArray(new Complex[0], settingPFIRZeroReal, settingPFIRZeroImag);
                interpOutput = Dsp.Multiply(interpOutput, NCO1Data);

                // Decimation is applied to the spectrum by DownSampleFreqDomain with factor 2, and
                // SFactor is then taken from the resulting length.
                interpOutput = Dsp.DownSampleFreqDomain(interpOutput, 2, true);

                double SFactor = interpOutput.Length * fsFormatFactor;

                Dsp.Ifft(ref interpOutput, true);
                Dsp.Quantize(interpOutput, SFactor, 0);
                Dsp.Fft(ref interpOutput, true);

                interpBOutput = Dsp.InitComplexArray(new Complex[0], settingPFIRZeroReal, settingPFIRZeroImag);
                interpBOutput = Dsp.Multiply(interpBOutput, NCO1BData);

                interpBOutput = Dsp.DownSampleFreqDomain(interpBOutput, 2, true);

                Dsp.Ifft(ref interpBOutput, true);
                Dsp.Quantize(interpBOutput, SFactor, 0);
                Dsp.Fft(ref interpBOutput, true);
            }
            else if (rxDdcMode == RxDdcMode.RxDdcInt2 || rxDdcMode == RxDdcMode.RxDdcInt2RealIf)
            {
                // Interpolation works on twice the bin count, so the filter is padded to 16384
                // points for its response.
                double[] settingPFIRZeroImag = new double[arraySize * 2]; //Zero pad settingPFIR for fft
                double[] settingPFIRZeroReal = new double[arraySize * 2]; //Zero pad settingPFIR for fft
                for (int i = 0; i < settingPFIRBASE.Length; i++)
                {
                    settingPFIRZeroReal[i] = settingPFIRBASE[i];
                    settingPFIRZeroImag[i] = 0;
                }
                Dsp.Fft(ref settingPFIRZeroReal, ref settingPFIRZeroImag, true); //Get Frequency response of PFIR

                Complex[] tempZeroStuffOutput = Dsp.UpSampleFreqDomain(NCO1Data, 2, true);

                interpOutput = Dsp.InitComplexArray(interpOutput, settingPFIRZeroReal, settingPFIRZeroImag);
                interpOutput = Dsp.Multiply(interpOutput, tempZeroStuffOutput); //Simulate mult interp

                double SFactor = interpOutput.Length * fsFormatFactor;

                Dsp.Ifft(ref interpOutput, true);
                Dsp.Quantize(interpOutput, SFactor, 0);
                Dsp.Fft(ref interpOutput, true);

                Complex[] tempZeroStuffBOutput = Dsp.UpSampleFreqDomain(NCO1BData, 2, true);

                interpBOutput = Dsp.InitComplexArray(interpBOutput, settingPFIRZeroReal, settingPFIRZeroImag);
                interpBOutput = Dsp.Multiply(interpBOutput, tempZeroStuffBOutput); //Simulate mult interp

                Dsp.Ifft(ref interpBOutput, true);
                Dsp.Quantize(interpBOutput, SFactor, 0);
                Dsp.Fft(ref interpBOutput, true);
            }

            // NCO2 mixing uses the same tempRes bin spacing computed from fs for every mode.
            Complex[] NCO2Data = Dsp.DigitalMix(interpOutput, tempRes, (double)bandANco2Freq_kHz);
            Complex[] NCO2BData = Dsp.DigitalMix(interpBOutput, tempRes, (double)bandBNco2Freq_kHz);

            //Assume FFT is -fs/2 to fs/2
            returnData.Add(new DoubleWaveform(Dsp.dBv(mixerOutput), "Band A Rx PFIR Output (dBFs)", -1.0 * (fs / 2.0), tempRes));
            // The list always holds eight waveforms in this order: band A PFIR, NCO1, DDC filter
            // and NCO2, then the same four for band B. Both PFIR entries plot mixerOutput, which
            // contains both bands.
            returnData.Add(new DoubleWaveform(Dsp.dBv(NCO1Data), "Band A NCO1 Output (dBFs)", -1.0 * (fs / 2.0), tempRes));
            // Post-DDC plots start at minus half the output rate. rxOutputRate_kHz/2 is UInt32
            // division, so an odd rate such as 245761 gives 122880 before the sign change.
            returnData.Add(new DoubleWaveform(Dsp.dBv(interpOutput), "Band A RxDDC Filter Output (dBFs)", -1.0 * (rxOutputRate_kHz / 2), tempRes));
            returnData.Add(new DoubleWaveform(Dsp.dBv(NCO2Data), "Band A NCO2 Output (dBFs)", -1.0 * (rxOutputRate_kHz / 2), tempRes));
            returnData.Add(new DoubleWaveform(Dsp.dBv(mixerOutput), "Band B Rx PFIR Output (dBFs)", -1.0 * (fs / 2.0), tempRes));
            returnData.Add(new DoubleWaveform(Dsp.dBv(NCO1BData), "Band B NCO1 Output (dBFs)", -1.0 * (fs / 2.0), tempRes));
            returnData.Add(new DoubleWaveform(Dsp.dBv(interpBOutput), "Band B RxDDC Filter Output (dBFs)", -1.0 * (rxOutputRate_kHz / 2), tempRes));
            returnData.Add(new DoubleWaveform(Dsp.dBv(NCO2BData), "Band B NCO2 Output (dBFs)", -1.0 * (rxOutputRate_kHz / 2), tempRes));

            return returnData;
        }

        #endregion

        /// <summary>  Load stream image set during Talise initialization.   </summary>
        /// 
        /// <param name="fileName">  Filename of the file. </param>
        /// 
        /// <exception cref="IOException">                  Thrown when an Input/Output failure has
        ///                                                 occurred. </exception>
        /// <exception cref="InvalidRespException">         Thrown when an Invalid response resp error
        ///                                                 condition occurs. </exception>
        /// <exception cref="InvalidOperationException">    Thrown when an Invalid Operation error
        ///                                                 condition occurs. </exception>
        public void LoadStreamProcessor(string fileName)
        {
            Byte[] binary;
            int fileSize = 0;

            // The name check only requires ".bin" somewhere in the string, so "image.bin" and
            // "image.bin.bak" both pass. A missing file fails here, before the call itself is
            // logged.
            if ((File.Exists(fileName) == false) || (fileName.Contains(".bin") == false))
            {
                string temp = @"Incorrect file name and or file path. Must be a binary file with extension .bin";
                if (this.dllScriptAction != DllScriptActions.ExecuteOnly)
                    Logging.LogError(temp);
                throw new InvalidRespException(temp);
            }

            BinaryReader filestream = new BinaryReader(File.OpenRead(fileName));

            // The whole length is converted to int, so a file over int.MaxValue bytes throws
            // OverflowException before any data is sent.
            fileSize = Convert.ToInt32(filestream.BaseStream.Length);
            binary = filestream.ReadBytes(fileSize);
            filestream.Close();

            // Backslashes are doubled so the path appears as an escaped string literal in the
            // logged call.
            string fileNameEscape = fileName.Replace(@"\", @"\\");

            if (this.dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.LoadStreamProcessor", @"""" + fileNameEscape + @"""");
                if (this.dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            // The lock keeps the size query, binary write and final read together as one exchange
            // on the connection. A disconnected link throws inside the lock.
            lock (hw.ExchangeLock)
                     if (hw.Connected)
                {
                    // The device must echo the announced size as ",<size>\n": for a 4096-byte file
                    // the query ends with ",4096", and the reply must be exactly ",4096\n".
                    string query = @"runapifunction TALISE_loadStreamFromBinary," + fileSize;
                    // resp is not declared in this method, so the last reply is kept in state
                    // outside it.
                    resp = hw.Query(query);

                    if (resp != "," + fileSize + "\n")
                    {
                        string temp = "ERROR during TALISE_loadStreamFromBinary query: " + resp;
                if (this.dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(temp);
                        throw new InvalidRespException(temp);
                    }

                    int prevTimeout = hw.ReceiveTimeout;
                    // The receive timeout is raised to 15000 only around the binary transfer and
                    // its reply, then put back to the previous value.
                    hw.ReceiveTimeout = 15000;
                    hw.WriteBinary(binary);

                    resp = hw.Read();
                    hw.ReceiveTimeout = prevTimeout;

                    // Any reply other than Ack after the transfer counts as a programming failure.
                    if (resp != Ack)
                    {
                        string temp = "ERROR during programming of stream processor binary: " + resp;
                if (this.dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(temp);
                        throw new InvalidRespException(temp);
                    }
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
                
            
         }

        /// <summary>  Configures the Transceiver's Arm GPIO Pins.   </summary>
        /// 
        /// <param name="armGpio">  The armGpio instance to act on. </param>
        /// 
        /// <exception cref="InvalidRespException">          Thrown when an Invalid response resp
        ///                                                  error condition occurs. </exception>
        /// <exception cref="InvalidOperationException">     Thrown when an Invalid Operation error
        ///                                                  condition occurs. </exception>
        public void SetArmGpioPins(TaliseArmGpioConfig armGpio)
        {
            if (this.dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The logged call records a fixed argument text, not the configuration values.
                Logging.LogApi("Link.Talise.SetArmGpioPins", "TaliseArmGpioConfig()");
                if (this.dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

             // A disconnected link throws only after the call has already been logged.
             if (hw.Connected)
                {
                    string armGpConfigString = armGpio.ToString();
                    resp = hw.Query("runapifunction TALISE_setArmGpioPins," + armGpConfigString);
                    if (resp.Contains("ERROR"))
                    {
                        string temp = "TALISE_setArmGpioPins threw error: " + resp;
                if (this.dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(temp);
                        throw new InvalidRespException(temp);
                    }
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
            
        }


    }
}
