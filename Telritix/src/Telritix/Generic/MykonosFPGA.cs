/*
 * Forwards FPGA control and data-capture commands to the board, always in the same pattern: take
 * MykonosAPI.apiLock, call Link.FpgaMykonos (or Link.Mykonos in init_armGpioStructure) only when
 * MykonosAPI.Instance.IsBoardConnected is true, then log the command through LogInfoCmd whether or
 * not the board answered. One shared instance holds Link, which is fetched once at construction
 * and used by every method. Reads return 0 when no board is connected, because their locals start
 * at 0 and are only overwritten inside the connected branch. Several operations come in pairs,
 * where the short overload calls the longer one with log set to true.
 */
using System;

namespace Telritix.Generic
{
    /// <summary>
    /// LogInfoCmd, used by every method below, comes from the MykonosAPI_Logger base; each call
    /// passes a command string followed by the argument values in call order.
    /// </summary>
    public class MykonosFPGA : MykonosAPI_Logger
    {
        /// <summary>
        /// Built once during type initialization. The constructor is private, so Instance is the
        /// only way to get an object and all callers share this one Link.
        /// </summary>
        private static readonly MykonosFPGA _instance = new MykonosFPGA(); // Singleton pattern
        /// <summary>
        /// Set only in the constructor. Later methods dereference it without a null check, so they
        /// rely on LanlaNex.Instance having been non-null when the singleton was built.
        /// </summary>
        private DorreRex.LanlaNex Link;

        /// <summary>
        /// Private, so no second copy can be made outside this class.
        /// </summary>
        private MykonosFPGA()
        {
            // Captured once; if LanlaNex.Instance were replaced later, this object would keep the
            // reference it read here.
            Link = DorreRex.LanlaNex.Instance;
        }

        /// <summary>
        /// Read-only access to the single instance created in the static field initializer.
        /// </summary>
        public static MykonosFPGA Instance
        {
            get
            {
                return _instance;
            }
            
        }
        // //***************************************************************************//
        // * API: FPGA
        // **************************************************************************//

        public void StopTxData()
        {
            // Locking on MykonosAPI.apiLock rather than a private object serializes these calls
            // with any other code that takes the same lock. Logging inside the lock keeps the log
            // order the same as the order the commands were issued.
            lock (MykonosAPI.apiLock)
            {
                // With no board the hardware call is skipped, but the log line below still runs,
                // so a command record is kept even offline.
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.stopTxData();
                }
                // Unlike the lowercase stopTxData further down, this overload passes null as a
                // second argument to LogInfoCmd.
                LogInfoCmd("Link.FpgaMykonos.stopTxData()", null);
            }
        }

        // //***************************************************************************//
        // * API: Common FPGA
        // **************************************************************************//

