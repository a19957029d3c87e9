/*
 * Parses device profile text (a clocks section, RX and TX sections, and nested FIR filter and ADC
 * coefficient blocks) into ref arguments and MykonosProfileData objects. It also loads a named
 * profile from a tab-separated lookup table and sends it to connected hardware, and reads or
 * writes gain, channel, LO and JESD204B deframer settings as text commands over hw. The section
 * parsers share one StreamReader and a ref line counter: each consumes lines up to its closing tag
 * and hands nested blocks to parseFilter or parseADC, which carry on from the same reader
 * position. ParseProfileLine is the common key-and-number extractor they all use. The settings
 * methods share one pattern: rw 1 builds a comma-separated write command, rw 0 sends a read
 * command and parses the comma-separated reply back into the ref arguments, and every one of them
 * throws InvalidOperationException when hw is not connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace DorreRex
{
    public sealed partial class Mykonos
    {
        /// <summary>
        /// Writes each recognised clock value into its ref argument and leaves every other argument
        /// as passed, so callers must preset defaults. Returns true on "&lt;/clocks&gt;" or at end
        /// of stream, and false at the first line that matches no key. lineRead counts every line
        /// consumed, including blanks and comments.
        /// </summary>
        private bool parseClocks(StreamReader reader, ref Int32 lineRead, ref Int32 deviceClk_kHz, ref Int32 clkPllVcoFreq_kHz, ref VCODIV clkPllVcoDiv, ref Int32 clkPllHsDiv)
        {
            string str = string.Empty;
            string result = string.Empty; ;

            Int32 tmpInt32 = 0;

            string tmpStr;

            while ((str = reader.ReadLine()) != null)
            {
                lineRead++;
                // Only the first character is checked, so an indented "#" comment is not skipped;
                // it reaches the key tests, matches none of them and makes the method return
                // false.
                if (str == null || str.Length < 1 || str[0] == '#' || str[0] == '\r' || str[0] == '\0')//if line starts with either #, cr, nul
                {
                    continue;
                }
                // ParseProfileLine finds its key anywhere in the line, not only at the start, so
                // when a line holds more than one key, the order of these branches decides which
                // one wins.
                if (ParseProfileLine("<deviceClock_kHz=", str, out tmpInt32))        // DEV CLK
                {
                    deviceClk_kHz = tmpInt32;
                }
                else if (ParseProfileLine("<clkPllVcoFreq_kHz=", str, out tmpInt32))        // CLK PLL VCO
                {
                    clkPllVcoFreq_kHz = tmpInt32;
                }
                else if (ParseProfileLine("<clkPllVcoDiv=", str, out tmpStr))        // CLK PLL DIV
                {
                    // The string overload returns the matched digits as text, so
                    // "<clkPllVcoDiv=1.5>" gives "1.5" and selects VCODIV_1p5. A value such as "4"
                    // matches no case and leaves clkPllVcoDiv unchanged, but the line still counts
                    // as recognised.
                    switch (tmpStr)
                    {
                        case "1":
                            clkPllVcoDiv = VCODIV.VCODIV_1;
                            break;
                        case "1.5":
                            clkPllVcoDiv = VCODIV.VCODIV_1p5;
                            break;
                        case "2":
                            clkPllVcoDiv = VCODIV.VCODIV_2;
                            break;
                        case "3":
                            clkPllVcoDiv = VCODIV.VCODIV_3;
                            break;
                    }
                }
                else if (ParseProfileLine("<clkPllHsDiv=", str, out tmpInt32))       // PLL HS DIV
                {
                    clkPllHsDiv = tmpInt32;
                }
                else if (str.Contains("</clocks>"))
                {
                    break;
                }
                else
                {
                    // The bad line has already been consumed, so the reader is left positioned
                    // just after it.
                    return false;
                }
            } //while
            return true;
        }// parseClocks()


        /// <summary>
        /// Fills Profile from an RX-style section, which is any profile type other than TX. The
        /// section ends at the first closing tag this loop sees, because filter and ADC blocks
        /// consume their own closing tags. Returns false on an unrecognised line or on a failed
        /// nested block, and true at the end of the section or at end of stream.
        /// </summary>
        private bool parseRxProfile(StreamReader reader, ref Int32 lineRead, MykonosProfileData Profile)
        {
            string str = string.Empty;
            string result = string.Empty; ;

            double tmpDouble = 0;
            Byte tmpByte8a = 0;
            Byte tmpByte8b = 0;
            Byte tmpByte8c = 0;
            Byte tmpByte8d = 0;
            UInt32 tmpUInt32a = 0;
            UInt32 tmpUInt32b = 0;
            UInt32 tmpUInt32c = 0;

            // The check runs before any line is read, so a TX profile passed in leaves the reader
            // and lineRead untouched.
            if (Profile.ProfileType == MykonosProfileData.PROFILE_TYPE.TX)
            {
                throw new Exception("Invalid profile passed");
            }

            while ((str = reader.ReadLine()) != null)
            {
                lineRead++;
                //END GETTING A LINE
                if (str == null || str.Length < 1 || str[0] == '#' || str[0] == '\r' || str[0] == '\0')//if line starts with either #, cr, nul
                {
                    continue;
                }
                // adcDiv is parsed as a double so that fractional values survive. The byte keys
                // below fail conversion for values above 255 or with a fraction; they then fall
                // through the remaining branches and end in return false.
                if (ParseProfileLine("<adcDiv=", str, out tmpDouble))
                {
                    Profile.adcDacDiv = tmpDouble;
                }
                else if (ParseProfileLine("<rxFirDecimation=", str, out tmpByte8a))
                {
                    Profile.FirDecimation = tmpByte8a;
                }
                else if (ParseProfileLine("<rxDec5Decimation=", str, out tmpByte8b))
                {
                    Profile.Hb2Decimation = tmpByte8b;
                }
                else if (ParseProfileLine("<enHighRejDec5=", str, out tmpByte8c))
                {
                    Profile.EnableRxDec5HighRejection = tmpByte8c;
                }
                else if (ParseProfileLine("<rhb1Decimation=", str, out tmpByte8d))
                {
                    Profile.Hb1Decimation = tmpByte8d;
                }
                else if (ParseProfileLine("<iqRate_kHz=", str, out tmpUInt32a))
                {
                    Profile.IqRate_kHz = tmpUInt32a;
                }
                else if (ParseProfileLine("<rfBandwidth_Hz=", str, out tmpUInt32b))
                {
                    Profile.RfBw_Hz = tmpUInt32b;
                }
                else if (ParseProfileLine("<rxBbf3dBCorner_kHz=", str, out tmpUInt32c))
                {
                    Profile.BasebandFilter3dB_kHz = tmpUInt32c;
                }
                else if (str.Contains("<filter"))
                {                //FIR filter is split to line in a mykonosCombinedProfiles.txt file.
                    if (!parseFilter(reader, str, ref lineRead, Profile))
                    {
                        return false;
                    }
                }
                else if (str.Contains("<adc-profile"))   //adc bit - this is needed to support the new profiles with adjacent channel filters
                {
                    if (!parseADC(reader, str, ref lineRead, Profile))
                    {
                        return false;
                    }
                }
                else if (str.Contains("<lpbk-adc-profile")) //this is the loopback filter for the same purpose
                {
                    if (!parseADC(reader, str, ref lineRead, Profile))
                    {
                        return false;
                    }
                }
                else if (str.Contains("</"))
                {
                    Profile.ProfileName = Profile.ProfileType + " " + Profile.RfBw_Hz / 1000000 + "MHz, Iqrate " + (Profile.IqRate_kHz / 1000.0) + "MSPS, DEC5";
                    break;// end RX profile
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills a TX-type Profile in the same way as parseRxProfile, with its own set of keys and
        /// a DAC divisor mapped to DACDIV. Returns false on an unrecognised line, and true on
        /// "&lt;/tx&gt;" or at end of stream. A bad DAC divisor or a filter block that fails throws
        /// instead of returning false.
        /// </summary>
        private bool parseTxProfile(StreamReader reader, ref Int32 lineRead, MykonosProfileData Profile)
        {
            string str = string.Empty;
            string result = string.Empty; ;

            Byte tmpByte8a = 0;
            Byte tmpByte8b = 0;
            Byte tmpByte8c = 0;
            Byte tmpByte8d;
            UInt32 tmpUInt32a = 0;
            UInt32 tmpUInt32b = 0;
            UInt32 tmpUInt32c = 0;
            UInt32 tmpUInt32d = 0;
            UInt32 tmpUInt32e = 0;

            if (Profile.ProfileType != MykonosProfileData.PROFILE_TYPE.TX)
            {
                throw new Exception("Invalid profile passed to parseTxProfile()");
            }

            while ((str = reader.ReadLine()) != null)
            {
                lineRead++;
                if (str == null || str.Length < 1 || str[0] == '#' || str[0] == '\r' || str[0] == '\0')//if line starts with either #, cr, nul
                {
                    continue;
                }
                if (str.Contains("<dacDiv="))     // DAC DIV
                {
                    string strT = System.Text.RegularExpressions.Regex.Replace(str, "<dacDiv=", "");
                    strT = System.Text.RegularExpressions.Regex.Replace(strT, ">", "");
                    Profile.adcDacDiv = Convert.ToDouble(strT, System.Globalization.CultureInfo.InvariantCulture);
                    // 2, 2.5 and 4 are exact in binary floating point, so these equality tests are
                    // reliable. Any other divisor throws rather than returning false.
                    if (Profile.adcDacDiv == 2)
                    {
                        Profile.dacDiv = DACDIV.DACDIV_2;
                    }
                    else if (Profile.adcDacDiv == 2.5)
                    {
                        Profile.dacDiv = DACDIV.DACDIV_2p5;
                    }
                    else if (Profile.adcDacDiv == 4)
                    {
                        Profile.dacDiv = DACDIV.DACDIV_4;
                    }
                    else
                    {
                        throw new Exception("Invalid dac divisor passed to parseTxProfile()");
                    }
                }
                else if (ParseProfileLine("<txFirInterpolation=", str, out tmpByte8a))          // INTERPOLATION
                {
                    Profile.FirDecimation = tmpByte8a;
                }
                else if (ParseProfileLine("<thb1Interpolation=", str, out tmpByte8b))        // THB1DECIMATION
                {
                    Profile.Hb1Decimation = tmpByte8b;
                }
                else if (ParseProfileLine("<thb2Interpolation=", str, out tmpByte8c))            // THB2DECIMATION
                {
                    Profile.Hb2Decimation = tmpByte8c;
                }
                else if (ParseProfileLine("<txInputHbInterpolation=", str, out tmpByte8d))            // TX INPUT HB INTERPOLATION
                {
                    Profile.TxDpdHalfbandInterpolation = tmpByte8d;
                }
                else if (ParseProfileLine("<iqRate_kHz=", str, out tmpUInt32a))        // iqRate
                {
                    Profile.IqRate_kHz = tmpUInt32a;
                }
                else if (ParseProfileLine("<primarySigBandwidth_Hz=", str, out tmpUInt32b))       // primary bw
                {
                    Profile.PrimarySigBw_Hz = tmpUInt32b;
                }
                else if (ParseProfileLine("<rfBandwidth_Hz=", str, out tmpUInt32c))        // RF BW
                {
                    Profile.RfBw_Hz = tmpUInt32c;
                }
                else if (ParseProfileLine("<txDac3dBCorner_kHz=", str, out tmpUInt32d))            // dac 3db
                {
                    Profile.TxDacFilter3dB_kHz = tmpUInt32d;
                }
                else if (ParseProfileLine("<txBbf3dBCorner_kHz=", str, out tmpUInt32e))           // bbf3db
                {
                    Profile.BasebandFilter3dB_kHz = tmpUInt32e;
                }
                else if (str.Contains("<filter"))           // FIR FILTER
                {
                    // A false from parseFilter, meaning a line after the last coefficient that is
                    // not "</filter>", is turned into an exception here carrying the current line
                    // number. parseRxProfile returns false for the same case.
                    if (!parseFilter(reader, str, ref lineRead, Profile))
                    {
                        throw new Exception("Error in FIR " + lineRead.ToString());
                    }
                }
                else if (str.Contains("</tx>"))
                {
                    Profile.ProfileName = Profile.ProfileType + " " + Profile.PrimarySigBw_Hz / 1000000 + "/" + Profile.RfBw_Hz / 1000000 + "MHz, Iqrate " + (Profile.IqRate_kHz / 1000.0) + "MSPS, DEC5";
                    break;// end TX profile
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads a FIR block: the gain and tap count come from the header line, and the
        /// coefficients follow one per line until "&lt;/filter&gt;". FirFilterData is stored only
        /// when the closing tag arrives after at least FirFilterNumbTaps values.
        /// </summary>
        private bool parseFilter(StreamReader reader, string prevLine, ref Int32 lineRead, MykonosProfileData Profile)
        {
            string str = string.Empty ;
            string result  = string.Empty ;    
            
            short tmpInt16;
            List<Int16> filterCoefs = new List<short>();

            // For example, "<filter FIR gain=-6 num=48>" becomes "-6 ,48" and splits into "-6 "
            // and "48". Int16.TryParse and Byte.TryParse accept the trailing space, so gain is -6
            // and the tap count is 48. A header without this prefix keeps the tap count already
            // stored on Profile.
            if (prevLine.Contains("<filter FIR gain="))
            {
                string strT = System.Text.RegularExpressions.Regex.Replace(prevLine, "num=", ",");
                strT = System.Text.RegularExpressions.Regex.Replace(strT, "<filter FIR gain=", "");
                strT = System.Text.RegularExpressions.Regex.Replace(strT, ">", "");
                string[] strArr = strT.Split(',');

                Int16 fGain = 0;
                Byte fTaps = 0;

                if (!Int16.TryParse(strArr[0], out fGain))
                {
                    throw new Exception("Error in Filter gain in profile line " + lineRead.ToString());
                }
                // The tap count is a Byte, so any count above 255 throws.
                if (!Byte.TryParse(strArr[1], out fTaps))
                {
                    throw new Exception("Error in Filter numtaps in profile line " + lineRead.ToString());
                }
                Profile.FirFilterGain = fGain;
                Profile.FirFilterNumbTaps = fTaps;
            }
            while ((str = reader.ReadLine()) != null)
            {
                lineRead++;
                if (str == null || str.Length < 1 || str[0] == '#' || str[0] == '\r' || str[0] == '\0')//if line starts with either #, cr, nul
                {
                    continue;
                }
                // The closing tag counts only after all taps are collected. A "</filter>" that
                // arrives early is treated as a coefficient line, fails short.TryParse and throws.
                if (str.Contains("</filter>") & (filterCoefs.Count >= Profile.FirFilterNumbTaps))      // FIR ENDING
                {
                    Profile.FirFilterData = filterCoefs.ToArray();
                    break;
                }
                // Each line must hold a single Int16 value in the range -32768 to 32767, with
                // nothing else on the line.
                if (filterCoefs.Count < Profile.FirFilterNumbTaps)
                {
                    if (!short.TryParse(str, out tmpInt16))
                    {
                        throw new Exception("Error in Filter taps line " + lineRead.ToString());
                    }
                    filterCoefs.Add(tmpInt16);
                }
                else
                {
                    // A line after the last coefficient that is not "</filter>" returns false, and
                    // the coefficients read so far are not stored.
                    return false;
                }
            } // endwhile
            // If the stream ends before "</filter>", the method still returns true but
            // FirFilterData is not set.
            return true;
        }

        /// <summary>
        /// Reads an ADC or loopback ADC coefficient block from the same reader. The count comes
        /// from "num=" in the header, and the values follow one per line. The array is stored in
        /// ADCData or LpbkADC, depending on which closing tag ends the block.
        /// </summary>
        private bool parseADC(StreamReader reader, string prevLine, ref Int32 lineRead, MykonosProfileData Profile)
        {
            string str = string.Empty;
            string result = string.Empty;

            List<UInt16> adcCoefs = new List<UInt16>();
            UInt16 tmpUInt16 = 0;
            int coefCount = 0;

            // For example, "<adc-profile num=16>" becomes "16", so coefCount is 16. If the header
            // has neither tag, coefCount stays 0 and the first closing tag stores an empty array.
            if (prevLine.Contains("<adc-profile") | prevLine.Contains("<lpbk-adc-profile"))
            {
                string strT;
                if (prevLine.Contains("<lpbk-adc-profile"))
                {
                    strT = System.Text.RegularExpressions.Regex.Replace(prevLine, "<lpbk-adc-profile num=", "");
                }
                else
                {
                    strT = System.Text.RegularExpressions.Regex.Replace(prevLine, "<adc-profile num=", "");
                }
                strT = System.Text.RegularExpressions.Regex.Replace(strT, ">", "");
                if (!Int32.TryParse(strT, out coefCount))
                {
                    throw new Exception("Error in ADC coeficients count line " + lineRead.ToString());
                }
            }
            while ((str = reader.ReadLine()) != null)
            {
                lineRead++;
                if (str == null || str.Length < 1 || str[0] == '#' || str[0] == '\r' || str[0] == '\0')//if line starts with either #, cr, nul
                {
                    continue;
                }
                // The destination is chosen by the closing tag, not by the header. A block opened
                // as "<adc-profile" but closed with "</lpbk-adc-profile>" therefore lands in
                // LpbkADC.
                if ((str.Contains("</adc-profile>") | str.Contains("</lpbk-adc-profile>")) & (adcCoefs.Count >= coefCount))      // FIR ENDING
                {
                    if (str.Contains("</lpbk-adc-profile>"))
                    {
                        Profile.LpbkADC = adcCoefs.ToArray();
                    }
                    else
                    {
                        Profile.ADCData = adcCoefs.ToArray();
                    }
                    break;
                }
                // Each value must be a UInt16 from 0 to 65535; a negative or larger number throws
                // with the line number.
                if (adcCoefs.Count < coefCount)
                {
                    if (!UInt16.TryParse(str, out tmpUInt16))
                    {
                        throw new Exception("Error in ADC coefs line " + lineRead.ToString());
                    }
                    adcCoefs.Add(tmpUInt16);
                }
                else
                {
                    // A line after the last value that is not a closing tag returns false, and the
                    // values read so far are not stored.
                    return false;
                }
            } // endwhile
            return true;
        }

        /// <summary>
        /// Finds key followed by a number anywhere in text and converts that number to T. It
        /// returns false, with result set to default(T), when there is no match or the conversion
        /// fails.
        /// </summary>
        private bool ParseProfileLine<T>(string key, string text, out T result)
        {
            // The key becomes part of the regex pattern, and the keys used in this class contain
            // no regex metacharacters. The capture takes digits with at most one fractional part,
            // so a sign, a quote or a space right after "=" means no match. For example, "-5"
            // never matches.
            var regexp = new System.Text.RegularExpressions.Regex(key + @"(\d+(?:\.\d+)?)");
            var match = regexp.Match(text);
            bool success = false;
            string valStr = string.Empty;

            result = default(T);
            if (match.Success)
            {
                // For example, key "<iqRate_kHz=" on "<iqRate_kHz=122880>" captures "122880". The
                // trailing ">" is not required.
                valStr = match.Groups[1].Value;
            }
            else
            {
                return success;
            }

            // ConvertFromInvariantString ignores the current culture. When T is string, the
            // converter returns the captured text unchanged. Out-of-range values such as 300 for
            // Byte throw inside the converter, and that exception is reported here as false.
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
            if (converter != null)
            {
                try
                {
                    result = (T)converter.ConvertFromInvariantString(valStr);
                    success = true;
                }
                catch
                {
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Looks up profile in profileLUT.txt and returns a MykonosProfileData built from the
        /// matching row. When hw is connected, it also pushes the row's clock, profile and FIR
        /// filter settings to the device; otherwise it only parses the row. Throws
        /// FileNotFoundException when the table file is missing and ArgumentOutOfRangeException
        /// when no row matches.
        /// </summary>
        public MykonosProfileData LoadProfile(string resourceFolderPath, string profile, bool clearProfiles, UInt32 deviceClock_kHz)
        {
            DACDIV dacDiv = DACDIV.DACDIV_2;
            Byte txFirInterpolation = 0;
            Byte thb1Interpolation = 0;
            Byte thb2Interpolation = 1;
            UInt32 primarySigBandwidth_Hz = 0;
            UInt32 iqRate = 0;
            string filePath = Path.Combine(resourceFolderPath, "profileLUT.txt");
            string binaryResourcesFolder = resourceFolderPath;
            MykonosProfileData lutFile = null;
            if (File.Exists(filePath))
            {
                string[] lines = File.ReadAllLines(filePath);
                string[] segments = new string[30];
                bool found = false;
                foreach (string line in lines)
                {
                    // The first column is trimmed and compared case-sensitively. The loop does not
                    // stop at a match, so when several rows share a name, the last one supplies
                    // both lutFile and segments.
                    if (line.Split('\t')[0].Trim().Equals(profile))
                    {
                        found = true;
                        lutFile = new MykonosProfileData(line);  // pass forward lutname
                        segments = line.Split('\t');
                        for (int i = 0; i < segments.Length; i++)
                        {
                            segments[i] = segments[i].Trim();
                        }
                    }
                }
                if (!found)
                {
                    throw new System.ArgumentOutOfRangeException("Requested Profile not found in profileLUT.txt: " + profile);
                } // endif

                // common values
                Byte rxFirDecimation = 0;
                Byte rxDec5Decimation = 0;
                // Column 8 holds a byte for non-TX rows but divisor text such as "2.5" for TX
                // rows, so it is parsed as a byte only when the row is not TX.
                if (segments[1] != "TX")
                {
                    rxFirDecimation = byte.Parse(segments[8]);
                    rxDec5Decimation = byte.Parse(segments[12]);
                }
                Byte adcDiv = byte.Parse(segments[15]);
                Byte rhb1Decimation = byte.Parse(segments[13]);
                Byte enHighRejDec5 = byte.Parse(segments[14]);
                // decimal.Parse uses the current culture, and the cast to UInt32 drops any
                // fraction and throws OverflowException when out of range. For example, column 3
                // "100" gives 100000000 and column 4 "122.88" gives 122880.
                UInt32 adcProfilesRfBw_Hz = (UInt32)(decimal.Parse(segments[3]) * 1000000);
                UInt32 adcProfilesIqRate_kHz = (UInt32)(decimal.Parse(segments[4]) * 1000);
                UInt32 primarySig_hz = (UInt32)(decimal.Parse(segments[9]) * 1000);
                UInt32 rfPll = (UInt32)(decimal.Parse(segments[5]) * 1000);
                string clkVcoDiv = segments[6];
                Byte clkHsDiv = byte.Parse(segments[7]);
                VCODIV vcoDiv = VCODIV.VCODIV_1;
                // An unrecognised divider text falls back to VCODIV_1 here, whereas parseClocks
                // leaves the value unchanged in that case.
                switch (clkVcoDiv)
                {
                    case "1":
                        vcoDiv = VCODIV.VCODIV_1;
                        break;
                    case "1.5":
                        vcoDiv = VCODIV.VCODIV_1p5;
                        break;
                    case "2":
                        vcoDiv = VCODIV.VCODIV_2;
                        break;
                    case "3":
                        vcoDiv = VCODIV.VCODIV_3;
                        break;
                    default:
                        vcoDiv = VCODIV.VCODIV_1;
                        break;
                }

                // tx values unique
                if (segments[1] == "TX")
                {
                    if (segments[8] == "2")
                    {
                        dacDiv = DACDIV.DACDIV_2;
                    }
                    else if (segments[8] == "2.5")
                    {
                        dacDiv = DACDIV.DACDIV_2p5;
                    }
                    else if (segments[8] == "4")
                    {
                        dacDiv = DACDIV.DACDIV_4;
                    }
                    txFirInterpolation = byte.Parse(segments[14]);
                    thb1Interpolation = byte.Parse(segments[13]);
                    thb2Interpolation = byte.Parse(segments[11]);
                    primarySigBandwidth_Hz = (UInt32)(decimal.Parse(segments[2]) * 1000000);
                    iqRate = (UInt32)(decimal.Parse(segments[10]) * 1000);
                }

                if (hw.Connected)
                {
                    try
                    {
                        if (clearProfiles)  // this is false when loading ORx after TX,RX
                        {
                            // Profiles are cleared and the clocks set before the per-path profile
                            // and filter are written. When clearProfiles is false, both of these
                            // steps are skipped.
                            init_clearProfiles();
                            init_clocks(deviceClock_kHz, rfPll, vcoDiv, clkHsDiv);
                        }
                        // Column 16 names the filter file, which is looked up under a
                        // DigitalFilters subfolder of resourceFolderPath.
                        string filterPath = Path.Combine(binaryResourcesFolder, "DigitalFilters", segments[16]);
                        // A type text other than RX, TX, SNIFFER or ORX sends no profile and no
                        // filter.
                        switch (segments[1])
                        {
                            case "RX":
                                init_rxProfiles(1, ref rxFirDecimation, ref adcDiv, ref rhb1Decimation, ref rxDec5Decimation, ref enHighRejDec5, ref adcProfilesIqRate_kHz, ref adcProfilesRfBw_Hz, ref primarySig_hz);
                                init_firfilters(1, FILTERNAME.RX, filterPath);
                                break;
                            case "TX":
                                init_txProfiles(1, ref dacDiv, ref adcDiv, ref txFirInterpolation, ref thb1Interpolation, ref thb2Interpolation, ref adcProfilesIqRate_kHz, ref primarySigBandwidth_Hz, ref adcProfilesRfBw_Hz, ref iqRate, ref primarySig_hz);
                                init_firfilters(1, FILTERNAME.TX, filterPath);
                                break;
                            case "SNIFFER":
                                init_snifferProfiles(1, ref rxFirDecimation, ref adcDiv, ref rhb1Decimation, ref enHighRejDec5, ref adcProfilesIqRate_kHz, ref adcProfilesRfBw_Hz, ref primarySig_hz);
                                init_firfilters(1, FILTERNAME.SNIFFER, filterPath);
                                break;
                            case "ORX":
                                init_obsProfiles(1, ref rxFirDecimation, ref adcDiv, ref rhb1Decimation, ref enHighRejDec5, ref adcProfilesIqRate_kHz, ref adcProfilesRfBw_Hz, ref primarySig_hz);
                                init_firfilters(1, FILTERNAME.ORX, filterPath);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure during the device calls is rethrown with the original
                        // exception as InnerException, so callers see a single message.
                        throw new Exception("Loading profile failed", ex);
                    }
                }
                return lutFile;
            }
            else
            {
                // The message includes the working directory because a relative resourceFolderPath
                // is resolved against it.
                throw new FileNotFoundException("File does not exist, current directory " + Environment.CurrentDirectory.ToString() +
                    " wanted path " + filePath.ToString());
            }
        }

        /// <summary>
        /// Reads (rw 0) or writes (rw 1) the RX gain settings through "mykonos_init_gain". The
        /// second command field selects the path: 0 here, 1 in init_ObsGain and 2 in
        /// init_snifferGain. Any other rw value sends the read command but parses nothing.
        /// </summary>
        public void init_rxGain(byte rw, ref GAINMODE rx1GainMode, ref Int16 rx1GainIndex, ref Int16 rx1MaxGainIndex, ref Int16 rx1MinGainIndex, ref Int16 rx1Rssi,
                                         ref Int16 rx2GainMode, ref Int16 rx2MaxGainIndex, ref Int16 rx2MinGainIndex, ref Int16 rx2Rssi)
        {
            if (hw.Connected)
            {
                string cmd = "0,0";       // read, rx gain
                if (rw == 1)
                {
                    // rx1GainMode is appended through string concatenation, so its enum name text
                    // is sent rather than its number. The other fields are sent as decimal numbers
                    // in the order listed.
                    cmd = rw.ToString() + ",0," + rx1GainMode + "," + rx1GainIndex.ToString() + "," + rx1MaxGainIndex.ToString() + "," + rx1MinGainIndex.ToString() + "," + rx1Rssi.ToString() + "," +
                                              rx2GainMode.ToString() + "," + rx2MaxGainIndex.ToString() + "," + rx2MinGainIndex.ToString() + "," + rx2Rssi.ToString();
                }
                // The reply is kept in the class-level resp field after the method returns.
                resp = hw.Query("runapifunction mykonos_init_gain," + cmd);
                if (rw == 0) // read
                {
                    // Every reply field is parsed as Int16 and at least nine are needed. A
                    // non-numeric field throws FormatException, and a short reply throws
                    // ArgumentOutOfRangeException from the list indexer before all arguments are
                    // written.
                    List<Int16> tmp = resp.Split(',').Select(n => Int16.Parse(n)).ToList();
                    rx1GainMode = (GAINMODE)tmp[0];
                    rx1GainIndex = tmp[1];
                    rx1MaxGainIndex = tmp[2];
                    rx1MinGainIndex = tmp[3];
                    rx1Rssi = tmp[4];
                    rx2GainMode = tmp[5];
                    rx2MaxGainIndex = tmp[6];
                    rx2MinGainIndex = tmp[7];
                    rx2Rssi = tmp[8];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Same protocol as init_rxGain with path selector 1. A write sends the enum name of
        /// obsGainMode followed by four indices, and a read needs at least five Int16 fields.
        /// </summary>
        public void init_ObsGain(byte rw, ref GAINMODE obsGainMode, ref Int16 Orx1GainIndex, ref Int16 Orx2GainIndex, ref Int16 OrxMaxGainIndex, ref Int16 OrxMinGainIndex)
        {
            if (hw.Connected)
            {
                string cmd = "0,1";
                if (rw == 1)
                {
                    cmd = rw.ToString() + ",1," + obsGainMode + "," + Orx1GainIndex.ToString() + "," + Orx2GainIndex.ToString() + "," + OrxMaxGainIndex.ToString() + "," + OrxMinGainIndex.ToString();
                }
                resp = hw.Query("runapifunction mykonos_init_gain," + cmd);
                if (rw == 0) // read
                {
                    List<Int16> temp = resp.Split(',').Select(n => Int16.Parse(n)).ToList();
                    obsGainMode = (GAINMODE)temp[0];
                    Orx1GainIndex = temp[1];
                    Orx2GainIndex = temp[2];
                    OrxMaxGainIndex = temp[3];
                    OrxMinGainIndex = temp[4];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Same protocol with path selector 2. A read needs at least four Int16 fields, in the
        /// order mode, index, max, min.
        /// </summary>
        public void init_snifferGain(byte rw, ref GAINMODE snfGainMode, ref Int16 snfGainIndex, ref Int16 snfMaxGainIndex, ref Int16 snfMinGainIndex)
        {
            if (hw.Connected)
            {
                string cmd = "0,2";
                if (rw == 1)
                {
                    cmd = rw.ToString() + ",2," + snfGainMode + "," + snfGainIndex.ToString() + "," + snfMaxGainIndex.ToString() + "," + snfMinGainIndex.ToString();
                }
                resp = hw.Query("runapifunction mykonos_init_gain," + cmd);
                if (rw == 0) // read
                {
                    List<Int16> temp = resp.Split(',').Select(n => Int16.Parse(n)).ToList();
                    snfGainMode = (GAINMODE)temp[0];
                    snfGainIndex = temp[1];
                    snfMaxGainIndex = temp[2];
                    snfMinGainIndex = temp[3];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads or writes the RX channel, LO and IF settings through "mykonos_init_rxsettings".
        /// The read command is just "0", and rxChannels is sent by its enum name on write.
        /// </summary>
        public void init_rxsettings(byte rw, ref RXCHANNEL rxChannels, ref Byte rxPllUseExternalLo, ref UInt64 rxPllLoFrequency_Hz, ref Byte realIfData)
        {
            if (hw.Connected)
            {
                string cmd = "0";
                if (rw == 1)
                {    //            rw="1" write
                    cmd = rw.ToString() + "," + rxChannels + "," + rxPllUseExternalLo.ToString() + "," + rxPllLoFrequency_Hz.ToString() + "," + realIfData.ToString();
                }
                resp = hw.Query("runapifunction mykonos_init_rxsettings," + cmd);
                if (rw == 0) // read
                {
                    // Each field is parsed as UInt64 and narrowed by explicit cast to its
                    // parameter type. At least four fields are needed.
                    List<UInt64> temp = resp.Split(',').Select(n => UInt64.Parse(n)).ToList();
                    rxChannels = (RXCHANNEL)temp[0];
                    rxPllUseExternalLo = (byte)temp[1];
                    rxPllLoFrequency_Hz = temp[2];
                    realIfData = (byte)temp[3];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Write-only convenience overload. The ref arguments point at this method's own
        /// parameters, so the caller's variables are never changed.
        /// </summary>
        public void init_rxsettings(RXCHANNEL rxChannels, Byte rxPllUseExternalLo, UInt64 rxPllLoFrequency_Hz, Byte realIfData)
        {
            init_rxsettings(1, ref rxChannels, ref rxPllUseExternalLo, ref rxPllLoFrequency_Hz, ref realIfData);
        }


        /// <summary>
        /// Same read and write pattern as init_rxsettings, with six fields in the order step size,
        /// channels, external LO flag, LO frequency, then the two attenuations in mdB.
        /// </summary>
        public void init_txsettings(byte rw, ref TXATTENSTEPSIZE txStepSize, ref TXCHANNEL txChannels, ref Byte txPllUseExternalLo, ref UInt64 txPllLoFrequency_Hz, ref UInt16 tx1Atten_mdB, ref UInt16 tx2Atten_mdB)
        {
            if (hw.Connected)
            {
                string cmd = "0";
                if (rw == 1)
                {    //            rw="1" write
                    cmd = rw.ToString() + "," + txStepSize + "," + txChannels + "," + txPllUseExternalLo.ToString() + "," + txPllLoFrequency_Hz.ToString() + "," + tx1Atten_mdB.ToString() + "," + tx2Atten_mdB.ToString();
                }
                resp = hw.Query("runapifunction mykonos_init_txsettings," + cmd);
                if (rw == 0) // read
                {
                    List<UInt64> temp = resp.Split(',').Select(n => UInt64.Parse(n)).ToList();
                    txStepSize = (TXATTENSTEPSIZE)temp[0];
                    txChannels = (TXCHANNEL)temp[1];
                    txPllUseExternalLo = (byte)temp[2];
                    txPllLoFrequency_Hz = temp[3];
                    tx1Atten_mdB = (UInt16)temp[4];
                    tx2Atten_mdB = (UInt16)temp[5];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Write-only overload; it always passes rw 1 and works on parameter copies.
        /// </summary>
        public void init_txsettings(TXATTENSTEPSIZE txStepSize, TXCHANNEL txChannels, Byte txPllUseExternalLo, UInt64 txPllLoFrequency_Hz, UInt16 tx1Atten_mdB, UInt16 tx2Atten_mdB)
        {
            init_txsettings(1, ref txStepSize, ref txChannels, ref txPllUseExternalLo, ref txPllLoFrequency_Hz, ref tx1Atten_mdB, ref tx2Atten_mdB);
        }

        /// <summary>
        /// Reads or writes observation receiver settings. Unlike the other settings methods, it
        /// sends the two enums as numbers through uint casts, and it throws whenever the reply
        /// contains "ERROR", for both reads and writes.
        /// </summary>
        public void init_obsrxsettings(byte rw, ref Byte obsRxChannel, ref OBSRX_LO_SOURCE obsRxLoSource, ref UInt64 snifferPllLoFrequency_Hz, ref Byte realIfData, ref OBSRXCHANNEL defaultObsRxPath)
        {
            if (hw.Connected)
            {
                string cmd = "0";
                if (rw == 1)
                {    //            rw="1" write
                    cmd = rw.ToString() + "," + obsRxChannel + "," + (uint)obsRxLoSource + "," + snifferPllLoFrequency_Hz.ToString() + "," + realIfData.ToString() + "," + (uint)defaultObsRxPath;
                }
                resp = hw.Query("runapifunction mykonos_init_obssettings," + cmd);
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("Mykonos.init_obsrxsettings() failed: " + resp);
                }
                if (rw == 0) // read
                {
                    string[] parts = resp.Split(',');
                    // A reply with fewer than five fields leaves every argument as passed, and no
                    // error is raised.
                    if (parts.Length >= 5)
                    {
                        obsRxChannel = Byte.Parse(parts[0]);
                        obsRxLoSource = (OBSRX_LO_SOURCE)UInt32.Parse(parts[1]);
                        snifferPllLoFrequency_Hz = UInt64.Parse(parts[2]);
                        realIfData = Byte.Parse(parts[3]);
                        defaultObsRxPath = (OBSRXCHANNEL)UInt32.Parse(parts[4]);
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void init_obsrxsettings(Byte obsRxChannel, OBSRX_LO_SOURCE obsRxLoSource, UInt64 snifferPllLoFrequency_Hz, Byte realIfData, OBSRXCHANNEL defaultObsRxChannel)
        {
            init_obsrxsettings(1, ref obsRxChannel, ref obsRxLoSource, ref snifferPllLoFrequency_Hz, ref realIfData, ref defaultObsRxChannel);
        }

        /// <summary>
        /// Reads or writes the JESD204B deframer settings as sixteen comma-separated fields. The
        /// literal "0" fills the slot that comes back as temp[14], and it sits between
        /// newSysrefOnRelink and enableManualLaneXbar. A read needs at least sixteen fields, each a
        /// byte from 0 to 255.
        /// </summary>
        public void init_jesd204bdeframer(byte rw, ref byte deviceID, ref byte laneID, ref byte bankID, ref byte M, ref byte K, ref byte scramble, ref byte externalSysref, ref byte deserializerLanesEnabled, ref byte deserializerLaneCrossbar, ref byte eqSetting, ref byte invertLanePolarity, ref byte enableAutoChanXbar, ref byte lmfcOffset, ref byte newSysrefOnRelink, ref byte enableManualLaneXbar)
        {
            if (hw.Connected)
            {
                string cmd = "0";
                if (rw == 1)
                {    //            rw="1" write
                    cmd = rw.ToString() + "," + deviceID.ToString() + "," + laneID.ToString() + "," + bankID.ToString() + "," + M.ToString() + "," + K.ToString() + "," + scramble.ToString() + ","
                        + externalSysref.ToString() + "," + deserializerLanesEnabled.ToString() + "," + deserializerLaneCrossbar.ToString() + "," + eqSetting.ToString() + "," + invertLanePolarity.ToString() + ","
                        + enableAutoChanXbar.ToString() + "," + lmfcOffset.ToString() + "," + newSysrefOnRelink.ToString() + "," + "0" + "," + enableManualLaneXbar.ToString();
                }
                resp = hw.Query("runapifunction mykonos_init_jesd204bdeframer," + cmd);
                if (rw == 0) // read
                {
                    List<byte> temp = resp.Split(',').Select(n => byte.Parse(n)).ToList();
                    deviceID = temp[0];
                    laneID = temp[1];
                    bankID = temp[2];
                    M = temp[3];
                    K = temp[4];
                    scramble = temp[5];
                    externalSysref = temp[6];
                    deserializerLanesEnabled = temp[7];
                    deserializerLaneCrossbar = temp[8];
                    eqSetting = temp[9];
                    invertLanePolarity = temp[10];
                    enableAutoChanXbar = temp[11];
                    lmfcOffset = temp[12];
                    newSysrefOnRelink = temp[13];
                    // temp[14] is depreciated
                    enableManualLaneXbar = temp[15];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Same as the sixteen-field overload, except that enableManualLaneXbar is always written
        /// as 0. On a read, its value is parsed into a local and discarded, although a sixteenth
        /// field is still required.
        /// </summary>
        public void init_jesd204bdeframer(byte rw, ref byte deviceID, ref byte laneID, ref byte bankID, ref byte M, ref byte K, ref byte scramble, ref byte externalSysref, ref byte deserializerLanesEnabled, ref byte deserializerLaneCrossbar, ref byte eqSetting, ref byte invertLanePolarity, ref byte enableAutoChanXbar, ref byte lmfcOffset, ref byte newSysrefOnRelink)
        {
            byte enableManualLaneXbar = 0;
            if (hw.Connected)
            {
                string cmd = "0";
                if (rw == 1)
                {    //            rw="1" write
                    cmd = rw.ToString() + "," + deviceID.ToString() + "," + laneID.ToString() + "," + bankID.ToString() + "," + M.ToString() + "," + K.ToString() + "," + scramble.ToString() + ","
                        + externalSysref.ToString() + "," + deserializerLanesEnabled.ToString() + "," + deserializerLaneCrossbar.ToString() + "," + eqSetting.ToString() + "," + invertLanePolarity.ToString() + ","
                        + enableAutoChanXbar.ToString() + "," + lmfcOffset.ToString() + "," + newSysrefOnRelink.ToString() + "," + "0" + "," + enableManualLaneXbar.ToString();
                }
                resp = hw.Query("runapifunction mykonos_init_jesd204bdeframer," + cmd);
                if (rw == 0) // read
                {
                    List<byte> temp = resp.Split(',').Select(n => byte.Parse(n)).ToList();
                    deviceID = temp[0];
                    laneID = temp[1];
                    bankID = temp[2];
                    M = temp[3];
                    K = temp[4];
                    scramble = temp[5];
                    externalSysref = temp[6];
                    deserializerLanesEnabled = temp[7];
                    deserializerLaneCrossbar = temp[8];
                    eqSetting = temp[9];
                    invertLanePolarity = temp[10];
                    enableAutoChanXbar = temp[11];
                    lmfcOffset = temp[12];
                    newSysrefOnRelink = temp[13];
                    // temp[14] is depreciated
                    enableManualLaneXbar = temp[15];
                }

            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }
    }//class
}//nameSpace
