/*
 * Holds five SPI settings as public properties, gives them fixed defaults, and turns them into and
 * back from comma-separated text. ToString writes the four bytes as decimal numbers and the drive
 * strength as its unsigned value, in the same order that FromString reads them, so the output of
 * one can be parsed by the other.
 */
using System;
using System.ComponentModel;

namespace DorreRex
{
    public class TaliseSpiSettings
    {
        public byte MsbFirst { get; set; }
        public byte EnSpiStreaming { get; set; }
        public byte AutoIncAddrUp { get; set; }
        public byte FourWireMode { get; set; }
        public CmosPadDrvStrength CmosPadDrvStr { get; set; }

        /// <summary>
        /// With these defaults ToString returns "1,0,1,1,16", because CmosPadDrv2X is 0x10.
        /// </summary>
        public TaliseSpiSettings()
        {
            MsbFirst = 1;
            EnSpiStreaming = 0;
            AutoIncAddrUp = 1;
            FourWireMode = 1;
            CmosPadDrvStr = TaliseSpiSettings.CmosPadDrvStrength.CmosPadDrv2X;
        }

        public override string ToString()
        {
            return MsbFirst.ToString() + "," + EnSpiStreaming.ToString() + "," + AutoIncAddrUp.ToString() + "," + FourWireMode.ToString() + "," + ((uint)CmosPadDrvStr).ToString();
        }

        /// <summary>
        /// Throws ArgumentException unless there are exactly five fields; byte.Parse throws on text
        /// that isn't a number from 0 to 255, and since properties are set one by one, a failure
        /// leaves the earlier ones already changed.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] strArr = stringToParse.Split(',');
            if (strArr.Length != 5)
            {
                throw new System.ArgumentException("stringToParse parameter has incorrect number of comma separated values");
            }

            MsbFirst = byte.Parse(strArr[0]);
            EnSpiStreaming = byte.Parse(strArr[1]);
            AutoIncAddrUp = byte.Parse(strArr[2]);
            FourWireMode = byte.Parse(strArr[3]);
            // The cast does not check the value, so "1,0,1,1,5" stores 5 even though no member has
            // that value.
            CmosPadDrvStr = (TaliseSpiSettings.CmosPadDrvStrength)(uint.Parse(strArr[4]));
        }

        /// <summary>
        /// The numeric values do not rise with drive strength: 3X is 0x03 while 2X is 0x10.
        /// </summary>
        public enum CmosPadDrvStrength
        {
            [Description("TAL_CMOSPAD_DRV_1X ")]
            CmosPadDrv1X = 0x00,    //    0 : TAL_CMOSPAD_DRV_1X
            [Description("TAL_CMOSPAD_DRV_2X ")]
            CmosPadDrv2X = 0x10,    //    16 : TAL_CMOSPAD_DRV_2X
            [Description("TAL_CMOSPAD_DRV_3X ")]
            CmosPadDrv3X = 0x03,    //    3 : TAL_CMOSPAD_DRV_3X
            [Description("TAL_CMOSPAD_DRV_4X ")]
            CmosPadDrv4X = 0x11,    //    17 : TAL_CMOSPAD_DRV_4X
            [Description("TAL_CMOSPAD_DRV_5X ")]
            CmosPadDrv5X = 0x0F,    //    15 : TAL_CMOSPAD_DRV_5X
            [Description("TAL_CMOSPAD_DRV_6X ")]
            CmosPadDrv6X = 0x13,    //    19 : TAL_CMOSPAD_DRV_6X
            [Description("TAL_CMOSPAD_DRV_8X ")]
            CmosPadDrv8X = 0x17,    //    23 : TAL_CMOSPAD_DRV_8X
            [Description("TAL_CMOSPAD_DRV_10X")]
            CmosPadDrv10X = 0x1F,    // 31 : TAL_CMOSPAD_DRV_10X
        }
    }
}