        public void resetFPGAIP(uint resetMask)
        {
            // Same lock, connect check and log sequence as StopTxData; the rest of the methods
            // follow it unless noted.
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.resetFPGAIP(resetMask);
                }
                // The mask is logged in uppercase hexadecimal with a 0x prefix, for example
                // resetMask 10 is logged as 0xA and 255 as 0xFF.
                LogInfoCmd("Link.FpgaMykonos.resetFPGAIP", "0x" + resetMask.ToString("X"));
            }
        }
        public void enableJesd204bFramer(Boolean enable)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableJesd204bFramer(enable);
                }
                // The Boolean is passed to the logger as a value, not as text.
                LogInfoCmd("Link.FpgaMykonos.enableJesd204bFramer", enable);
            }
        }
        public void requestSysref()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.requestSysref();
                }
                // No argument values are logged here because the command takes none.
                LogInfoCmd("Link.FpgaMykonos.requestSysref()");
            }
        }
        public void enableJesd204bRxDeframer(Boolean enable)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableJesd204bRxDeframer(enable);
                }
                LogInfoCmd("Link.FpgaMykonos.enableJesd204bRxDeframer", enable);
            }
        }
        public void enableJesd204bObsRxDeframer(Boolean enable)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableJesd204bObsRxDeframer(enable);
                }
                LogInfoCmd("Link.FpgaMykonos.enableJesd204bObsRxDeframer", enable);
            }
        }
        /// <summary>
        /// Returns 0 when no board is connected, so a 0 result cannot by itself tell a disconnected
        /// board from a real 0 status.
        /// </summary>
        public UInt32 readSyncbStatus()
        {
            UInt32 syncStatus = 0;
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Only this line changes the result; the log below records the command text,
                    // not the value read.
                    syncStatus = Link.FpgaMykonos.readSyncbStatus();
                }
                LogInfoCmd("syncStatus = Link.FpgaMykonos.readSyncbStatus()");
            }
            return syncStatus;
        }
        public void resetFpgaRegisters()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.resetFpgaRegisters();
                }
                LogInfoCmd("Link.FpgaMykonos.resetFpgaRegisters()");
            }
        }
        /// <summary>
        /// The sixteen arguments are passed unchanged, in the same order, both to the hardware call
        /// and to the log. Reordering or adding one means changing both lists, or the log no longer
        /// matches what was sent.
        /// </summary>
        public void setupJesd204(UInt32 deviceClock_kHz, UInt32 rxIqRate_kHz, Byte rxM, Byte rxLanesEnabled, Byte rxK, Byte rxScrambling, UInt32 txIqRate_kHz, Byte txM, Byte txLanesEnabled, Byte txK, Byte txScrambling, UInt32 oRxIqRate_kHz, UInt32 snifferIqRate_kHz, Byte obsRxLanesEnabled, Byte obsRxK, Byte obsRxScrambling)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupJesd204(deviceClock_kHz, rxIqRate_kHz, rxM, rxLanesEnabled, rxK, rxScrambling, txIqRate_kHz, txM, txLanesEnabled, txK, txScrambling, oRxIqRate_kHz, snifferIqRate_kHz, obsRxLanesEnabled, obsRxK, obsRxScrambling);
                }
                LogInfoCmd("Link.FpgaMykonos.setupJesd204", deviceClock_kHz, rxIqRate_kHz, rxM, rxLanesEnabled, rxK, rxScrambling, txIqRate_kHz, txM, txLanesEnabled, txK, txScrambling, oRxIqRate_kHz, snifferIqRate_kHz, obsRxLanesEnabled, obsRxK, obsRxScrambling);
            }
        }
        /// <summary>
        /// Like readSyncbStatus, this returns 0 when the board is disconnected.
        /// </summary>
        public UInt32 readRefClockFrequency()
        {
            UInt32 clkFreq = 0;
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    clkFreq = Link.FpgaMykonos.readRefClockFrequency();
                }
                LogInfoCmd("clkFreq = Link.FpgaMykonos.readRefClockFrequency()");
            }
            return clkFreq;
        }
        /// <summary>
        /// Same shape as readRefClockFrequency; the local named clkFreq holds the version value
        /// read from the FPGA, and it is 0 when disconnected.
        /// </summary>
        public UInt32 readFpgaVersion()
        {
            UInt32 clkFreq = 0;
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    clkFreq = Link.FpgaMykonos.readFpgaVersion();
                }
                LogInfoCmd("clkFreq = Link.FpgaMykonos.readFpgaVersion()");
            }
            return clkFreq;
        }
        /// <summary>
        /// The decimation enum is logged with a type-name prefix, so the log holds text such as
        /// FpgaMykonos.FPGA_SAMPLE_DECIMATION plus the enum's ToString, while phase is logged as a
        /// number.
        /// </summary>
        public void setupJesd204bObsRxOversampler(DorreRex.FpgaMykonos.FPGA_SAMPLE_DECIMATION dec, UInt32 phase)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupJesd204bObsRxOversampler(dec, phase);
                }
                LogInfoCmd("Link.FpgaMykonos.setupJesd204bObsRxOversampler", "FpgaMykonos.FPGA_SAMPLE_DECIMATION." + dec, phase);
            }
        }
        /// <summary>
        /// Shorthand for the logged form; it forwards to the overload below with log set to true.
        /// </summary>
        public void enableRxDataPaths(DorreRex.FpgaMykonos.RX_DATAPATH rxDataPathMask)
        {
            enableRxDataPaths(true, rxDataPathMask);
        }
        /// <summary>
        /// log only controls the log line; the lock and the hardware call run the same either way.
        /// </summary>
        public void enableRxDataPaths(Boolean log, DorreRex.FpgaMykonos.RX_DATAPATH rxDataPathMask)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableRxDataPaths(rxDataPathMask);
                }
                // The mask is turned into text by the enum's ToString, which gives the member name
                // for a defined value and the number for one that matches no member.
                if (log) { LogInfoCmd("Link.FpgaMykonos.enableRxDataPaths", "FpgaMykonos.RX_DATAPATH." + rxDataPathMask); }
            }
        }
        /// <summary>
        /// rxLenght is passed to the board and logged unchanged; there is no range check here.
        /// </summary>
        public void setRxCaptureSamples(DorreRex.FpgaMykonos.RXCAPTURE rxCap, UInt32 rxLenght)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setRxCaptureSamples(rxCap, rxLenght);
                }
                LogInfoCmd("Link.FpgaMykonos.setRxCaptureSamples", "FpgaMykonos.RXCAPTURE." + rxCap, rxLenght);
            }
        }
        /// <summary>
        /// The trigger enum is logged with a type-name prefix, like the other enum arguments in
        /// this class.
        /// </summary>
        public void setRxTrigger(DorreRex.FpgaMykonos.RXTRIGGER rxTrig)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setRxTrigger(rxTrig);
                }
                LogInfoCmd("Link.FpgaMykonos.setRxTrigger", "FpgaMykonos.RXTRIGGER." + rxTrig);
            }
        }
        /// <summary>
        /// Logged form; calls CaptureRxData(true).
        /// </summary>
        public void CaptureRxData()
        {
            CaptureRxData(true);
        }
        /// <summary>
        /// With log false the capture still starts, but nothing is written to the log.
        /// </summary>
        public void CaptureRxData(Boolean log)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.CaptureRxData();
                }
                if (log) { LogInfoCmd("Link.FpgaMykonos.CaptureRxData()"); }
            }
        }
        /// <summary>
        /// Logged form; calls waitRxCapture(true, waitTime_ms).
        /// </summary>
        public void waitRxCapture(UInt32 waitTime_ms)
        {
            waitRxCapture(true, waitTime_ms);
        }
        /// <summary>
        /// The lock stays held for the whole hardware wait, so other code taking apiLock is blocked
        /// until this call returns.
        /// </summary>
        public void waitRxCapture(Boolean log, UInt32 waitTime_ms)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.waitRxCapture(waitTime_ms);
                }
                // The wait time is logged as a plain number, in milliseconds going by the
                // parameter name.
                if (log) { LogInfoCmd("Link.FpgaMykonos.waitRxCapture", waitTime_ms); }
            }
        }
        /// <summary>
        /// Unlike enableRxDataPaths, this has no log flag and always writes a log line.
        /// </summary>
        public void enableTxDataPaths(DorreRex.FpgaMykonos.TX_DATAPATH txDataPathMask)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableTxDataPaths(txDataPathMask);
                }
                LogInfoCmd("Link.FpgaMykonos.enableTxDataPaths", "FpgaMykonos.TX_DATAPATH." + txDataPathMask);
            }
        }
        /// <summary>
        /// num16bitSamples is signed and is passed on without a check, so a negative value reaches
        /// Link.FpgaMykonos unchanged.
        /// </summary>
        public void setTxTransmitSamples(DorreRex.FpgaMykonos.TXBUFFER fpgaTxBuffer, Int32 num16bitSamples)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setTxTransmitSamples(fpgaTxBuffer, num16bitSamples);
                }
                LogInfoCmd("Link.FpgaMykonos.setTxTransmitSamples", "FpgaMykonos.TXBUFFER." + fpgaTxBuffer, num16bitSamples);
            }
        }
        /// <summary>
        /// The mode byte is forwarded and logged as a raw number; this class puts no range on it.
        /// </summary>
        public void setTxTransmitMode(Byte mode)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setTxTransmitMode(mode);
                }
                LogInfoCmd("Link.FpgaMykonos.setTxTransmitMode", mode);
            }
        }
        /// <summary>
        /// Forwards the start command; it takes no arguments, so only the command text is logged.
        /// </summary>
        public void startTxData()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.startTxData();
                }
                LogInfoCmd("Link.FpgaMykonos.startTxData()");
            }
        }
        public void disableTdd()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.disableTdd();
                }
                LogInfoCmd("Link.FpgaMykonos.disableTdd()");
            }
        }
        public void resetTxData()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.resetTxData();
                }
                LogInfoCmd("Link.FpgaMykonos.resetTxData()");
            }
        }
        /// <summary>
        /// enableGating is a Byte rather than a Boolean and is logged as its number.
        /// </summary>
        public void gateDataTdd(Byte enableGating)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.gateDataTdd(enableGating);
                }
                LogInfoCmd("Link.FpgaMykonos.gateDataTdd", enableGating);
            }
        }
        /// <summary>
        /// The feature enum is logged by name with a prefix, and gpioDirection as a plain number.
        /// </summary>
        public void setupFpgaGpio(DorreRex.FpgaMykonos.GPIO_FEATURES configSetting, UInt32 gpioDirection)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupFpgaGpio(configSetting, gpioDirection);
                }
                LogInfoCmd("Link.FpgaMykonos.setupFpgaGpio", "FpgaMykonos.GPIO_FEATURES." + configSetting, gpioDirection);
            }
        }
        /// <summary>
        /// All four selections share the ORXGPIO_SELECT type. Each is logged with its own prefix,
        /// in the same order as the hardware call.
        /// </summary>
        public void setupFpgaOrxGpio(DorreRex.FpgaMykonos.ORXGPIO_SELECT gpioOrxTrig, DorreRex.FpgaMykonos.ORXGPIO_SELECT gpioOrxMode_0, DorreRex.FpgaMykonos.ORXGPIO_SELECT gpioOrxMode_1, DorreRex.FpgaMykonos.ORXGPIO_SELECT gpioOrxMode_2)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupFpgaOrxGpio(gpioOrxTrig, gpioOrxMode_0, gpioOrxMode_1, gpioOrxMode_2);
                }
                LogInfoCmd("Link.FpgaMykonos.setupFpgaOrxGpio", "FpgaMykonos.ORXGPIO_SELECT." + gpioOrxTrig, "FpgaMykonos.ORXGPIO_SELECT." + gpioOrxMode_0, "FpgaMykonos.ORXGPIO_SELECT." + gpioOrxMode_1, "FpgaMykonos.ORXGPIO_SELECT." + gpioOrxMode_2);
            }
        }
        /// <summary>
        /// Each of the Tx, Rx and ORx acknowledge-GPIO setters forwards one number unchanged and
        /// logs it.
        /// </summary>
        public void setupTx1ArmAckGpio(UInt32 tx1ArmAckGpio)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupTx1ArmAckGpio(tx1ArmAckGpio);
                }
                LogInfoCmd("Link.FpgaMykonos.setupTx1ArmAckGpio", tx1ArmAckGpio);
            }
        }
        public void setupTx2ArmAckGpio(UInt32 tx2ArmAckGpioFpga)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupTx2ArmAckGpio(tx2ArmAckGpioFpga);
                }
                LogInfoCmd("Link.FpgaMykonos.setupTx2ArmAckGpio", tx2ArmAckGpioFpga);
            }
        }
        public void setupRx1ArmAckGpio(UInt32 rx1ArmAckGpio)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupRx1ArmAckGpio(rx1ArmAckGpio);
                }
                LogInfoCmd("Link.FpgaMykonos.setupRx1ArmAckGpio", rx1ArmAckGpio);
            }
        }
        public void setupRx2ArmAckGpio(UInt32 rx2ArmAckGpioFpga)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupRx2ArmAckGpio(rx2ArmAckGpioFpga);
                }
                LogInfoCmd("Link.FpgaMykonos.setupRx2ArmAckGpio", rx2ArmAckGpioFpga);
            }
        }
        public void setupOrxArmAckGpio(UInt32 orxArmAckGpioFpga)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupOrxArmAckGpio(orxArmAckGpioFpga);
                }
                LogInfoCmd("Link.FpgaMykonos.setupOrxArmAckGpio", orxArmAckGpioFpga);
            }
        }
        /// <summary>
        /// The Byte argument is logged as a number, not converted to a Boolean.
        /// </summary>
        public void enableArmAckOutputs(Byte ENABLE)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableArmAckOutputs(ENABLE);
                }
                LogInfoCmd("Link.FpgaMykonos.enableArmAckOutputs", ENABLE);
            }
        }
        /// <summary>
        /// Same shape as setRxTrigger, with the transmit trigger enum.
        /// </summary>
        public void setTxTrigger(DorreRex.FpgaMykonos.TXTRIGGER txTrig)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setTxTrigger(txTrig);
                }
                LogInfoCmd("Link.FpgaMykonos.setTxTrigger", "FpgaMykonos.TXTRIGGER." + txTrig);
            }
        }
        /// <summary>
        /// The whole parameter object is handed to the logger, so its logged form depends on how
        /// that type turns itself into text.
        /// </summary>
        public void initTdd_us(DorreRex.TddFsmParameters_us tddParameters)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.initTdd_us(tddParameters);
                }
                LogInfoCmd("Link.FpgaMykonos.initTdd_us", tddParameters);
            }
        }
        public void enableTdd()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableTdd();
                }
                LogInfoCmd("Link.FpgaMykonos.enableTdd()");
            }
        }
        /// <summary>
        /// Direction and source are logged as two prefixed enum strings, in call order.
        /// </summary>
        public void setupTxExtTrigPin(DorreRex.FpgaMykonos.FPGA_TRIGGER_DIRECTION txPinDirection, DorreRex.FpgaMykonos.FPGA_EXT_TRIGGER_SOURCE txExtTriggerSource)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupTxExtTrigPin(txPinDirection, txExtTriggerSource);
                }
                LogInfoCmd("Link.FpgaMykonos.setupTxExtTrigPin", "FpgaMykonos.FPGA_TRIGGER_DIRECTION." + txPinDirection, "FpgaMykonos.FPGA_EXT_TRIGGER_SOURCE." + txExtTriggerSource);
            }
        }
        /// <summary>
        /// Mirrors setupTxExtTrigPin for the receive pin.
        /// </summary>
        public void setupRxExtTrigPin(DorreRex.FpgaMykonos.FPGA_TRIGGER_DIRECTION rxPinDirection, DorreRex.FpgaMykonos.FPGA_EXT_TRIGGER_SOURCE rxExtTriggerSource)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupRxExtTrigPin(rxPinDirection, rxExtTriggerSource);
                }
                LogInfoCmd("Link.FpgaMykonos.setupRxExtTrigPin", "FpgaMykonos.FPGA_TRIGGER_DIRECTION." + rxPinDirection, "FpgaMykonos.FPGA_EXT_TRIGGER_SOURCE." + rxExtTriggerSource);
            }
        }
        // --------------------------------
        public void init_rxAgcStructure()
        {
            // This command is deprecated, use writeRxGainControlWordsToDevice command
        }
        // --------------------------------
        public void init_armGpioStructure(Byte rw, ref Byte useRx2EnablePin, ref Byte useTx2EnablePin, ref Byte txRxPinMode, ref Byte orxPinMode, ref Byte orxTriggerPin, ref Byte orxMode2Pin, ref Byte orxMode1Pin, ref Byte orxMode0Pin, ref Byte rx1EnableAck, ref Byte rx2EnableAck, ref Byte tx1EnableAck, ref Byte tx2EnableAck, ref Byte orx1EnableAck, ref Byte orx2EnableAck, ref Byte srxEnableAck, ref Byte txObsSelect)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_armGpioStructure(rw, ref useRx2EnablePin, ref useTx2EnablePin, ref txRxPinMode, ref orxPinMode, ref orxTriggerPin, ref orxMode2Pin, ref orxMode1Pin, ref orxMode0Pin, ref rx1EnableAck, ref rx2EnableAck, ref tx1EnableAck, ref tx2EnableAck, ref orx1EnableAck, ref orx2EnableAck, ref srxEnableAck, ref txObsSelect);
                }
                // The ref values are logged after the call, so when connected the log shows what
                // the call left in them rather than what the caller passed in.
                LogInfoCmd("Link.Mykonos.init_armGpioStructure", rw, useRx2EnablePin, useTx2EnablePin, txRxPinMode, orxPinMode, orxTriggerPin, orxMode2Pin, orxMode1Pin, orxMode0Pin, rx1EnableAck, rx2EnableAck, tx1EnableAck, tx2EnableAck, orx1EnableAck, orx2EnableAck, srxEnableAck, txObsSelect);
            }
        }
        // --------------------------------
        public void stopTxData()
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.stopTxData();
                }
                LogInfoCmd("Link.FpgaMykonos.stopTxData()");
            }
        }
        // --------------------------------
        public void setupFpgaMmcm(Byte rw, ref uint M, ref uint rx0LaneRateDiv40, ref uint rx1LaneRateDiv40, ref uint rx2LaneRateDiv40, ref uint rx3LaneRateDiv40, ref uint rxDeframerDiv40, ref uint obsRxDeframerDiv40, ref uint txFramerDiv40, ref uint txLaneRateDiv40_Hz)
        {
            
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupFpgaMmcm(rw, ref M, ref rx0LaneRateDiv40, ref rx1LaneRateDiv40, ref rx2LaneRateDiv40, ref rx3LaneRateDiv40, ref rxDeframerDiv40, ref obsRxDeframerDiv40, ref txFramerDiv40, ref txLaneRateDiv40_Hz);
                }
                // Because the log runs after the call, the logged values are the post-call
                // contents of the ref arguments.
                LogInfoCmd("Link.FpgaMykonos.setupFpgaMmcm", rw, M, rx0LaneRateDiv40, rx1LaneRateDiv40, rx2LaneRateDiv40, rx3LaneRateDiv40, rxDeframerDiv40, obsRxDeframerDiv40, txFramerDiv40, txLaneRateDiv40_Hz);
            }
        }
    }
}
