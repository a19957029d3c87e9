namespace Telritix.Generic
{
    /// <summary>
    /// Each member is one bit, so combined members equal the OR of their single members, e.g.
    /// ORx1ORx2Enable 0x0c = 0x04 | 0x08.
    /// </summary>
    public enum BbicChannel
    {
        Rx1Enable = 0x01,
        Rx2Enable = 0x02,
        Rx1Rx2Enable = 0x03,
        ORx1Enable = 0x04,
        ORx2Enable = 0x08,
        ORx1ORx2Enable = 0x0c,
        LoopBack1Enable = 0x10,
        LoopBack2Enable = 0x20, 
        Tx1Enable = 0x40,
        Tx2Enable = 0x80, 
        Tx1Tx2Enable = 0xc0
    }

    /// <summary>
    /// Observation receiver states.
    /// </summary>
    public enum ObservationReceiver
    {
        OBS_OFF = 0x00,   // normal operation
        OBS1_ONLY = 0x01,   // Observation receiver 1 only
        OBS2_ONLY = 0x02,   // Observation receiver 2 only
        OBS1_OBS2 = 0x03    // Observation receiver 1 and 2
    }

    public enum ReceiveFramerOptions
    {
        FRAMER_A = 0x00,
        FRAMER_B = 0x01,
        /// <summary>
        /// With no explicit value this takes the next integer, 0x02, which is not FRAMER_A |
        /// FRAMER_B. A reorder or insert above shifts it.
        /// </summary>
        FRAMER_A_AND_FRAMER_B
    }
    /// <summary>
    /// Receiver states.
    /// </summary>
    public enum Receiver                    
    {
        /// <summary>
        /// Bit 0 is receiver 1 and bit 1 is receiver 2, so RX1_RX2 0x03 = RX1_ONLY | RX2_ONLY.
        /// </summary>
        RX_OFF = 0x00,   // normal operation
        RX1_ONLY = 0x01,   // receiver 1 only
        RX2_ONLY = 0x02,   // receiver 2 only
        RX1_RX2 = 0x03,   // receiver 1 and 2
    }

    public enum TrackingCalibrations
    {
        /// <summary>
        /// These are consecutive indices, not bit masks, so they cannot be OR-combined.
        /// </summary>
        Rx1QECTrack = 0x00,   
        Rx2QECTrack = 0x01,   
        Tx1LOLTrack = 0x02,   
        Tx2LOLTrack = 0x03, 
        Tx1QECTrack = 0x04,
        Tx2QECTrack = 0x05
    }

    public enum TransmitDeframerOptions
    {
        DEFRAMER_A = 0x00,
        DEFRAMER_B = 0x01,
        /// <summary>
        /// This implicitly takes 0x02, the value after DEFRAMER_B.
        /// </summary>
        DEFRAMER_A_AND_DEFRAMER_B
    }

    /// <summary>
    /// Transmitter states.
    /// </summary>
    public enum Transmitter
    {
        TX_OFF = 0x00,   // normal operation
        TX1_ONLY = 0x01,   // transmitter 1 only
        TX2_ONLY = 0x02,   // transmitter 2 only
        TX1_TX2 = 0x03,   // transmitter 1 and 2
    }
}
