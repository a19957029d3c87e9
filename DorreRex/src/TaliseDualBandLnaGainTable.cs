using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorreRex;

namespace DorreRex
{
    /// <summary>
    /// Class defines methods for managing Talise Dual port Lna Gain Tables
    /// 
    /// Each element in the gain index has the following structure
    /// Dualband Control, uint8, control for enabling the external pins
    /// Dualband Gain, uint8, gain step for updating the external pins
    /// </summary>
    public class TaliseDualBandLnaGainTable
    {
        /// <summary>
        /// Defines number of bytes for each GainTableIndex in the serialized GainTable data that is sent to the device
        /// The size of fields involved in the serialized data is calculated from sizeof(DualbandControl) + sizeof(DualbandGain)
        /// </summary>
        public byte NumBytesPerIndex { get { return 2; } }


        /// <summary>
        /// Define the Lna Gain Table entries
        /// </summary>
        public List<GainTableIndex> GainTable { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TaliseDualBandLnaGainTable()
        {
            GainTable = new List<GainTableIndex>();
        }

        /// <summary>
        /// Update the Lna gain index structure from input file
        /// This routine checks the number of arguments passed but it does not check the value ranges to avoid
        /// adding the Talise specific limitations to a common interface library
        /// </summary>
        /// <param name="csvFileName">filename to load comma separate values from</param>
        public void LoadFromCsv(string csvFileName)
        {
            // Cleared before parsing, so a file that throws partway leaves only the rows read
            // before the bad line.
            GainTable.Clear(); // Clear existing Gain Table entries

            // GainTableIndex is a struct, so List.Add stores a copy and reusing this instance does
            // not change earlier entries.
            GainTableIndex newGainTableIndex = new GainTableIndex();

            string[] gainTableFileData = File.ReadAllText(csvFileName).Split('\n');
            for (int i = 0; i < gainTableFileData.Length; ++i)
            {
                if (gainTableFileData[i].Contains(','))
                {
                    string[] entry = gainTableFileData[i].Split(',');
                    // Every line containing a comma must have exactly two fields; "1,2,3" or a
                    // header row throws. A trailing '\r' from CRLF lines is accepted by
                    // byte.Parse.
                    if (entry.Length != 2)
                    {
                        throw new InvalidNumArgsException("Incorrect number of comma separated values");
                    }
                    newGainTableIndex.DualbandControl = byte.Parse(entry[0]);
                    newGainTableIndex.DualbandGain = byte.Parse(entry[1]);

                    GainTable.Add(newGainTableIndex);
                }
            }
        }

        /// <summary>
        /// Count is truncated to a byte, so only 255 entries fit: 300 entries report 44, and
        /// Serialize then writes only the first 44.
        /// </summary>
        public byte Count { get { return (byte)GainTable.Count; } }

        /// <summary>
        /// Serialize the Gain Table into an array of uint8_t values for writing to the device
        /// </summary>
        /// <returns>Serialized gain table</returns>
        public byte[] Serialize()
        {
            // each gain table index have Dualband control + Dualband gain
            byte[] retVal = new byte[Count * NumBytesPerIndex];

            // Two bytes per entry, control then gain: 3 entries give 6 bytes.
            int j = 0;
            for (uint i = 0; i < Count; ++i)
            {
                retVal[j++] = GainTable[(int)i].DualbandControl;
                retVal[j++] = GainTable[(int)i].DualbandGain;
            }
            return retVal;
        }

        public struct GainTableIndex
        {
            public byte DualbandControl { get; set; }
            public byte DualbandGain { get; set; }
        }
    }

}
