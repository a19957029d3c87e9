/*
 * Holds one set of timing and enable settings as plain settable properties, and the constructor
 * loads a default profile into them. Nothing here checks a value or relates one value to another,
 * so a consumer receives exactly what was last assigned.
 */
using System;

namespace DorreRex
{
    /// <summary>
    /// Sealed, so a new setting cannot come from a subclass: it needs a property here and, for a
    /// non-zero default, an assignment in the constructor.
    /// </summary>
    public sealed class TddFsmParameters_us
    {
        /// <summary>
        /// The UInt32 settings act as switches or counts. The constructor gives them only the
        /// values 0 and 1, but no setter limits them to that range.
        /// </summary>
        public UInt32 TddSecondPtrEnable { get; set; }
        public UInt32 TddLoopCount { get; set; }
        public UInt32 TddContRxCapture { get; set; }
        public UInt32 TddContTxTransmit { get; set; }
        public UInt32 TddSyncExtTrig { get; set; }
        public UInt32 TddEnableSnRxPtr { get; set; }
        public UInt32 TddEnableOrx1SnifferLoPtrs { get; set; }
        public UInt32 TddEnableOrx2SnifferLoPtrs { get; set; }
        /// <summary>
        /// Every default pointer below lies between 0.0 and this default of 10000.0.
        /// </summary>
        public double TddFrameCount_us { get; set; }
        /// <summary>
        /// Each channel gets an On/Off pair in the first pointer set. Pairs are stored as given, so
        /// an Off earlier than its On, or one beyond TddFrameCount_us, is not rejected here.
        /// </summary>
        public double TddTx1OnPtr_us { get; set; }
        public double TddTx1OffPtr_us { get; set; }
        public double TddTx2OnPtr_us { get; set; }
        public double TddTx2OffPtr_us { get; set; }
        public double TddRx1OnPtr_us { get; set; }
        public double TddRx1OffPtr_us { get; set; }
        public double TddRx2OnPtr_us { get; set; }
        public double TddRx2OffPtr_us { get; set; }
        public double TddOrx1TxLoOnPtr_us { get; set; }
        public double TddOrx1TxLoOffPtr_us { get; set; }
        public double TddOrx2TxLoOnPtr_us { get; set; }
        public double TddOrx2TxLoOffPtr_us { get; set; }
        /// <summary>
        /// There is one delay per channel of the first set, each defaulting to 0.0 and set
        /// independently of the On/Off pairs above.
        /// </summary>
        public double TddTx1DataPathDel_us { get; set; }
        public double TddTx2DataPathDel_us { get; set; }
        public double TddRx1DataPathDel_us { get; set; }
        public double TddRx2DataPathDel_us { get; set; }
        public double TddOrx1TxLoDataPathDel_us { get; set; }
        public double TddOrx2TxLoDataPathDel_us { get; set; }
        /// <summary>
        /// The Tdd2nd values mirror the first set one for one and all default to 0.0, in line with
        /// TddSecondPtrEnable starting at 0.
        /// </summary>
        public double Tdd2ndTx1OnPtr_us { get; set; }
        public double Tdd2ndTx1OffPtr_us { get; set; }
        public double Tdd2ndTx2OnPtr_us { get; set; }
        public double Tdd2ndTx2OffPtr_us { get; set; }
        public double Tdd2ndRx1OnPtr_us { get; set; }
        public double Tdd2ndRx1OffPtr_us { get; set; }
        public double Tdd2ndRx2OnPtr_us { get; set; }
        public double Tdd2ndRx2OffPtr_us { get; set; }
        public double Tdd2ndOrx1TxLoOnPtr_us { get; set; }
        public double Tdd2ndOrx1TxLoOffPtr_us { get; set; }
        public double Tdd2ndOrx2TxLoOnPtr_us { get; set; }
        public double Tdd2ndOrx2TxLoOffPtr_us { get; set; }
        public double Tdd2ndTx1DataPathDel_us { get; set; }
        public double Tdd2ndTx2DataPathDel_us { get; set; }
        public double Tdd2ndRx1DataPathDel_us { get; set; }
        public double Tdd2ndRx2DataPathDel_us { get; set; }
        public double Tdd2ndOrx1TxLoDataPathDel_us { get; set; }
        public double Tdd2ndOrx2TxLoDataPathDel_us { get; set; }
        /// <summary>
        /// This pair defaults to 0.0 and 10000.0, the full default frame. Apart from Tx and Rx, it
        /// is the only On/Off pair with a non-zero default.
        /// </summary>
        public double TddExtTrigOnPtr_us { get; set; }
        public double TddExtTrigOffPtr_us { get; set; }
        /// <summary>
        /// These pointers and delays default to 0.0, matching their switches TddEnableSnRxPtr,
        /// TddEnableOrx1SnifferLoPtrs and TddEnableOrx2SnifferLoPtrs, which start at 0.
        /// </summary>
        public double TddSnRxOnPtr_us { get; set; }
        public double TddSnRxOffPtr_us { get; set; }
        public double TddOrx1SnifferLoOnPtr_us { get; set; }
        public double TddOrx1SnifferLoOffPtr_us { get; set; }
        public double TddOrx2SnifferLoOnPtr_us { get; set; }
        public double TddOrx2SnifferLoOffPtr_us { get; set; }
        public double TddSnRxDataPathDel_us { get; set; }
        public double TddOrx1SnifferLoPathDel_us { get; set; }
        public double TddOrx2SnifferLoPathDel_us { get; set; }
        /// <summary>
        /// Both sets of IntCals pointers default to 0.0 for On and Off alike.
        /// </summary>
        public double TddIntCalsOnPtr_us { get; set; }
        public double TddIntCalsOffPtr_us { get; set; }
        public double Tdd2ndIntCalsOnPtr_us { get; set; }
        public double Tdd2ndIntCalsOffPtr_us { get; set; }

