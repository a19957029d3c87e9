using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorreRex;


namespace DorreRex
{
    /// <summary>
    /// Class defines methods for managing Talise ORx Gain Tables
    /// 
    /// Each element in the ORx gain table has the following structure
    /// rx feGain, uint8, external control specifies LNA gain to set
    /// extControl, uint8, selects and enables external gain control
    /// adcTiaGain, uint8, corresponds to the TIA internal gain element to set
    /// digGain, int16, corresponds to the digital gain needed to compensate for the LNA, TIA and ADC rx path gains
    /// </summary>
    public class TaliseOrxGainTable
    {
        /// <summary>
        /// Defines number of bytes for each GainTableIndex in the serialized GainTable data that is sent to the device
        /// The size of fields involved in the serialized data is calculated from sizeof(rxFeGain) + sizeof(extControl)
        /// + sizeof(adcTiaGain) + sizeof(digGain)
        /// </summary>
        public byte NumBytesPerIndex { get { return 5; } }

        
        /// <summary>
        /// Define the Gain Table entries
        /// </summary>
        public List<GainTableIndex> GainTable { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TaliseOrxGainTable()
        {
            GainTable = new List<GainTableIndex>();
        }

        /// <summary>
        /// Update the gain index structure from input file
        /// This routine does not check the value ranges to avoid
        /// adding the Talise specific limitations to a common interface library
        /// csv format: externalLnaControl,tiaGainControl,adcTiaGainControl,digitalGainControl
        /// </summary>
        /// <param name="csvFileName">filename to load comma separate values from</param>
        public void LoadFromCsv(string csvFileName)
        {
            // Cleared before parsing, so a file that throws partway leaves only the rows read
            // before the bad line.
            GainTable.Clear(); // Clear existing Gain Table entries

            // GainTableIndex is a struct, so List.Add stores a copy and reusing this instance for
            // every row is safe for earlier entries.
            GainTableIndex newGainTableIndex = new GainTableIndex();

            string[] gainTableFileData = File.ReadAllText(csvFileName).Split('\n');
            for (int i = 0; i < gainTableFileData.Length; ++i)
            {
                // Lines without a comma are skipped. Other lines need four integers; a trailing
                // '\r' is accepted as white space, a header row throws FormatException, and fields
                // past the fourth are ignored.
                if (gainTableFileData[i].Contains(','))
                {
                    string[] entry = gainTableFileData[i].Split(',');
                    newGainTableIndex.rxFeGain = byte.Parse(entry[0]);
                    newGainTableIndex.extControl = byte.Parse(entry[1]);
                    newGainTableIndex.adcTiaGain = byte.Parse(entry[2]);
                    newGainTableIndex.digGain = short.Parse(entry[3]);
                    
                    GainTable.Add(newGainTableIndex);
                }
            }
        }

        public UInt32 Count { get { return (UInt32)GainTable.Count; } }

        /// <summary>
        /// Serialize the Gain Table into an array of uint8_t values for writing to the device
        /// </summary>
        /// <returns>Serialized gain table</returns>
        public byte[] Serialize()
        {
            // Five bytes per entry: 10 entries give a 50-byte array, an empty table an empty
            // array.
            byte[] retVal = new byte[Count * NumBytesPerIndex];

            uint j = 0;
            for (int i = 0; i < Count; ++i)
            {
                retVal[j++] = GainTable[i].rxFeGain;
                retVal[j++] = GainTable[i].extControl;
                retVal[j++] = GainTable[i].adcTiaGain;
                // digGain goes out little-endian, low byte first: -2 (0xFFFE) becomes 0xFE, 0xFF.
                retVal[j++] = (byte)(GainTable[i].digGain);
                retVal[j++] = (byte)(GainTable[i].digGain >> 8);
            }
            return retVal;
        }

        public struct GainTableIndex
        {
            public byte rxFeGain { get; set; }
            public byte extControl { get; set; }
            public byte adcTiaGain { get; set; }
            public Int16 digGain { get; set; }
        }
    }

}
