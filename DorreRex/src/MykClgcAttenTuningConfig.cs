/*
 * Holds the closed-loop gain control (CLGC) attenuation tuning settings for two transmit channels
 * and converts them to and from a six-value comma-separated string, with FromString reading fields
 * in the same order that toString writes them.
 */
using System;

namespace DorreRex
{
    public class MykClgcAttenTuningConfig
    {
        public Mykonos.CLGC_ATTEN_TUNING_MODES_TYPE tx1AttenTuningLimitMode { get; set; }
        public Mykonos.CLGC_ATTEN_TUNING_MODES_TYPE tx2AttenTuningLimitMode { get; set; }
        public UInt32 tx1AttenTuningPreset { get; set; }
        public UInt32 tx2AttenTuningPreset { get; set; }
        public UInt32 tx1AttenTuningRange { get; set; }
        public UInt32 tx2AttenTuningRange { get; set; }

        public MykClgcAttenTuningConfig()
        {
            // Each field starts with the discard mode and a zero preset and range until FromString
            // or a setter changes it.
            tx1AttenTuningLimitMode = Mykonos.CLGC_ATTEN_TUNING_MODES_TYPE.MYK_CLGC_ATTEN_DISCARD;
            tx2AttenTuningLimitMode = Mykonos.CLGC_ATTEN_TUNING_MODES_TYPE.MYK_CLGC_ATTEN_DISCARD;
            tx1AttenTuningPreset = 0;
            tx2AttenTuningPreset = 0;
            tx1AttenTuningRange = 0;
            tx2AttenTuningRange = 0;
        }

        public void FromString(String stringToParse)
        {
            String[] stringList = stringToParse.Split(',');
            // Exactly six fields are required, for example "0,0,10,10,5,5", where the order is tx1
            // mode, tx2 mode, tx1 preset, tx2 preset, tx1 range, tx2 range.
            if (stringList.Length != 6)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            // Fields are assigned one by one, so if parsing fails partway, the earlier fields have
            // already changed.
            this.tx1AttenTuningLimitMode = (Mykonos.CLGC_ATTEN_TUNING_MODES_TYPE)(UInt32.Parse(stringList[0]));
            this.tx2AttenTuningLimitMode = (Mykonos.CLGC_ATTEN_TUNING_MODES_TYPE)(UInt32.Parse(stringList[1]));
            this.tx1AttenTuningPreset = UInt32.Parse(stringList[2]);
            this.tx2AttenTuningPreset = UInt32.Parse(stringList[3]);
            this.tx1AttenTuningRange = UInt32.Parse(stringList[4]);
            this.tx2AttenTuningRange = UInt32.Parse(stringList[5]);
        }
        public String toString()
        {
            // Each mode is written as its GetHashCode value, followed by the four numbers.
            return (this.tx1AttenTuningLimitMode.GetHashCode() + "," + this.tx2AttenTuningLimitMode.GetHashCode() + "," + this.tx1AttenTuningPreset + "," + this.tx2AttenTuningPreset + "," + this.tx1AttenTuningRange + "," + this.tx2AttenTuningRange);
        }
    }

}