        /// <summary>
        /// Assigns every property, zeros included, so changing a default means editing the matching
        /// line here.
        /// </summary>
        public TddFsmParameters_us()
        {
            TddSecondPtrEnable = 0;
            TddLoopCount = 0;
            // TddContRxCapture and TddContTxTransmit are the only UInt32 settings that start at 1.
            TddContRxCapture = 1;
            TddContTxTransmit = 1;
            TddSyncExtTrig = 0;
            TddEnableSnRxPtr = 0;
            TddEnableOrx1SnifferLoPtrs = 0;
            TddEnableOrx2SnifferLoPtrs = 0;
            TddFrameCount_us = 10000.0;
            // Both Tx channels share the default window 0.0 to 1500.0.
            TddTx1OnPtr_us = 0.0;
            TddTx1OffPtr_us = 1500.0;
            TddTx2OnPtr_us = 0.0;
            TddTx2OffPtr_us = 1500.0;
            // The default Rx window of 2000.0 to 5000.0 starts 500.0 after the Tx Off value of
            // 1500.0. The default Tx and Rx windows therefore do not overlap, and both end well
            // before 10000.0.
            TddRx1OnPtr_us = 2000.0;
            TddRx1OffPtr_us = 5000.0;
            TddRx2OnPtr_us = 2000.0;
            TddRx2OffPtr_us = 5000.0;
            // The TxLo pointers default to equal On and Off values of 0.0.
            TddOrx1TxLoOnPtr_us = 0.0;
            TddOrx1TxLoOffPtr_us = 0.0;
            TddOrx2TxLoOnPtr_us = 0.0;
            TddOrx2TxLoOffPtr_us = 0.0;
            TddTx1DataPathDel_us = 0.0;
            TddTx2DataPathDel_us = 0.0;
            TddRx1DataPathDel_us = 0.0;
            TddRx2DataPathDel_us = 0.0;
            TddOrx1TxLoDataPathDel_us = 0.0;
            TddOrx2TxLoDataPathDel_us = 0.0;
            Tdd2ndTx1OnPtr_us = 0.0;
            Tdd2ndTx1OffPtr_us = 0.0;
            Tdd2ndTx2OnPtr_us = 0.0;
            Tdd2ndTx2OffPtr_us = 0.0;
            Tdd2ndRx1OnPtr_us = 0.0;
            Tdd2ndRx1OffPtr_us = 0.0;
            Tdd2ndRx2OnPtr_us = 0.0;
            Tdd2ndRx2OffPtr_us = 0.0;
            Tdd2ndOrx1TxLoOnPtr_us = 0.0;
            Tdd2ndOrx1TxLoOffPtr_us = 0.0;
            Tdd2ndOrx2TxLoOnPtr_us = 0.0;
            Tdd2ndOrx2TxLoOffPtr_us = 0.0;
            Tdd2ndTx1DataPathDel_us = 0.0;
            Tdd2ndTx2DataPathDel_us = 0.0;
            Tdd2ndRx1DataPathDel_us = 0.0;
            Tdd2ndRx2DataPathDel_us = 0.0;
            Tdd2ndOrx1TxLoDataPathDel_us = 0.0;
            Tdd2ndOrx2TxLoDataPathDel_us = 0.0;
            TddExtTrigOnPtr_us = 0.0;
            TddExtTrigOffPtr_us = 10000.0;
            TddSnRxOnPtr_us = 0.0;
            TddSnRxOffPtr_us = 0.0;
            TddOrx1SnifferLoOnPtr_us = 0.0;
            TddOrx1SnifferLoOffPtr_us = 0.0;
            TddOrx2SnifferLoOnPtr_us = 0.0;
            TddOrx2SnifferLoOffPtr_us = 0.0;
            TddSnRxDataPathDel_us = 0.0;
            TddOrx1SnifferLoPathDel_us = 0.0;
            TddOrx2SnifferLoPathDel_us = 0.0;
            TddIntCalsOnPtr_us = 0.0;
            TddIntCalsOffPtr_us = 0.0;
            Tdd2ndIntCalsOnPtr_us = 0.0;
            Tdd2ndIntCalsOffPtr_us = 0.0;
        }        
    }
}
