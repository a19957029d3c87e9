/*
 * Sends deframer and framer debug operations as text commands over one shared hardware client,
 * with small data classes and flag enums for their arguments and results. Each command method
 * first checks hw.Connected and throws InvalidOperationException when it is false; otherwise it
 * sends one "runapifunction" line through hw.Query. Single-value reads reject any reply containing
 * "ERROR" and parse the rest as hexadecimal, while writes accept only the exact reply "OK\n".
 * framerGetPatternGen is the one multi-step exchange: a byte count, a binary payload decoded by
 * MykPatternGenerator.deserialize, then a trailing status line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DorreRex
{
    /// <summary>
    /// Only one instance exists, reached through Instance. The private constructor binds it to the
    /// client's own singleton, so all callers share one connection and one resp field.
    /// </summary>
    public sealed class Dbg
    {
        /// <summary>
        /// Created during type initialization, so hw is captured when Dbg is first used, before any
        /// command method runs.
        /// </summary>
        private static readonly Dbg _instance = new Dbg();

        /// <summary>
        /// Set once in the private constructor. Every command reads hw.Connected before sending
        /// anything through it.
        /// </summary>
        private Zc706TcpipClient hw;
        /// <summary>
        /// Writes succeed only on this exact reply, newline included. "OK" without the "\n", or
        /// with extra text, counts as an error.
        /// </summary>
        const string ack = "OK\n";
        public static Dbg Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The command methods take plain bytes rather than these enums, so callers cast; for
        /// example, (byte)MykJesdCoreType.MYK_OBS_FRAMER sends 2.
        /// </summary>
        public enum MykJesdCoreType
        {
            MYK_FRAMER = 0,
            MYK_DEFRAMER = 1,
            MYK_OBS_FRAMER = 2
        };
        
        public enum MykCtrSelType
        {
            MYK_BAD_DISP_CNTR = 0,
            MYK_NIT_CNTR = 1,
            MYK_UEKC_CNTR = 2
        };

        public enum MykLaneSelType
        {
            MYK_LANE_0 = 0,
            MYK_LANE_1 = 1,
            MYK_LANE_2 = 2,
            MYK_LANE_3 = 3
        };

        /// <summary>
        /// MYK_CLEAR_RESET is the bitwise OR of the other two values (0x01 | 0x02 = 0x03).
        /// </summary>
        public enum MykHandleType
        {
            MYK_CLEAR = 0x01,
            MYK_RESET = 0x02,
            MYK_CLEAR_RESET = 0x03
        };

        /// <summary>
        /// Each value is a single bit, so values can be ORed into one mask byte; for example,
        /// MYK_SYNC_BADDISP | MYK_SYNC_NIT = 0x06.
        /// </summary>
        public enum MykSyncMaskType
        {
            MYK_SYNC_BADDISP = 0x04,
            MYK_SYNC_NIT = 0x02,
            MYK_SYNC_UEKC = 0x01
        };

        /// <summary>
        /// Uses the same low three bits as MykSyncMaskType, plus MYK_IRQ_CMM at 0x08; all four
        /// together give 0x0F.
        /// </summary>
        public enum MykIrqMaskType
        {
            MYK_IRQ_CMM = 0x08,
            MYK_IRQ_BADDISP = 0x04,
            MYK_IRQ_NIT = 0x02,
            MYK_IRQ_UEKC = 0x01
        };

        /// <summary>
        /// These codes are not single bits, so they cannot be combined. One code at a time is cast
        /// to byte for an errType parameter.
        /// </summary>
        public enum MykErrType
        {
            MYK_CMM = 123,         // 0x7B
            MYK_BADDISP = 109,     // 0x6D
            MYK_NIT = 110,         // 0x6E
            MYK_UEKC = 111         // 0x6F
        };

        /// <summary>
        /// Holds one counter byte per error kind for a single lane, the same three values
        /// deframerRdErrCntr returns through its out parameters.
        /// </summary>
        public class MykLaneError
        {
            private byte badDispCntr;
            private byte nitCntr;
            private byte uekcCntr;

            public byte BadDispCntr
            {
                get { return badDispCntr; }
                set { badDispCntr = value; }
            }

            public byte NitCntr
            {
                get { return nitCntr; }
                set { nitCntr = value; }
            }

            public byte UekcCntr
            {
                get { return uekcCntr; }
                set { uekcCntr = value; }
            }
            public MykLaneError()
            {
                badDispCntr = 0;
                nitCntr = 0;
                uekcCntr = 0;
            }


            
        }

        /// <summary>
        /// Holds deframer readings. The constructor creates all four lane objects, so Lane0 to
        /// Lane3 are non-null unless reassigned.
        /// </summary>
        public class MykDeframerStatus
        {
            
            private byte deframerStatus;
            private byte deframerStatus2;
            private byte fifoDepth;
            private byte phaseOffsetLFMC_sysref;
            private byte fifoFullEMpty;
            private MykLaneError lane0;
            private MykLaneError lane1;
            private MykLaneError lane2;
            private MykLaneError lane3;
            private byte irqMask;
            private byte syncMask;
            private byte errCntrMax;
            private byte enabledLanes;

            public byte DeframerStatus
            {
                get { return deframerStatus; }
                set { deframerStatus = value; }
            }
            public byte DeframerStatus2
            {
                get { return deframerStatus2; }
                set { deframerStatus2 = value; }
            }
            public byte FifoDepth
            {
                get { return fifoDepth; }
                set { fifoDepth = value; }
            }
            public byte PhaseOffsetLFMC_sysref
            {
                get { return phaseOffsetLFMC_sysref; }
                set { phaseOffsetLFMC_sysref = value; }
            }
            public byte FifoFullEMpty
            {
                get { return fifoFullEMpty; }
                set { fifoFullEMpty = value; }
            }
            public MykLaneError Lane0
            {
                get { return lane0; }
                set { lane0 = value; }
            }
            public MykLaneError Lane1
            {
                get { return lane1; }
                set { lane1 = value; }
            }
            public MykLaneError Lane2
            {
                get { return lane2; }
                set { lane2 = value; }
            }
            public MykLaneError Lane3
            {
                get { return lane3; }
                set { lane3 = value; }
            }
            public byte IrqMask
            {
                get { return irqMask; }
                set { irqMask = value; }
            }

            public byte SyncMask
            {
                get { return syncMask; }
                set { syncMask = value; }
            }
            public byte ErrCntrMax
            {
                get { return errCntrMax; }
                set { errCntrMax = value; }
            }
            public byte EnabledLanes
            {
                get { return enabledLanes; }
                set { enabledLanes = value; }
            }
            public MykDeframerStatus()
            {
                deframerStatus = 0;
                deframerStatus2 = 0;
                fifoDepth = 0;
                phaseOffsetLFMC_sysref = 0;
                fifoFullEMpty = 0;
                lane0 = new MykLaneError();
                lane1 = new MykLaneError();
                lane2 = new MykLaneError();
                lane3 = new MykLaneError();
                irqMask = 0;
                errCntrMax = 0;
                enabledLanes = 0;
            }   
            

        }

        /// <summary>
        /// Holds the settings used by the framer pattern commands: framerSetPatternGen sends its
        /// properties as text, and framerGetPatternGen fills it from binary via deserialize.
        /// </summary>
        public class MykPatternGenerator
        {
            private byte jesdCore;
            private UInt32 pattern;
            private byte enable;
            private byte toggle;

            public byte JesdCore
            {
                get { return jesdCore; }
                set { jesdCore = value; }
            }

            public UInt32 Pattern
            {
                get { return pattern; }
                set { pattern = value; }
            }
        
            public byte Enable
            {
                get { return enable; }
                set { enable = value; }
            }
            public byte Toggle
            {
                get { return toggle; }
                set { toggle = value; }
            }

            public MykPatternGenerator()
            {
                jesdCore = 0;
                pattern = 0;
                enable = 0;
                toggle = 0;
            }

            /// <summary>
            /// Packs the settings into a fixed 6-byte layout: core, three pattern bytes, enable,
            /// toggle.
            /// </summary>
            public byte[] serialize()
            {
                byte[] rBuf = new byte[6];
                // BitConverter uses the host's byte order. On a little-endian host, rData[0..2]
                // are the low 24 bits, low byte first: 0x00ABCDEF gives EF, CD, AB, and the fourth
                // byte is not copied.
                byte[] rData = BitConverter.GetBytes(this.pattern);

                rBuf[0] = jesdCore;
                rBuf[1] = rData[0];
                rBuf[2] = rData[1];
                rBuf[3] = rData[2];
                rBuf[4] = enable;
                rBuf[5] = toggle;


                return rBuf;
            }

            /// <summary>
            /// Reverses serialize. arr must hold at least 6 bytes or indexing throws
            /// IndexOutOfRangeException, and any extra bytes are ignored.
            /// </summary>
            public void deserialize(byte[] arr)
            {
                jesdCore = arr[0];
                // Rebuilds a 24-bit value low byte first, so the result is at most 0xFFFFFF; the
                // bytes EF, CD, AB give 0xABCDEF.
                pattern = (UInt32)(arr[1] + (arr[2] << 8) + (arr[3] << 16));
                enable = arr[4];
                toggle = arr[5];
            }
        }

        /// <summary>
        /// Shared by the methods that assign to it. Several getters declare their own local resp
        /// instead, which hides this field inside those methods.
        /// </summary>
        private string resp = "";
        private MykDeframerStatus MykDeframerStat = new MykDeframerStatus(); 
        /// <summary>
        /// Private, so the static _instance is the only Dbg that can exist.
        /// </summary>
        private Dbg()
        {
           hw = Zc706TcpipClient.Instance;
        }

        /// <summary>
        /// Follows the pattern of the single-byte getters: reject any reply containing "ERROR",
        /// then parse the remainder as hex.
        /// </summary>
        public byte deframerRd2Stat()
        {
           
            // Checked before every command; when false, nothing is sent and
            // InvalidOperationException is thrown.
            if (hw.Connected)
            {               
                string resp = hw.Query("runapifunction MYKONOS_deframerRd2Stat");

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error reading Mykonos Deframer 2 Status: " + resp);
                }

                // NumberStyles.HexNumber allows leading and trailing white space but no 0x prefix,
                // so "1F\n" parses to 31. A non-hex reply throws FormatException, and a value
                // above FF throws OverflowException.
                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);

            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public byte jesdIndRdReg(byte jesdCore, byte intAddr)
        {
            if (hw.Connected)
            {
                // Byte arguments are concatenated as decimal text, so jesdCore 1 with intAddr 200
                // sends "...,1,200".
                resp = hw.Query("runapifunction Mykonos_jesdIndRdReg," + jesdCore + "," + intAddr);

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error Indirect reading from a JESD register: " + resp);
                }

                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Uses the same command format as jesdIndRdReg with the data byte appended. Success is
        /// judged against ack, not by the absence of "ERROR".
        /// </summary>
        public void jesdIndWrReg(byte jesdCore, byte intAddr, byte data)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_jesdIndWrReg," + jesdCore + "," + intAddr + "," + data);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error Indirect writing to a JESD register: " + resp);
                }
                
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public byte deframerGetEnLanes()
        {
            if (hw.Connected)
            {
                string resp = hw.Query("runapifunction Mykonos_deframerGetEnLanes");

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error reading Mykonos Deframer Lanes: " + resp);
                }


                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// errType and lane go out as decimal numbers. Nothing here checks them against MykErrType
        /// or MykLaneSelType before sending.
        /// </summary>
        public void deframerRstErrCntr(byte errType, byte lane)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_deframerRstErrCntr," + errType + "," + lane);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error reseting JESD Error counters: " + resp);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public void deframerRstErrIrq(byte errType, byte lane)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_deframerRstErrIrq," + errType + "," + lane);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error reseting JESD Irq: " + resp);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public byte deframerGetErrLane(byte errType)
        {
            if (hw.Connected)
            {
               string resp = hw.Query("runapifunction Mykonos_deframerGetErrLane," + errType);

               if (resp.Contains("ERROR"))
               {
                   throw new System.Exception("Error reading Mykonos Deframer Lane Errors: " + resp);
               }

               return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }
        /// <summary>
        /// Reads three counters for one lane in a single exchange and returns them through out
        /// parameters. Every failure path throws, so the outs are assigned only on success.
        /// </summary>
        public void deframerRdErrCntr(byte laneSel, out byte badDispCntr, out byte nitCntr, out byte uekcCntr)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_deframerRdErrCntr," + laneSel);

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error Indirect reading JESD Line Error counter: " + resp);
                }

                // The reply is split on commas and each field is parsed as hex: "0A,00,03" yields
                // 10, 0 and 3. A field that is empty or not hex throws FormatException.
                List<byte> lineErrors = resp.Split(',').Select(n => byte.Parse(n, System.Globalization.NumberStyles.HexNumber)).ToList();

                // Fields are taken by position. Extra fields are ignored, and fewer than three
                // make the list indexer throw ArgumentOutOfRangeException.
                badDispCntr = lineErrors[0];
                nitCntr = lineErrors[1];
                uekcCntr = lineErrors[2];
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }
               
        /// <summary>
        /// The mask byte is sent in decimal, so 0x06 goes out as "6".
        /// </summary>
        public void deframerSetSyncMask(byte errSyncMask)
        {
            
            if (hw.Connected)
            {                
                resp = hw.Query("runapifunction MYKONOS_deframerSetSyncMask," + errSyncMask);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error settind the Deframer Sync Mask: " + resp);
                }              
                

            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }            
        }

        public byte deframerGetSyncMask()
        {
            
            if (hw.Connected)
            {                
                string resp = hw.Query("runapifunction  MYKONOS_deframerGetSyncMask");

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error reading Mykonos Deframer Sync Mask : " + resp);
                }


                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);

            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }            
        }


        /// <summary>
        /// The mask may include MYK_IRQ_CMM (0x08), which the sync mask lacks; a mask of 0x0F is
        /// sent as "15".
        /// </summary>
        public void deframerSetIrqMask(byte errIrqMsk)
        {
            if (hw.Connected)
            {               
                resp = hw.Query("runapifunction MYKONOS_deframerSetIrqMask," + errIrqMsk);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error setting the Deframer IRQ Mask: " + resp);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public byte deframerGetIrq()
        {
            if (hw.Connected)
            {               
                string resp = hw.Query("runapifunction  MYKONOS_deframerGetIrq");

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error reading Mykonos Deframer Sync Mask : " + resp);
                }


                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public void deframerSetErrThrs(byte errThrs)
        {
            if (hw.Connected)
            {
                
                resp = hw.Query("runapifunction MYKONOS_deframerSetErrThrs," + errThrs);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error setting the Deframer error thresholds: " + resp);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        public byte deframerGetErrThrs()
        {
            
            if (hw.Connected)
            {               
                string resp = hw.Query("runapifunction  MYKONOS_deframerGetErrThrs");

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error reading Mykonos Deframer error thresholds: " + resp);
                }

                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);

            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends Pattern as its full UInt32 decimal value, not the 3-byte serialize form. A pattern
        /// above 0xFFFFFF therefore goes out unchanged here but comes back through deserialize as
        /// its low 24 bits only.
        /// </summary>
        public void framerSetPatternGen(MykPatternGenerator setPatternGenerator)
        {
            
            if (hw.Connected)
            {                

                resp = hw.Query("runapifunction MYKONOS_framerSetPatternGen," + setPatternGenerator.JesdCore + ","  + setPatternGenerator.Pattern  + "," +
                    setPatternGenerator.Enable + "," + setPatternGenerator.Toggle);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error setting the framer Pattern Generation: " + resp);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }            
        }

        /// <summary>
        /// Reads the settings back in three steps on one connection: a decimal byte count, that
        /// many raw bytes, then a text status. Only JesdCore of the argument is used as input; the
        /// rest is overwritten.
        /// </summary>
        public void framerGetPatternGen(MykPatternGenerator getPatternGenerator)
        {
            // The lock covers the connection check and all three steps. Any other code taking
            // hw.ExchangeLock cannot interleave its traffic between the count, the payload and the
            // status line.
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_framerGetPatternGen," + getPatternGenerator.JesdCore);


                int bytesToRead;
                // Unlike the other getters, this first reply must be an integer. Any text that
                // fails to parse, an error message included, throws before any binary read.
                if(!int.TryParse(resp, out bytesToRead))
                {
                    throw new System.Exception("Error reading Mykonos Framer pattern generator: " + resp);
                }

                byte[] readbackArray = new byte[bytesToRead];
                // If the returned array holds fewer than 6 bytes, deserialize throws; bytes past
                // the sixth are ignored.
                readbackArray = hw.ReadBinary(bytesToRead);


                // The argument is updated before the status line is checked, so it holds the
                // decoded values even when the method then throws on "ERROR".
                getPatternGenerator.deserialize(readbackArray);
                // The ReceiveTimeout in effect before Read is put back after it, so any change
                // Read makes does not carry into later exchanges.
                int savedTimeout = hw.ReceiveTimeout;
                resp = hw.Read();
                hw.ReceiveTimeout = savedTimeout;
                

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error Framer pattern generator: " + resp);
                }

            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// lanes is sent as one decimal byte after jesdCore, and success requires the exact ack
        /// reply.
        /// </summary>
        public void framerSetZeroData(byte jesdCore, byte lanes)
        {
            if (hw.Connected)
            {
               
                resp = hw.Query("runapifunction MYKONOS_framerSetZeroData," + jesdCore + "," + lanes);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error setting the framer Data zerod lanes: " + resp);
                }


            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Returns the zero-data lane byte for the given core, parsed as hex.
        /// </summary>
        public byte framerGetZeroData(byte jesdCore)
        {
            
            if (hw.Connected)
            {                
                string resp = hw.Query("runapifunction  MYKONOS_framerGetZeroData,"+ jesdCore);

                if (resp.Contains("ERROR"))
                {
                    throw new System.Exception("Error reading Mykonos framer Data zerod lanes: " + resp);
                }

                return byte.Parse((resp), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }



        /// <summary>
        /// syncReq goes out as a decimal byte, and success requires the exact ack reply.
        /// </summary>
        public void deframerForceSyncReq(byte syncReq)
        {
            
            if (hw.Connected)
            {           
                resp = hw.Query("runapifunction MYKONOS_deframerForceSyncReq," + syncReq);

                if (!resp.Equals(ack))
                {
                    throw new System.Exception("Error setting the Deframer Force sync request: " + resp);
                }
                               

            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }            
        }
    }
}
