/*
 * Forwards commands to the radio device and its FPGA through one shared instance. A typical method
 * takes MykonosAPI.apiLock, calls Link.Mykonos or Link.FpgaMykonos only when
 * MykonosAPI.Instance.IsBoardConnected is true, then hands the command name and arguments to
 * LogInfoCmd; most ref and out values are written back only by the device, so without a board they
 * keep the caller's values. Several setup methods also emit a C initialiser through
 * CreateCStructureBlock when MykonosAPI.CreateInit_c is set. The shadow fields _radioIsOn and
 * _orxPinModeStatus gate later calls, and helpers such as EnTrackingCals and setObsRxPathSource
 * toggle the radio around their work and restore it.
 */
using System;
using System.Linq;
using DorreRex;
using DorreRex.Mykonos;
using DorreRex.FpgaMykonos;
using System.Windows.Forms;

namespace Telritix.Generic
{    
    /// <summary>
    /// Singleton wrapper around the board link. Every board call runs under MykonosAPI.apiLock and
    /// goes to the board only when MykonosAPI.Instance.IsBoardConnected is true. The log line is
    /// written whether or not a board is attached, so a session can be recorded offline.
    /// </summary>
    public class MYK : MykonosAPI_Logger
    {
        /// <summary>
        /// Used as the rw argument for writes. The write paths in this class take rw from the
        /// caller instead.
        /// </summary>
        private byte write=1;
        /// <summary>
        /// Left at its default of 0. The init_ObsGain and init_snifferGain overloads without an rw
        /// parameter pass it as the rw argument.
        /// </summary>
        private byte read;
        /// <summary>
        /// Holds the last orxPinMode handed to init_armGpioStructure, stored even when no board is
        /// connected. It starts at 0, so IsInPinMode reads false until init_armGpioStructure runs
        /// with a nonzero value; setRadioControlPinMode and setArmGpioPins leave it alone.
        /// </summary>
        private byte _orxPinModeStatus;
        /// <summary>
        /// setObsRxPathSource throws while this is true, and SetObsPath reaches that check when
        /// intCals is false. For example, after init_armGpioStructure leaves orxPinMode at 1, a
        /// call to SetObsPath(3, false) ends in an ApiException before any path change is sent.
        /// </summary>
        public bool IsInPinMode
        {
            get
            {
                // True when the orxPinMode last given to init_armGpioStructure was nonzero.
                // Nothing else in this class changes _orxPinModeStatus.
                return (_orxPinModeStatus > 0);
            }
        }

        /// <summary>
        /// Shadow of the radio state, changed only by TurnRadioOn, TurnRadioOff and resetDevice in
        /// this class. It is never read back from the device; GetRadioOn queries the device
        /// instead.
        /// </summary>
        private bool _radioIsOn = false;
        /// <summary>
        /// Bound to LanlaNex.Instance by the constructor. Every device call in this class goes
        /// through its Mykonos member, except enableJesd204bFramer and
        /// setupJesd204bObsRxOversampler, which use its FpgaMykonos member.
        /// </summary>
        private LanlaNex Link;
        private HardWare hw;
        /// <summary>
        /// Only the catch block in getRadioState writes to this error log; the other methods let
        /// exceptions travel to their callers, except waitInitCals, which shows a dialog instead.
        /// </summary>
        private Telritix.LogWindow.Log LogErrors = Telritix.LogWindow.Log.Instance;
        private Variables MykonosVariables = Variables.Instance;   
        /// <summary>
        /// Private so that _instance is the only object. It picks up the shared link and hardware
        /// singletons once, when the type is initialised.
        /// </summary>
        private MYK()
        {
            // Both references are read once here; if LanlaNex.Instance or HardWare.Instance later
            // returned a different object, this wrapper would keep using the first one.
            Link = LanlaNex.Instance;
            hw = HardWare.Instance;
        }

        //*********Properties********
        public bool IsRadioOn
        {
            get
            {
                // runInitCals, enableTrackingCals, EnTrackingCals, SetRfPLLFrequency and
                // setObsRxPathSource all read this value to decide whether to refuse or to toggle
                // the radio, so it must stay in step with the radio calls made through this class.
                return _radioIsOn;
            }
        }
        /// <summary>
        /// The three version bytes are filled by ref from the device; with no board they keep the
        /// caller's values. Unlike most wrappers here, nothing is passed to LogInfoCmd, so version
        /// queries leave no trace in the command log.
        /// </summary>
        public void getArmVersion(ref byte majorVer, ref byte minorVer, ref byte rcVer)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getArmVersion(ref majorVer, ref minorVer, ref rcVer);
                }
            }
        }

        /// <summary>
        /// Created when the type is first touched, so Link and hw are bound before any wrapper
        /// method can run.
        /// </summary>
        public static readonly MYK _instance = new MYK();
        /// <summary>
        /// Returns _instance. Because _instance is also a public field, both paths reach the same
        /// object, and the private constructor keeps any other instance from being made outside the
        /// class.
        /// </summary>
        public static MYK Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// enableTrackingCals throws while IsRadioOn is true, so the radio is turned off first and
        /// restored afterwards. If enableTrackingCals throws, the radio is not turned back on. The
        /// ReceiveTimeout change is not undone here.
        /// </summary>
        public void EnTrackingCals(int trackingCalMask)
        {
            // Captured once at entry, so the closing TurnRadioOn runs only if the radio was on
            // when the method began. For example, entry with IsRadioOn false skips both
            // TurnRadioOff and TurnRadioOn, and the calibration call runs with the radio as it
            // was.
            bool radioState = IsRadioOn;
            if (radioState)
            {
                TurnRadioOff();
            }
            hw.ReceiveTimeout = 0;
            // Goes through the enableTrackingCals wrapper, which rechecks IsRadioOn under the
            // lock; the TurnRadioOff above has already cleared the flag, so the check passes. The
            // int mask is cast to uint, so -1 becomes 0xFFFFFFFF and 0x10 stays 0x10.
            enableTrackingCals((uint)trackingCalMask);
            if (radioState)
            {
                // Runs outside any lock taken by this method, so another thread can send commands
                // between the calibration call and the radio coming back on.
                TurnRadioOn();
            }
        }
        /// <summary>
        /// When log is false nothing is logged. If no board is connected, enableCalMask keeps the
        /// value the caller passed in.
        /// </summary>
        public void getEnabledTrackingCals(ref uint enableCalMask, bool log)
        {
            // The read happens under the lock, so it cannot interleave with another thread's call
            // made through this class.
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                { Link.Mykonos.getEnabledTrackingCals(ref enableCalMask); }

                if (log)
                {
                    LogInfoCmd("Link.Mykonos.getEnabledTrackingCals"
                        , "enableCalMask");
                }
            }
        }
        /// <summary>
        /// If no board is connected, pendingCalMask comes back unchanged from what the caller
        /// passed.
        /// </summary>
        public void getPendingTrackingCals(ref uint pendingCalMask)
        {
            // Pending calibrations are read the same way as the enabled mask, but this method
            // always logs; it has no log parameter.
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                { Link.Mykonos.getPendingTrackingCals(ref pendingCalMask); }
                LogInfoCmd("Link.Mykonos.getPendingTrackingCals"
                    , "pendingCalMask");
            }
        }
        /// <summary>
        /// Writes calMask through the device's enableTrackingCals directly, so it does not go
        /// through the radio-off check that the enableTrackingCals wrapper applies. The ushort mask
        /// is widened to uint.
        /// </summary>
        public void stopTrackingCals(ushort calMask)
        {

            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                { Link.Mykonos.enableTrackingCals((uint)calMask); }
                LogInfoCmd("Link.Mykonos.enableTrackingCals", "calMask");
            }
        }

        /// <summary>
        /// Runs without the API lock and without the connection check, and nothing is logged.
        /// </summary>
        public MykonosProfileData LoadProfile(string resourceFolderPath, string profile, bool clearProfiles, uint deviceClock_kHz)
        {
            // Returns whatever Link.Mykonos.LoadProfile returns for the folder, profile name and
            // device clock. If that call throws, the exception reaches the caller directly, since
            // there is no try block here.
            return Link.Mykonos.LoadProfile(resourceFolderPath, profile, clearProfiles, deviceClock_kHz);
        }

        public void LoadProfile(string profileFileName, out MykonosProfileData rxProfile, out MykonosProfileData txProfile
            , out MykonosProfileData orxProfile, out MykonosProfileData snifferProfile, out AD9528.AD9528Settings ad9528Settings)
        {

            // The profile file is parsed even when no board is connected, since there is no
            // connection check. The log then records all five parsed results.
            lock (MykonosAPI.apiLock)
            {
                // Fixed to true here; callers of this overload cannot pass false for the first
                // argument of Link.Mykonos.LoadProfile.
                bool getImplementationData = true;
                // All five out values are assigned by this call, which C# requires before the
                // method returns. If it throws, the lock is released on the way out and nothing is
                // logged.
                Link.Mykonos.LoadProfile(getImplementationData, profileFileName, out  rxProfile, out  txProfile
                                                    , out  orxProfile, out  snifferProfile, out ad9528Settings);

                LogInfoCmd("Link.Mykonos.LoadProfile"
                , rxProfile, txProfile, orxProfile, snifferProfile, ad9528Settings);
            }
        }

        //*****Mykonos TX API Methods*****
        public void init_txProfiles (byte rw, DACDIV txDACDiv,
            byte txFirInterpolation, byte thb1Interpolation, byte thb2Interpolation,
            byte txInputHbInterpolation, uint iqRate_kHz, uint primarySigBw_Hz,
            uint rfBandwidth_Hz, uint txDac3dBCorner_kHz,
            uint txBbf3dBCorner_kHz)
        {
            // This overload takes its values by value and forwards them to init_txProfilesTest,
            // while the two ref overloads further down call init_txProfiles; nothing here is
            // written back to the caller.
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_txProfilesTest(rw, txDACDiv, txFirInterpolation,
                        thb1Interpolation, thb2Interpolation, txInputHbInterpolation,
                        iqRate_kHz, primarySigBw_Hz, 
                        rfBandwidth_Hz, txDac3dBCorner_kHz, txBbf3dBCorner_kHz);
                }

                // The enum is logged as the text "Mykonos.DACDIV." joined to the member name from
                // ToString, while numbers are passed as values, so the entry names the member
                // rather than its number. The same pattern is used for FILTERNAME, PLLNAME,
                // GPIO_MODE and the other enums below.
                LogInfoCmd("Link.Mykonos.init_txProfilesTest"
                    , rw, "Mykonos.DACDIV." + txDACDiv, txFirInterpolation, thb1Interpolation,
                    thb2Interpolation, txInputHbInterpolation, iqRate_kHz, primarySigBw_Hz, rfBandwidth_Hz, 
                    txDac3dBCorner_kHz, txBbf3dBCorner_kHz);
            }
        }


        //*****Mykonos RX API Methods*****
        //init_rxProfiles for CONSOLE mode using Profiles
        public void init_rxProfiles(MykonosProfileData profile)
        {
            // Takes one profile object, such as the MykonosProfileData returned by LoadProfile,
            // instead of the separate fields taken by the ref overloads of init_rxProfiles.
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The profile object is handed over as is, and it is passed whole to
                    // LogInfoCmd below with no field-by-field expansion here.
                    Link.Mykonos.init_rxProfiles(profile);
                }

                LogInfoCmd("Link.Mykonos.init_rxProfiles"
                    , profile);
            }
        }


        //*****FIR Filter APIs Methods*****
        public void init_firfilters(byte rw, FILTERNAME name,
            short gain, byte numTaps, short[] firData)
        {
            // firData goes to the device unchanged, and numTaps travels as its own argument; this
            // wrapper does not compare numTaps with firData.Length, so keeping them consistent is
            // up to the caller.
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_firfilters(rw, name, gain, numTaps, firData);
                }
                // The filter name is logged with the Mykonos.FILTERNAME. prefix, and the
                // coefficient array is passed to LogInfoCmd as the array object.
                LogInfoCmd("Link.Mykonos.init_firfilters"
                    , rw, "Mykonos.FILTERNAME." + name, gain, numTaps, firData);
            }
        }

        //*****API Methods*****
        public ushort GetTrackingCalValue(bool leaveRadioOn)
        {
            //Send ARM command
            byte opCode = 0x08;
            // The four ARM data bytes are sent in this order, and armData.Length (4) is passed as
            // the byte count.
            byte calMask = 0x83;
            byte channel = 0x00;
            byte output = 0x00;
            // bytes holds 2, the same count that readArmMem fetches from ARM memory below.
            byte bytes = 0x02;
            byte[] armData = { calMask, channel, output, bytes };
            // Goes through the sendArmCommand wrapper, so the command is logged and is skipped
            // without a board; with no board readback stays all zero and the method returns 0.
            sendArmCommand(opCode, armData, (byte)armData.Length);
            // Gives the ARM 250 ms to finish the command before its result is read from memory.
            // Each helper call takes the lock on its own, so another thread can get in between
            // these steps.
            hw.Sleep(250);
            // Sized for the 2 bytes requested below. Without a board both entries stay 0, so value
            // works out to 0.
            byte[] readback = new byte[2];
            // Reads 2 bytes with auto-increment set to 1.
            readArmMem(0x20000000, 2, 1, ref readback);
            // The result is stored low byte first. For example, readback {0x34, 0x12} gives
            // 0x1234.
            ushort value = (ushort)((readback[1] << 8) + readback[0]);
            // The radio is never turned off here. It is only turned on, and only when leaveRadioOn
            // is true.
            if (leaveRadioOn)
            {
                TurnRadioOn();//Leave Radio ON
            }
            // Returned in every case; when leaveRadioOn is false the radio shadow is left exactly
            // as the caller had it.
            return value;
        }

        //*****Child methods*****
        public void SetRfPLLFrequency(PLLNAME PLLToSet,
            ulong RFLoHz)
        {
            // The radio is turned off around the PLL change and put back to its earlier state. The
            // state comes from the _radioIsOn shadow, not from the device.
            bool radioState = IsRadioOn;
            //Turn Radio Off
            if (radioState)
            {
                // Goes through the wrapper, so _radioIsOn is false while the PLL changes, and a
                // command sent from another thread in this gap sees the radio as off.
                TurnRadioOff();
            }
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // PLLToSet decides which PLL is tuned; the inline note mentions only the TX
                    // LO, but any PLLNAME value passed in is forwarded, and RFLoHz goes through
                    // unchanged as a ulong.
                    Link.Mykonos.setRfPllFrequency(PLLToSet, RFLoHz);//TX LO
                }

                LogInfoCmd("Link.Mykonos.setRfPllFrequency", "Mykonos.PLLNAME." + PLLToSet, RFLoHz);
            }
            if (radioState)
            {
                // Runs after the lock is released. If setRfPllFrequency throws, this line is never
                // reached, so a radio that was on at entry is left off and IsRadioOn stays false.
                TurnRadioOn();
            }
        }
        public void GetRfPllFrequency(PLLNAME pllName, ref ulong rfPllFrequency_Hz)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // With no board, rfPllFrequency_Hz keeps the caller's value, and that value is
                    // what the log entry records.
                    Link.Mykonos.getRfPllFrequency(pllName, ref rfPllFrequency_Hz);
                }

                LogInfoCmd("Link.Mykonos.getRfPllFrequency", "Mykonos.PLLNAME." + pllName, rfPllFrequency_Hz);
            }
        }
        /// <summary>
        /// Calls getRadioState with log false, so polling this method adds nothing to the command
        /// log; a failed read is still written to the error log by getRadioState's catch block.
        /// </summary>
        public bool GetRadioOn()
        {
            // With no board connected, state stays 0 and the method returns false.
            uint state = 0;
            // Call API method
            getRadioState(ref state, false);
            // Both bit 0 and bit 1 must be set. For example, 0x03 returns true, while 0x02 or 0x01
            // returns false.
            if ((state & 0x03) == 0x03)//If running Radio is ON and initialized
            {
                return true;
            }
            else//Radio is OFF
            {
                return false;
            }
        }
        /// <summary>
        /// Shares the silent read with GetRadioOn but tests only bit 1, so it can return true while
        /// GetRadioOn returns false; state 0x02 is such a case.
        /// </summary>
        public bool GetRadioInit()
        {
            uint state = 0;
            // Call API method
            getRadioState(ref state, false);
            // Tests bit 1 alone. For example, 0x02 or 0x03 returns true, and 0x01 returns false.
            if ((state & 0x02) == 0x02)//If running Radio is ON and initialized
            {
                return true;
            }
            else//Radio is OFF
            {
                return false;
            }
        }
        /// <summary>
        /// On any exception the error is logged and the read is tried once more. The retry runs
        /// outside the lock and without a catch, so a second failure reaches the caller.
        /// </summary>
        public void getRadioState(ref uint radioStatus, bool log)
        {
            // The log flag applies only to the first attempt; when the catch path runs, the
            // retried read is never passed to LogInfoCmd, whatever log holds.
            try
            {
                lock (MykonosAPI.apiLock)
                {
                    if (MykonosAPI.Instance.IsBoardConnected)
                    {
                        Link.Mykonos.getRadioState(ref radioStatus);
                    }

                    if (log)
                    {
                        LogInfoCmd("RadioState = Link.Mykonos.getRadioState", radioStatus);
                    }
                }
            }
            catch (Exception ex)
            { 
                // Records the exception's message, stack trace and the name of the method where it
                // was thrown before any retry is attempted.
                LogErrors.LogErrorMessage(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The connection flag is checked again here, so if the board dropped between
                    // attempts no retry is sent and radioStatus keeps whatever value it held.
                    Link.Mykonos.getRadioState(ref radioStatus);
                }
            }
        }
        /// <summary>
        /// Same read as above, with logging turned on.
        /// </summary>
        public void getRadioState(ref uint radioStatus)
        {
            // Forwards with log true, for callers that want each radio state read in the command
            // log; GetRadioOn and GetRadioInit use the two-argument form with false.
            getRadioState(ref radioStatus,true);
        }
        public void TurnRadioOn()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // If radioOn throws, the assignment below is skipped, so _radioIsOn keeps its
                    // old value and nothing is logged for the attempt.
                    Link.Mykonos.radioOn();
                }
                // The flag is set even when no board is connected, so it tracks the commands
                // issued, not the hardware state.
                _radioIsOn = true;
                LogInfoCmd("Link.Mykonos.radioOn()"
                    );
            }
        }
        /// <summary>
        /// A caller holding the radio on must call TurnRadioOff first; EnTrackingCals shows that
        /// pattern for tracking calibrations. calMask is forwarded unchanged.
        /// </summary>
        public void runInitCals(uint calMask)
        {
            lock (MykonosAPI.apiLock)
            {
                // The check uses the shadow flag and throws before anything is sent to the board.
                if (IsRadioOn)
                {
                    throw new ApiException("Radio must be off before runInitCals can be called");
                }

                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Forwarded only after the radio check passes, and still under the same lock,
                    // so no other thread can turn the radio on through this class between the
                    // check and this call.
                    Link.Mykonos.runInitCals(calMask);
                }

                LogInfoCmd("Link.Mykonos.runInitCals"
                    , "calMask");
            }
        }
        /// <summary>
        /// timeoutMs is passed straight through; this wrapper adds no timing of its own, and
        /// errorFlag and errorCode come back by ref from the device when a board is present.
        /// </summary>
        public void waitInitCals(uint timeoutMs, ref byte errorFlag, ref byte errorCode)
        {
            // Exceptions from the wait are not passed on. They are shown in a modal dialog, and
            // the method then returns normally.
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                try
                {
                    if (MykonosAPI.Instance.IsBoardConnected)
                    {
                        // With no board nothing is waited for, and errorFlag and errorCode keep
                        // the caller's values, which are then logged.
                        Link.Mykonos.waitInitCals(timeoutMs, ref errorFlag, ref errorCode);
                    }

                    LogInfoCmd("Link.Mykonos.waitInitCals"
                        , timeoutMs, errorFlag, errorCode);
                }
                catch (Exception)
                {
                    // Declared without a value; the out call below assigns it before the message
                    // is built.
                    MykInitCalStatus initStatus;
                    // This call has no connection check, and an exception from it is not caught
                    // here. errorFlag shows whatever value it held when the wait failed.
                    Link.Mykonos.getInitCalStatus(out initStatus);
                    // The three numbers are formatted with ToString("X"), so an errorFlag of 10
                    // shows as 0xA and 255 as 0xFF. MessageBox.Show blocks the calling thread
                    // until the dialog closes, and apiLock is held all that time.
                    MessageBox.Show("Error\nInit Cals: 0x" + errorFlag.ToString("X")
                                    + "\nInit Cal 0x" + initStatus.InitErrCal.ToString("X") + "\nInit Cal Error Code=0x" + initStatus.InitErrCode.ToString("X"),
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// calsCompleted comes back by ref from the device and is logged after the call, so the log
        /// shows the device's value when a board is present and the caller's value otherwise.
        /// </summary>
        public void abortInitCals(uint timeoutMs, ref uint calsCompleted)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method

                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.abortInitCals(timeoutMs, ref calsCompleted);
                }

                LogInfoCmd("Link.Mykonos.abortInitCals"
                    , timeoutMs, calsCompleted);
            }
        }
        public void getInitCalStatus(out MykInitCalStatus initCalStatus)
        {
            lock (MykonosAPI.apiLock)
            {
                // Starts from a default struct, so callers get a value even when no board is
                // connected.
                initCalStatus = new MykInitCalStatus();

                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // With a board, the device call replaces the default struct set above with the
                    // device's status.
                    Link.Mykonos.getInitCalStatus(out initCalStatus);
                }

                LogInfoCmd("Link.Mykonos.getInitCalStatus"
                    , initCalStatus);
            }
        }
        public void readArmCmdStatus(ref ushort errorWord, ref ushort statusWord)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // errorWord and statusWord are both read by ref and logged after the call;
                    // without a board they are logged as the caller passed them.
                    Link.Mykonos.readArmCmdStatus(ref errorWord, ref statusWord);
                }

                LogInfoCmd("Link.Mykonos.readArmCmdStatus"
                    , errorWord, statusWord);
            }
        }
        public void readArmCmdStatByte(byte opcode, ref byte statusByte)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // opcode is forwarded unchanged, and statusByte comes back by ref for that
                    // opcode; both go to the log afterwards.
                    Link.Mykonos.readArmCmdStatByte(opcode, ref statusByte);
                }

                LogInfoCmd("Link.Mykonos.readArmCmdStatByte"
                    , opcode, statusByte);
            }
        }
        /// <summary>
        /// Every GPIO field after rw is ref, so the device can write values back; the values left
        /// after the call are the ones logged, stored for IsInPinMode and emitted as C.
        /// </summary>
        public void init_armGpioStructure(byte rw, ref byte useRx2EnablePin, ref byte useTx2EnablePin
            , ref byte txRxPinMode, ref byte orxPinMode, ref byte orxTriggerPin
            , ref byte orxMode2Pin, ref byte orxMode1Pin, ref byte orxMode0Pin
            , ref byte rx1EnableAck, ref byte rx2EnableAck, ref byte tx1EnableAck
            , ref byte tx2EnableAck, ref byte orx1EnableAck, ref byte orx2EnableAck, ref byte srxEnableAck
            , ref byte txObsSelect)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Sixteen ref fields follow rw, in the order the device call expects, and the
                    // log and C block below use the same order. If this call throws,
                    // _orxPinModeStatus keeps its old value and nothing is logged.
                    Link.Mykonos.init_armGpioStructure(rw, ref useRx2EnablePin, ref useTx2EnablePin
                        , ref txRxPinMode, ref orxPinMode, ref orxTriggerPin
                        , ref orxMode2Pin, ref orxMode1Pin, ref orxMode0Pin
                        , ref rx1EnableAck, ref rx2EnableAck, ref tx1EnableAck
                        , ref tx2EnableAck, ref orx1EnableAck, ref orx2EnableAck, ref srxEnableAck
                        , ref txObsSelect);
                }
                // Pin mode is recorded even without a board, and IsInPinMode then reflects the
                // requested value. The logging and C output below run after the lock is released.
                _orxPinModeStatus = orxPinMode;
            }
            LogInfoCmd("Link.Mykonos.init_armGpioStructure"
                , rw, useRx2EnablePin, useTx2EnablePin, txRxPinMode, orxPinMode
                , orxTriggerPin, orxMode2Pin, orxMode1Pin, orxMode0Pin, rx1EnableAck
                , rx2EnableAck, tx1EnableAck, tx2EnableAck, orx1EnableAck, orx2EnableAck, srxEnableAck
                , txObsSelect);

            // When CreateInit_c is set, the values are written as C initialiser entries. The
            // object array alternates a value with its comment text, and "/n" entries act as
            // section separators with their header comments. The order must match the C struct's
            // field order.
            if (MykonosAPI.CreateInit_c)
            {
                // The array ends with two comment strings that have no value paired with them, so
                // the entries after txObsSelect are not value and comment pairs.
                CreateCStructureBlock("static mykonosArmGpioConfig_t armGpio =",
                   new object[]{useRx2EnablePin ,"// useRx2EnablePin; /*!< 0= RX1_ENABLE controls RX1 and RX2, 1 = separate RX1_ENABLE/RX2_ENABLE pins */",
                    useTx2EnablePin,"// useTx2EnablePin; /*!< 0= TX1_ENABLE controls TX1 and TX2, 1 = separate TX1_ENABLE/TX2_ENABLE pins */",
                    txRxPinMode, "// txRxPinMode;     /*!< 0= ARM command mode, 1 = Pin mode to power up Tx/Rx chains */",
                    orxPinMode, "// orxPinMode;      /*!< 0= ARM command mode, 1 = Pin mode to power up ObsRx receiver*/",
                    "/n","/*Mykonos ARM input GPIO pins -- Only valid if orxPinMode = 1 */",
                    orxTriggerPin, "// orxTriggerPin; /*!< Select desired GPIO pin (valid 4-15) */",
                    orxMode2Pin, "// orxMode2Pin;   /*!< Select desired GPIO pin (valid 0-18) */",
                    orxMode1Pin, "// orxMode1Pin;   /*!< Select desired GPIO pin (valid 0-18) */",
                    orxMode0Pin, "// orxMode0Pin;   /*!< Select desired GPIO pin (valid 0-18) */",
                    "/n","/* Mykonos ARM output GPIO pins  --  always available, even when pin mode not enabled*/",
                    rx1EnableAck, "// rx1EnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    rx2EnableAck, "// rx2EnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    tx1EnableAck, "// tx1EnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    tx2EnableAck, "// tx2EnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    orx1EnableAck, "// orx1EnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    orx2EnableAck, "// orx2EnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    srxEnableAck, " // srxEnableAck;  /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    txObsSelect, "// txObsSelect;   /*!< Select desired GPIO pin (0-15), [4] = Output Enable */",
                    "/* When 2Tx are used with only 1 ORx input, this GPIO tells the BBIC which Tx channel is*/",
                    "/* active for calibrations, so BBIC can route correct RF Tx path into the single ORx input*/"});
            }
        }
        /// <summary>
        /// enable is a byte forwarded unchanged, with no range check here, so any value from 0 to
        /// 255 reaches the device call and is logged as given.
        /// </summary>
        public void enableSysrefToDeframer(byte enable)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.enableSysrefToDeframer(enable);
                }

                LogInfoCmd("Link.Mykonos.enableSysrefToDeframer"
                    , enable);
            }
        }
        /// <summary>
        /// With no board, deviceRev is left as passed in and that value is logged, so a caller that
        /// starts from 0 sees 0 offline.
        /// </summary>
        public void getDeviceRev(ref byte deviceRev)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getDeviceRev(ref deviceRev);
                }

                LogInfoCmd("Link.Mykonos.getDeviceRev"
                    , deviceRev);
            }
        }
        /// <summary>
        /// Same lock, forward and log steps as enableSysrefToDeframer, aimed at the Rx framer call.
        /// </summary>
        public void enableSysrefToRxFramer(byte enable)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.enableSysrefToRxFramer(enable);
                }

                LogInfoCmd("Link.Mykonos.enableSysrefToRxFramer"
                    , enable);
            }
        }
        /// <summary>
        /// Same steps as enableSysrefToRxFramer, aimed at the ObsRx framer call.
        /// </summary>
        public void enableSysrefToObsRxFramer(byte enable)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.enableSysrefToObsRxFramer(enable);
                }

                LogInfoCmd("Link.Mykonos.enableSysrefToObsRxFramer"
                    , enable);
            }
        }
        public byte readRxFramerStatus()
        {
            // Reads as 0 when no board is connected. The same pattern applies to the other status
            // readers below.
            byte status = 0x00;
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The returned byte is not passed to LogInfoCmd; only the call text is logged,
                    // so the log does not show the status value.
                    status = Link.Mykonos.readRxFramerStatus();
                }

                LogInfoCmd("status = Link.Mykonos.readRxFramerStatus()"
                    );
            }
            return status;
        }
        public byte readOrxFramerStatus()
        {
            byte status = 0x00;
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Same pattern as readRxFramerStatus for the ObsRx framer; a result of 0 can
                    // come from a device reply of 0 or from no board being connected.
                    status = Link.Mykonos.readOrxFramerStatus();
                }

                LogInfoCmd("status = Link.Mykonos.readOrxFramerStatus()"
                    );
            }
            return status;
        }
        public byte readDeframerStatus()
        {
            byte status = 0x00;
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Same pattern again for the deframer; the status value itself is not logged.
                    status = Link.Mykonos.readDeframerStatus();
                }

                LogInfoCmd("status = Link.Mykonos.readDeframerStatus()"
                    );
            }
            return status;
        }
        /// <summary>
        /// Unlike resetDevice, this reset changes no shadow field, so IsRadioOn and IsInPinMode
        /// keep their values.
        /// </summary>
        public void resetDeframer()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.resetDeframer();
                }

                LogInfoCmd("Link.Mykonos.resetDeframer()"
                    );
            }
        }
        public void resetDevice()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // If resetDevice throws, the lock is released and _radioIsOn is left as it
                    // was, because the assignment comes after the log entry.
                    Link.Mykonos.resetDevice();
                }

                LogInfoCmd("Link.Mykonos.resetDevice()"
                    );
                // After a reset the shadow assumes the radio is off. This is set even when no
                // board is connected.
                _radioIsOn = false;
            }
        }
        /// <summary>
        /// Changes no shadow state, so IsRadioOn and IsInPinMode carry over across this call
        /// whatever the device does.
        /// </summary>
        public void initialize()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.initialize();
                }

                LogInfoCmd("Link.Mykonos.initialize()"
                    );
            }
        }
        public byte checkPllsLockStatus()
        {
            byte pllStatus = 0x00;
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Only the call text is logged; pllStatus itself is not, and a no-board result
                    // stays 0.
                    pllStatus = Link.Mykonos.checkPllsLockStatus();
                }

                LogInfoCmd("pllStatus = Link.Mykonos.checkPllsLockStatus()"
                    );
            }
            return pllStatus;
        }
        public byte enableMultichipSync(byte enableMcs, ref byte mcsStatus)
        {
            // The return is inside the lock, so mcsStatus is read for the return value before
            // another thread can run a command through this class.
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.enableMultichipSync(enableMcs, ref mcsStatus);
                }

                LogInfoCmd("mcsStatus = Link.Mykonos.enableMultichipSync"
                    , enableMcs, mcsStatus);
                // Returns the status as updated by the device. With no board, this is the value
                // the caller passed in.
                return mcsStatus;
            }
        }
        public void initArm()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.initArm();
                }

                LogInfoCmd("Link.Mykonos.initArm()"
                    );
            }
        }
        public void loadArm(string fileName)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // fileName reaches the device unchanged; only the logged copy is quoted and
                    // has doubled backslashes. If fileName is null, the Replace call below throws
                    // after the device call has already run.
                    Link.Mykonos.loadArm(fileName);
                }

                // Backslashes are doubled so the logged path can be replayed as a string literal.
                // For example, C:\a becomes C:\\a.
                LogInfoCmd("Link.Mykonos.loadArm"
                    , "'" + fileName.Replace("\\","\\\\") + "'");
            }
        }
        public bool verifyArmChecksum()
        {
            // Reports true when no board is connected.
            bool ArmStatus = true;
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Only the call text is logged, not ArmStatus; a false result can only come
                    // from a connected board.
                    ArmStatus = Link.Mykonos.verifyArmChecksum();
                }

                LogInfoCmd("ArmStatus = Link.Mykonos.verifyArmChecksum()"
                    );
            }
            return ArmStatus;
        }
        /// <summary>
        /// returns RX1 gain in dB in format of '3.0'
        /// </summary>
        /// <returns></returns>
        public string getRx1Gain()
        {
            // Logs by default; pass false to the other overload to read the gain without a log
            // entry.
            return getRx1Gain(true);
        }
        public string getRx1Gain(bool log)
        {
            // Empty when no board is connected.
            string rx1Gain = "";
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The gain text comes back from the device as is; unlike getObsRxGain, it is
                    // not parsed, so any text the device returns is passed on.
                    rx1Gain = Link.Mykonos.getRx1Gain();
                }

                if (log)
                {
                    LogInfoCmd("rx1Gain = Link.Mykonos.getRx1Gain()"
                        );
                }
            }
            return rx1Gain;

        }
        public string getRx2Gain()
        {
            // Logging overload, as for getRx1Gain.
            return getRx2Gain(true);
        }
        public string getRx2Gain(bool log)
        {
            string rx2Gain = "";
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Returned unparsed, as in getRx1Gain; an empty string means no board was
                    // connected or the device returned empty text.
                    rx2Gain = Link.Mykonos.getRx2Gain();
                }

                if (log)
                {
                    LogInfoCmd("rx2Gain = Link.Mykonos.getRx2Gain()"
                        );
                }
            }
            return rx2Gain;
        }
        public string getObsRxGain()
        {
            // Logs by default and keeps the integer check of the other overload, so it can throw
            // ApiException.
            return getObsRxGain(true);
        }
        public string getObsRxGain(bool log)
        {
            string obsRxGain = "";
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    obsRxGain = Link.Mykonos.getObsRxGain();
                }

                if (log)
                {
                    LogInfoCmd("obsRxGain = Link.Mykonos.getObsRxGain()"
                        );
                }
            }
            // Any reply that is not an integer, including the empty string returned when no board
            // is connected, is raised as an ApiException carrying that text.
            int gain;
            // int.TryParse accepts an optional sign and surrounding spaces, so "12" and "-3" are
            // returned as they came, while "3.0" or "12 dB" fail and are thrown.
            if (int.TryParse(obsRxGain, out gain))
            {
                return obsRxGain;
            }
            else
            {
                throw new ApiException(obsRxGain);
            }
        }
        public void TurnRadioOff()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.radioOff();
                }
                // Cleared only after radioOff returns; if radioOff throws, the flag stays true and
                // nothing is logged.
                _radioIsOn = false;
                LogInfoCmd("Link.Mykonos.radioOff()"
                    );
            }
        }
        /// <summary>
        /// obsRxChannel, obsRxLoSource, snifferPllLoFrequency_Hz and realIfData are all ref, so the
        /// device can write back values; those final values are logged and emitted.
        /// </summary>
        public void init_obsrxsettings(byte rw, ref byte obsRxChannel,
            ref OBSRX_LO_SOURCE obsRxLoSource,
            ref ulong snifferPllLoFrequency_Hz, ref byte realIfData)
        { 
            lock (MykonosAPI.apiLock)
            {
                // The device fills this in by ref. Without a board it stays OBS_RXOFF, and that
                // value is what gets logged and emitted.
                OBSRXCHANNEL ObsRxDefaultChannel = OBSRXCHANNEL.OBS_RXOFF;

                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // ObsRxDefaultChannel is an extra ref argument the device call fills; the
                    // wrapper does not hand it back to its caller and uses it only for the log and
                    // the C block.
                    Link.Mykonos.init_obsrxsettings(rw, ref obsRxChannel,
                    ref obsRxLoSource, ref snifferPllLoFrequency_Hz,
                    ref realIfData, ref ObsRxDefaultChannel);
                }
                LogInfoCmd("Link.Mykonos.init_obsrxsettings"
                  , rw, obsRxChannel, "Mykonos.OBSRX_LO_SOURCE." + obsRxLoSource, snifferPllLoFrequency_Hz, realIfData, "Mykonos.OBSRXCHANNEL." + ObsRxDefaultChannel);
            }
            // Entries are value and comment pairs. The leading "&name" strings are emitted as C
            // address expressions of structures declared elsewhere in the generated file.
            if (MykonosAPI.CreateInit_c)
            {
                // The string "NULL" fills the custom loopback ADC profile slot, and obsRxLoSource
                // and ObsRxDefaultChannel are passed as enum values.
                CreateCStructureBlock("static mykonosObsRxSettings_t obsRxSettings = ",
               new object[]{"&orxProfile","/* ORx datapath profile, 3dB corner frequencies, and digital filter enables */",
                "&orxGainControl","/* ObsRx gain control settings structure */",
                "&obsRxAgcConfig","/* ORx AGC control settings structure */",
                "&snifferProfile","/* Sniffer datapath profile, 3dB corner frequencies, and digital filter enables */",
                "&snifferGainControl","/* SnRx gain control settings structure */",
                "&obsRxFramer","/* ObsRx JESD204b framer configuration structure */",
                obsRxChannel, "/* obsRxChannel */", obsRxLoSource, 
                "/* obsRxLoSource */ /* The Obs Rx mixer can use the Tx Synth(TX_PLL) or Sniffer Synth (SNIFFER_PLL) */",
                snifferPllLoFrequency_Hz,"/* SnRx PLL LO frequency in Hz */",realIfData, 
                "/* Flag to choose if complex baseband or real IF data are selected for Rx and ObsRx paths. Where if > 0 = real IF data, '0' = complex data */",
                "NULL", "/* Custom Loopback ADC profile to set the bandwidth of the ADC response */", 
                ObsRxDefaultChannel, "/* Default ObsRx channel to enter when radioOn called */"});        
            }
        }
        /// <summary>
        /// Both bytes are forwarded unchanged and logged as numbers; no shadow state records the
        /// monitor setting.
        /// </summary>
        public void setGpioMonitorOut(byte monitorIndex, byte pinConfiguration)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setGpioMonitorOut(monitorIndex, pinConfiguration);
                }

                LogInfoCmd("Link.Mykonos.setGpioMonitorOut"
                    , monitorIndex, pinConfiguration);
            }
        }
        /// <summary>
        /// Each GPIO_MODE argument sets one pin group, from bits 3 to 0 up to bits 18 to 16 as the
        /// C comments below name them; gpioOe is forwarded and logged as a raw number.
        /// </summary>
        public void setupGpio(uint gpioOe, GPIO_MODE gpioMode3_0,
            GPIO_MODE gpioMode7_4, GPIO_MODE gpioMode11_8,
            GPIO_MODE gpioMode15_12, GPIO_MODE gpioMode18_16)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setupGpio(gpioOe, gpioMode3_0, gpioMode7_4,
                        gpioMode11_8, gpioMode15_12, gpioMode18_16);
                }

                LogInfoCmd("Link.Mykonos.setupGpio"
                    , gpioOe, "Mykonos.GPIO_MODE." + gpioMode3_0, "Mykonos.GPIO_MODE." + gpioMode7_4,
                    "Mykonos.GPIO_MODE." + gpioMode11_8, "Mykonos.GPIO_MODE." + gpioMode15_12
                    , "Mykonos.GPIO_MODE." + gpioMode18_16);
            }
            // Emits the low-voltage GPIO setup as a C initialiser, written in the order GPIO[3:0]
            // up to GPIO[18:16].
            if (MykonosAPI.CreateInit_c)
            {
                // Unlike the other blocks here, this header has no static keyword, so the
                // generated declaration differs in that way.
                CreateCStructureBlock("mykonosGpioLowVoltage_t gpio =",
              new object[]{gpioOe, "/* Oe per pin, 1=output, 0 = input */",gpioMode3_0, "/* Mode for GPIO[3:0] */",
                gpioMode7_4,"/* Mode for GPIO[7:4] */",gpioMode11_8,"/* Mode for GPIO[11:8] */",
                gpioMode15_12, "/* Mode for GPIO[15:12] */", gpioMode18_16, "/* Mode for GPIO[18:16] */"});
            }
        }
        /// <summary>
        /// Both words are forwarded unchanged and logged as raw numbers; nothing here combines
        /// gpioOe with mask.
        /// </summary>
        public void setGpioOe(uint gpioOe, uint mask)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setGpioOe(gpioOe, mask);
                }

                LogInfoCmd("Link.Mykonos.setGpioOe"
                    , gpioOe, mask);
            }
        }
        /// <summary>
        /// incStep, decStep and enCh are bytes, and gainInc and gainDec are uint; all five go to
        /// the device and the log in the same order.
        /// </summary>
        public void setRx1GainCtrlPin(byte incStep, byte decStep,
            uint gainInc, uint gainDec, byte enCh)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setRx1GainCtrlPin(incStep, decStep, gainInc, gainDec, enCh);
                }

                LogInfoCmd("Link.Mykonos.setRx1GainCtrlPin"
                    , incStep, decStep, gainInc, gainDec, enCh);
            }
        }
        /// <summary>
        /// Same parameters and steps as setRx1GainCtrlPin, sent to the Rx2 call.
        /// </summary>
        public void setRx2GainCtrlPin(byte incStep, byte decStep,
            uint gainInc, uint gainDec, byte enCh)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setRx2GainCtrlPin(incStep, decStep, gainInc, gainDec, enCh);
                }

                LogInfoCmd("Link.Mykonos.setRx2GainCtrlPin"
                    , incStep, decStep, gainInc, gainDec, enCh);
            }
        }
        /// <summary>
        /// With no board, gpioPinLevel keeps the caller's value, and that value is logged.
        /// </summary>
        public void getGpioPinLevel(ref uint gpioPinLevel)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getGpioPinLevel(ref gpioPinLevel);
                }

                LogInfoCmd("Link.Mykonos.getGpioPinLevel"
                    , gpioPinLevel);
            }
        }
        /// <summary>
        /// The level word is forwarded and logged as given; no mask is taken, unlike setGpioOe.
        /// </summary>
        public void setGpioPinLevel(uint gpioPinLevel)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setGpioPinLevel(gpioPinLevel);
                }

                LogInfoCmd("Link.Mykonos.setGpioPinLevel"
                    , gpioPinLevel);
            }
        }
        /// <summary>
        /// Same shape as setupGpio, with a ushort output-enable word and three mode groups, and no
        /// C block is emitted.
        /// </summary>
        public void setupGpio3v3(ushort gpio3v3Oe, GPIO3V3_MODE gpio3v3Mode3_0,
            GPIO3V3_MODE gpio3v3Mode7_4, GPIO3V3_MODE gpio3v3Mode11_8)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setupGpio3v3(gpio3v3Oe, gpio3v3Mode3_0, gpio3v3Mode7_4, gpio3v3Mode11_8);
                }

                LogInfoCmd("Link.Mykonos.setupGpio3v3"
                    , gpio3v3Oe, "Mykonos.GPIO3V3_MODE." + gpio3v3Mode3_0, "Mykonos.GPIO3V3_MODE." + gpio3v3Mode7_4,
                    "Mykonos.GPIO3V3_MODE." + gpio3v3Mode11_8);
            }
        }
        /// <summary>
        /// The ushort level is forwarded and logged unchanged.
        /// </summary>
        public void setGpio3v3PinLevel(ushort gpio3v3PinLevel)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setGpio3v3PinLevel(gpio3v3PinLevel);
                }

                LogInfoCmd("Link.Mykonos.setGpio3v3PinLevel"
                    , gpio3v3PinLevel);
            }
        }
        /// <summary>
        /// Reads by ref; without a board gpio3v3PinLevel keeps the value passed in.
        /// </summary>
        public void getGpio3v3PinLevel(ref ushort gpio3v3PinLevel)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getGpio3v3PinLevel(ref gpio3v3PinLevel);
                }

                LogInfoCmd("Link.Mykonos.getGpio3v3PinLevel"
                    , gpio3v3PinLevel);
            }
        }
        /// <summary>
        /// All fourteen settings after rw are ref; agcGainUpdateCounter is a uint and the rest are
        /// bytes. The values the device leaves are the ones logged.
        /// </summary>
        public void init_rxAgcStructure(byte rw, ref byte agcRx1MaxGainIndex, ref byte agcRx1MinGainIndex,
            ref byte agcRx2MaxGainIndex, ref byte agcRx2MinGainIndex,
            ref byte agcObsRxMaxGainIndex, ref byte agcObsRxMinGainIndex,
            ref byte agcObsRxSelect, ref byte agcPeakThresholdMode,
            ref byte agcLowThsPreventGainIncrease, ref uint agcGainUpdateCounter,
            ref byte agcSlowLoopSettlingDelay, ref byte agcPeakWaitTime,
            ref byte agcResetOnRxEnable, ref byte agcEnableSyncPulseForGainCounter)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // If this call throws, the lock is released and the log call below is skipped,
                    // since nothing catches the exception.
                    Link.Mykonos.init_rxAgcStructure(rw, ref agcRx1MaxGainIndex,
                ref agcRx1MinGainIndex, ref agcRx2MaxGainIndex, ref agcRx2MinGainIndex,
                ref agcObsRxMaxGainIndex, ref agcObsRxMinGainIndex, ref agcObsRxSelect,
                ref agcPeakThresholdMode,ref agcLowThsPreventGainIncrease, ref agcGainUpdateCounter,
                ref agcSlowLoopSettlingDelay, ref agcPeakWaitTime, ref agcResetOnRxEnable,
                ref agcEnableSyncPulseForGainCounter);
                }
            }

            // Logged after the lock is released, so the parameters filled by ref are final but
            // another thread's commands may already have been logged.
            LogInfoCmd("Link.Mykonos.init_rxAgcStructure"
                , rw, agcRx1MaxGainIndex, agcRx1MinGainIndex, agcRx2MaxGainIndex, agcRx2MinGainIndex, agcObsRxMaxGainIndex
                , agcObsRxMinGainIndex, agcObsRxSelect, agcPeakThresholdMode, agcLowThsPreventGainIncrease, agcGainUpdateCounter
                , agcSlowLoopSettlingDelay, agcPeakWaitTime, agcResetOnRxEnable, agcEnableSyncPulseForGainCounter);
        }
        /// <summary>
        /// Ten byte settings follow rw, all by ref; unlike init_rxAgcStructure, the log call here
        /// runs inside the lock.
        /// </summary>
        public void init_rxPwrAgcStructure(byte rw, ref byte pmdUpperHighThresh,
            ref byte pmdUpperLowThresh, ref byte pmdLowerHighThresh,
            ref byte pmdLowerLowThresh, ref byte pmdUpperHighGainStepAttack,
            ref byte pmdUpperLowGainStepAttack, ref byte pmdLowerHighGainStepRecovery,
            ref byte pmdLowerLowGainStepRecovery, ref byte pmdMeasDuration, ref byte pmdMeasConfig)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_rxPwrAgcStructure(rw, ref pmdUpperHighThresh, ref pmdUpperLowThresh,
                ref pmdLowerHighThresh, ref pmdLowerLowThresh, ref pmdUpperHighGainStepAttack,
                ref pmdUpperLowGainStepAttack, ref pmdLowerHighGainStepRecovery, ref pmdLowerLowGainStepRecovery,
                ref pmdMeasDuration, ref pmdMeasConfig);
                }

                LogInfoCmd("Link.Mykonos.init_rxPwrAgcStructure"
                    , rw, pmdUpperHighThresh, pmdUpperLowThresh, pmdLowerHighThresh, pmdLowerLowThresh, pmdUpperHighGainStepAttack,
                    pmdUpperLowGainStepAttack, pmdLowerHighGainStepRecovery, pmdLowerLowGainStepRecovery,
                    pmdMeasDuration, pmdMeasConfig);
            }
        }
        /// <summary>
        /// Twenty byte settings follow rw, all by ref. They are passed to the device and to the log
        /// in the same order, so a new field has to be added at the same place in both lists.
        /// </summary>
        public void init_rxPeakAgcStructure(byte rw, ref byte apdHighThresh,
            ref byte apdLowThresh, ref byte hb2HighThresh,
            ref byte hb2LowThresh, ref byte hb2VeryLowThresh,
            ref byte apdHighThreshExceededCnt, ref byte apdLowThreshExceededCnt,
            ref byte hb2HighThreshExceededCnt, ref byte hb2LowThreshExceededCnt,
            ref byte hb2VeryLowThreshExceededCnt, ref byte apdHighGainStepAttack,
            ref byte apdLowGainStepRecovery, ref byte hb2HighGainStepAttack,
            ref byte hb2LowGainStepRecovery, ref byte hb2VeryLowGainStepRecovery,
            ref byte apdFastAttack, ref byte hb2FastAttack, ref byte hb2OverloadDetectEnable,
            ref byte hb2OverloadDurationCnt, ref byte hb2OverloadThreshCnt)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_rxPeakAgcStructure(rw, ref apdHighThresh, ref apdLowThresh, ref hb2HighThresh,
                        ref hb2LowThresh, ref hb2VeryLowThresh, ref apdHighThreshExceededCnt, ref apdLowThreshExceededCnt, 
                        ref hb2HighThreshExceededCnt,ref hb2LowThreshExceededCnt, ref hb2VeryLowThreshExceededCnt,
                        ref apdHighGainStepAttack,ref apdLowGainStepRecovery, ref hb2HighGainStepAttack,ref hb2LowGainStepRecovery,
                        ref hb2VeryLowGainStepRecovery,ref apdFastAttack, ref hb2FastAttack, ref hb2OverloadDetectEnable,
                        ref hb2OverloadDurationCnt,ref hb2OverloadThreshCnt);
                }

                LogInfoCmd("Link.Mykonos.init_rxPeakAgcStructure"
                  , rw, apdHighThresh, apdLowThresh, hb2HighThresh, hb2LowThresh, hb2VeryLowThresh, apdHighThreshExceededCnt
                  , apdLowThreshExceededCnt, hb2HighThreshExceededCnt, hb2LowThreshExceededCnt, hb2VeryLowThreshExceededCnt, apdHighGainStepAttack
                  , apdLowGainStepRecovery, hb2HighGainStepAttack, hb2LowGainStepRecovery, hb2VeryLowGainStepRecovery, apdFastAttack
                  , hb2FastAttack, hb2OverloadDetectEnable, hb2OverloadDurationCnt, hb2OverloadThreshCnt);
            }
        }
        /// <summary>
        /// Takes the same fields as init_rxAgcStructure, including the Rx1 and Rx2 gain indexes,
        /// but hands them to the ObsRx device call.
        /// </summary>
        public void init_obsRxAgcStructure(byte rw, ref byte agcRx1MaxGainIndex, ref byte agcRx1MinGainIndex,
            ref byte agcRx2MaxGainIndex, ref byte agcRx2MinGainIndex,
            ref byte agcObsRxMaxGainIndex, ref byte agcObsRxMinGainIndex,
            ref byte agcObsRxSelect, ref byte agcPeakThresholdMode,
            ref byte agcLowThsPreventGainIncrease, ref uint agcGainUpdateCounter,
            ref byte agcSlowLoopSettlingDelay, ref byte agcPeakWaitTime,
            ref byte agcResetOnRxEnable, ref byte agcEnableSyncPulseForGainCounter)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_obsRxAgcStructure(rw, ref agcRx1MaxGainIndex,
                ref agcRx1MinGainIndex, ref agcRx2MaxGainIndex, ref agcRx2MinGainIndex,
                ref agcObsRxMaxGainIndex, ref agcObsRxMinGainIndex, ref agcObsRxSelect,
                ref agcPeakThresholdMode, ref agcLowThsPreventGainIncrease, ref agcGainUpdateCounter,
                ref agcSlowLoopSettlingDelay, ref agcPeakWaitTime, ref agcResetOnRxEnable,
                ref agcEnableSyncPulseForGainCounter);
                }
            }

            // Logged outside the lock, as in init_rxAgcStructure.
            LogInfoCmd("Link.Mykonos.init_obsRxAgcStructure"
              , rw, agcRx1MaxGainIndex, agcRx1MinGainIndex,
            agcRx2MaxGainIndex, agcRx2MinGainIndex, agcObsRxMaxGainIndex, agcObsRxMinGainIndex,
            agcObsRxSelect, agcPeakThresholdMode, agcLowThsPreventGainIncrease, agcGainUpdateCounter,
            agcSlowLoopSettlingDelay, agcPeakWaitTime, agcResetOnRxEnable, agcEnableSyncPulseForGainCounter);
        }
        /// <summary>
        /// Same ten settings as init_rxPwrAgcStructure, sent to the ObsRx call and logged inside
        /// the lock.
        /// </summary>
        public void init_obsRxPwrAgcStructure(byte rw, ref byte pmdUpperHighThresh,
            ref byte pmdUpperLowThresh, ref byte pmdLowerHighThresh,
            ref byte pmdLowerLowThresh, ref byte pmdUpperHighGainStepAttack,
            ref byte pmdUpperLowGainStepAttack, ref byte pmdLowerHighGainStepRecovery,
            ref byte pmdLowerLowGainStepRecovery, ref byte pmdMeasDuration, ref byte pmdMeasConfig)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_obsRxPwrAgcStructure(rw, ref pmdUpperHighThresh,
                ref pmdUpperLowThresh, ref pmdLowerHighThresh, ref pmdLowerLowThresh,
                ref pmdUpperHighGainStepAttack, ref pmdUpperLowGainStepAttack,
                ref pmdLowerHighGainStepRecovery, ref pmdLowerLowGainStepRecovery,
                ref pmdMeasDuration, ref pmdMeasConfig);
                }

                LogInfoCmd("Link.Mykonos.init_obsRxPwrAgcStructure"
                    , rw, pmdUpperHighThresh, pmdUpperLowThresh, pmdLowerHighThresh,
                    pmdLowerLowThresh, pmdUpperHighGainStepAttack, pmdUpperLowGainStepAttack,
                    pmdLowerHighGainStepRecovery, pmdLowerLowGainStepRecovery,
                    pmdMeasDuration, pmdMeasConfig);
            }
        }
        /// <summary>
        /// Same twenty settings as init_rxPeakAgcStructure, in the same order, sent to the ObsRx
        /// call.
        /// </summary>
        public void init_obsRxPeakAgcStructure(byte rw, ref byte apdHighThresh,
            ref byte apdLowThresh, ref byte hb2HighThresh,
            ref byte hb2LowThresh, ref byte hb2VeryLowThresh,
            ref byte apdHighThreshExceededCnt, ref byte apdLowThreshExceededCnt,
            ref byte hb2HighThreshExceededCnt, ref byte hb2LowThreshExceededCnt,
            ref byte hb2VeryLowThreshExceededCnt, ref byte apdHighGainStepAttack,
            ref byte apdLowGainStepRecovery, ref byte hb2HighGainStepAttack,
            ref byte hb2LowGainStepRecovery, ref byte hb2VeryLowGainStepRecovery,
            ref byte apdFastAttack, ref byte hb2FastAttack, ref byte hb2OverloadDetectEnable,
            ref byte hb2OverloadDurationCnt, ref byte hb2OverloadThreshCnt)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_obsRxPeakAgcStructure(rw, ref apdHighThresh,ref apdLowThresh, ref hb2HighThresh,
                ref hb2LowThresh, ref hb2VeryLowThresh, ref apdHighThreshExceededCnt, ref apdLowThreshExceededCnt,
                ref hb2HighThreshExceededCnt, ref hb2LowThreshExceededCnt,ref hb2VeryLowThreshExceededCnt,
                ref apdHighGainStepAttack, ref apdLowGainStepRecovery, ref hb2HighGainStepAttack,
                ref hb2LowGainStepRecovery, ref hb2VeryLowGainStepRecovery,ref apdFastAttack, ref hb2FastAttack,
                ref hb2OverloadDetectEnable, ref hb2OverloadDurationCnt,ref hb2OverloadThreshCnt);
                }

                LogInfoCmd("Link.Mykonos.init_obsRxPeakAgcStructure"
                  , rw, apdHighThresh, apdLowThresh, hb2HighThresh, hb2LowThresh, hb2VeryLowThresh
                  , apdHighThreshExceededCnt, apdLowThreshExceededCnt, hb2HighThreshExceededCnt,
                  hb2LowThreshExceededCnt, hb2VeryLowThreshExceededCnt,apdHighGainStepAttack,
                  apdLowGainStepRecovery, hb2HighGainStepAttack, hb2LowGainStepRecovery,
                  hb2VeryLowGainStepRecovery, apdFastAttack, hb2FastAttack, hb2OverloadDetectEnable,
                  hb2OverloadDurationCnt, hb2OverloadThreshCnt);
            }
        }
        /// <summary>
        /// Takes no arguments and emits no C block; the log entry is the bare call text.
        /// </summary>
        public void setupRxAgc()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setupRxAgc();
                }

                LogInfoCmd("Link.Mykonos.setupRxAgc()"
                    );
            }
        }
        /// <summary>
        /// The mode is logged with the Mykonos.GAINMODE. prefix so the entry names the enum member.
        /// </summary>
        public void setRxGainControlMode(GAINMODE rxGainMode)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setRxGainControlMode(rxGainMode);
                }

                LogInfoCmd("Link.Mykonos.setRxGainControlMode"
                    , "Mykonos.GAINMODE." + rxGainMode);
            }
        }
        /// <summary>
        /// No arguments, same steps as setupRxAgc for the ObsRx path.
        /// </summary>
        public void setupObsRxAgc()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setupObsRxAgc();
                }

                LogInfoCmd("Link.Mykonos.setupObsRxAgc()"
                    );
            }
        }
        public void setObsRxGainControlMode(GAINMODE obsRxGainMode)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setObsRxGainControlMode(obsRxGainMode);
                }

                LogInfoCmd("Link.Mykonos.setObsRxGainControlMode(obsRxGainMode)"
                    );
            }
        }
        /// <summary>
        /// binaryFilename goes to the device and to the log as given, without the quotes and
        /// doubled backslashes that loadArm adds to its logged path.
        /// </summary>
        public void dumpArmMemory(string binaryFilename)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.dumpArmMemory(binaryFilename);
                
                }

                LogInfoCmd("Link.Mykonos.dumpArmMemory"
                    , binaryFilename);
            }
        }
        /// <summary>
        /// rx1GainMode is a GAINMODE while rx2GainMode is a short, so only the first is logged with
        /// the enum prefix; the rest are logged as numbers.
        /// </summary>
        public void init_rxGain(byte rw, ref GAINMODE rx1GainMode,
            ref short rx1GainIndex, ref short rx1MaxGainIndex,
            ref short rx1MinGainIndex, ref short rx1Rssi,
            ref short rx2GainMode, ref short rx2MaxGainIndex,
            ref short rx2MinGainIndex, ref short rx2Rssi)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_rxGain(rw, ref rx1GainMode, ref rx1GainIndex,
                ref rx1MaxGainIndex, ref rx1MinGainIndex, ref rx1Rssi,
                ref rx2GainMode, ref rx2MaxGainIndex, ref rx2MinGainIndex, ref rx2Rssi);
                }

                LogInfoCmd("Link.Mykonos.init_rxGain"
                    , rw, "Mykonos.GAINMODE." + rx1GainMode, rx1GainIndex, rx1MaxGainIndex, rx1MinGainIndex,
                    rx1Rssi, rx2GainMode, rx2MaxGainIndex, rx2MinGainIndex, rx2Rssi);
                // The C block is emitted while the lock is still held.
                if (MykonosAPI.CreateInit_c)
                {
                    // Each short is masked with 0xFF, keeping only its low byte: -1 (0xFFFF)
                    // becomes 255 and 300 (0x12C) becomes 44. rx1GainMode is emitted as the enum
                    // value without a mask.
                    CreateCStructureBlock("static mykonosRxGainControl_t rxGainControl =",
                        new object[]{rx1GainMode,"/* Current Rx gain control mode setting */",
                        rx1GainIndex&0xFF,"/* Rx1 Gain Index, can be used in different ways for manual and AGC gain control */",
                rx2GainMode&0xFF,"/* Rx2 Gain Index, can be used in different ways for manual and AGC gain control */",
                rx1MaxGainIndex&0xFF,"/* Max gain index for the currently loaded Rx1 Gain table */",
                rx1MinGainIndex&0xFF,"/* Min gain index for the currently loaded Rx1 Gain table */",
                rx2MaxGainIndex&0xFF,"/* Max gain index for the currently loaded Rx2 Gain table */",
                rx2MinGainIndex&0xFF,"/* Min gain index for the currently loaded Rx2 Gain table */",
                rx1Rssi&0xFF,"/* Stores Rx1 RSSI value read back from the Mykonos */",
                rx2Rssi&0xFF, "/* Stores Rx2 RSSI value read back from the Mykonos */"});                   
                }
            }
        }
        /// <summary>
        /// Five settings after rw are ref and written back by the device; the C block below is
        /// built while the lock is held.
        /// </summary>
        public void init_ObsGain(byte rw, ref GAINMODE obsGainMode, ref short Orx1GainIndex,
            ref short Orx2GainIndex, ref short OrxMaxGainIndex, ref short OrxMinGainIndex)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_ObsGain(rw, ref obsGainMode, ref Orx1GainIndex,
                ref Orx2GainIndex, ref OrxMaxGainIndex, ref OrxMinGainIndex);
                }

                LogInfoCmd("Link.Mykonos.init_ObsGain"
                    , rw, "Mykonos.GAINMODE." + obsGainMode, Orx1GainIndex, Orx2GainIndex, OrxMaxGainIndex, OrxMinGainIndex);
                if (MykonosAPI.CreateInit_c)
                {
                    // The four indexes are masked to their low byte as in init_rxGain, so -1
                    // becomes 255, while obsGainMode goes in as the enum value.
                    CreateCStructureBlock("static mykonosORxGainControl_t orxGainControl =",
                     new object[]{obsGainMode, "/* Current ORx gain control mode setting */",
                        Orx1GainIndex&0xFF,"/* ORx1 Gain Index, can be used in different ways for manual and AGC gain control */",
                        Orx2GainIndex&0xFF,"/* ORx2 Gain Index, can be used in different ways for manual and AGC gain control */",
                        OrxMaxGainIndex&0xFF,"/* Max gain index for the currently loaded ORx Gain table */",
                        OrxMinGainIndex&0xFF,"/* Min gain index for the currently loaded ORx Gain table */",});
                }
            }
        }
        /// <summary>
        /// Unlike init_ObsGain, the log call runs inside the lock and the C block after it.
        /// </summary>
        public void init_snifferGain(byte rw, ref GAINMODE snfGainMode, ref short snfGainIndex,
            ref short snfMaxGainIndex, ref short snfMinGainIndex)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_snifferGain(rw, ref snfGainMode, ref snfGainIndex,
                ref snfMaxGainIndex, ref snfMinGainIndex);

                }

                LogInfoCmd("Link.Mykonos.init_snifferGain"
                    , rw, "Mykonos.GAINMODE." + snfGainMode, snfGainIndex, snfMaxGainIndex, snfMinGainIndex);
            }
            if (MykonosAPI.CreateInit_c)
            {
                // Emitted after the lock is released. Values are masked to their low byte as in
                // init_rxGain.
                CreateCStructureBlock("static mykonosSnifferGainControl_t snifferGainControl =",
              new object[]{snfGainMode,"/* Current Sniffer gain control mode setting */",
                snfGainIndex&0xFF,"/* Current Sniffer gain index. Can be used differently for Manual Gain control/AGC */",
            snfMaxGainIndex&0xFF,"/* Max gain index for the currently loaded Sniffer Gain table */",
            snfMinGainIndex&0xFF, "/* Min gain index for the currently loaded Sniffer Gain table */"});                
            }
        }
        /// <summary>
        /// useTx1ForTx2 exists only here; setTx2AttenCtrlPin takes one argument fewer. All values
        /// are forwarded and logged in argument order.
        /// </summary>
        public void setTx1AttenCtrlPin(byte stepSize, uint tx1AttenIncPin,
            uint tx1AttenDecPin, byte enable, byte useTx1ForTx2)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setTx1AttenCtrlPin(stepSize, tx1AttenIncPin, tx1AttenDecPin, enable, useTx1ForTx2);
                
                }

                LogInfoCmd("Link.Mykonos.setTx1AttenCtrlPin"
                    , stepSize, tx1AttenIncPin, tx1AttenDecPin, enable, useTx1ForTx2);
            }
        }
        /// <summary>
        /// Same steps as setTx1AttenCtrlPin without the extra byte.
        /// </summary>
        public void setTx2AttenCtrlPin(byte stepSize, uint tx2AttenIncPin,
            uint tx2AttenDecPin, byte enable)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setTx2AttenCtrlPin(stepSize, tx2AttenIncPin, tx2AttenDecPin, enable);
                
                }

                LogInfoCmd("Link.Mykonos.setTx2AttenCtrlPin"
                    , stepSize, tx2AttenIncPin, tx2AttenDecPin, enable);
            }
        }
        /// <summary>
        /// numBytes is passed through as given. Callers such as GetTrackingCalValue use the data
        /// array's length.
        /// </summary>
        public void sendArmCommand(byte opcode, byte[] dataBytes, byte numBytes)
        {
            // dataBytes is handed over as the array object and logged after the call; without a
            // board the array goes only to the log.
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.sendArmCommand(opcode, dataBytes, numBytes);
                
                }

                LogInfoCmd("Link.Mykonos.sendArmCommand"
                    , opcode, dataBytes, numBytes);
            }
        }
        /// <summary>
        /// Forwards to waitArmCmdStatus; status is logged after the wait, so the entry shows the
        /// device's value when a board is present and the caller's value otherwise. This wrapper
        /// adds no wait of its own.
        /// </summary>
        public void WaitArmCmdStatus(byte opCode, uint timeoutMs, ref byte status)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.waitArmCmdStatus(opCode, timeoutMs, ref status);
                
                }

                LogInfoCmd("Link.Mykonos.waitArmCmdStatus"
                    , opCode, timeoutMs, status);
            }
        }
        /// <summary>
        /// data is ref, so the device call may replace the array itself; the array logged is
        /// whatever the variable holds afterwards, and with no board it is the caller's array
        /// unchanged.
        /// </summary>
        public void readArmMem(uint address, int numBytes, byte autoIncrement,
            ref byte[] data)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.readArmMem(address, numBytes, autoIncrement, ref data);
                
                }

                LogInfoCmd("Link.Mykonos.readArmMem"
                    , address, numBytes, autoIncrement, data);
            }
        }
        /// <summary>
        /// Throws while the shadow radio flag is on, before anything is sent. EnTrackingCals wraps
        /// this call with a radio off and on.
        /// </summary>
        public void enableTrackingCals(uint calMask)
        {
            lock (MykonosAPI.apiLock)
            {
                if (IsRadioOn)
                {
                    throw new ApiException("Radio must be off before enableTrackingCals can be called");
                }

                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Runs under the same lock as the check, so no other thread can turn the radio
                    // on through this class between the check and this call.
                    Link.Mykonos.enableTrackingCals(calMask);
                }

                LogInfoCmd("Link.Mykonos.enableTrackingCals"
                    , "calMask");
            }
        }
        /// <summary>
        /// The gain byte is forwarded and logged unchanged; this wrapper does not check the gain
        /// control mode first.
        /// </summary>
        public void SetRx1ManualGain(byte rx1Gain)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setRx1ManualGain(rx1Gain);
                }

                LogInfoCmd("Link.Mykonos.setRx1ManualGain", rx1Gain);
            }
        }
        /// <summary>
        /// Same steps as SetRx1ManualGain, for Rx2.
        /// </summary>
        public void SetRx2ManualGain(byte rx2Gain)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setRx2ManualGain(rx2Gain);
                }

                LogInfoCmd("Link.Mykonos.setRx2ManualGain", rx2Gain);
            }
        }
        public void SetObsPath(byte obsRxPathSource, bool intCals)
        {
            // Any value outside 0 to 8 leaves this default in place, OBS_RXTXEN.
            OBSRXCHANNEL obsRxChnl = OBSRXCHANNEL.OBS_RXTXEN;
            // For example, 5 maps to OBS_TX2_CALS, while 9 falls through every case and keeps the
            // OBS_RXTXEN default, the same channel that 1 selects.
            switch (obsRxPathSource)
            {
                case 0://"ORx Off":
                    obsRxChnl = OBSRXCHANNEL.OBS_RXOFF;
                    break;
                case 1://"ORx TxLO":
                    obsRxChnl = OBSRXCHANNEL.OBS_RXTXEN;
                    break;
                case 2://"ORx SnifferLO":
                    obsRxChnl = OBSRXCHANNEL.OBS_SNRXEN;
                    break;
                case 3://"ORx ORxLO":
                    obsRxChnl = OBSRXCHANNEL.OBS_ORXEN;
                break;
                case 4://"ORx TxLO1":
                    obsRxChnl = OBSRXCHANNEL.OBS_TX1_CALS;
                    break;
                case 5://"ORx TxLO2":
                    obsRxChnl = OBSRXCHANNEL.OBS_TX2_CALS;
                    break;
                case 6://"ORx TxLO1 Loopback":
                    obsRxChnl = OBSRXCHANNEL.OBS_TX1_ORX2_CALS;
                    break;
                case 7://"ORx TxLO2 Loopback":
                    obsRxChnl = OBSRXCHANNEL.OBS_TX2_ORX2_CALS;
                    break;
                case 8://"ORx Internal Cals":
                    obsRxChnl = OBSRXCHANNEL.OBS_INTERNAL_CALS;
                    break;
            }
            // With intCals true nothing is sent. The channel is left for the API to choose.
            if (!intCals)//Used to manually set obsRxChannel
            {
                // Goes through setObsRxPathSource, so a call in pin mode throws, and a radio that
                // was off is turned on for the change and back off.
                setObsRxPathSource(obsRxChnl);
            }//Otherwise obsRxChannel is read back and set by API                  
        }

        public void init_ObsGain(ref GAINMODE GainMode, ref short orx1Gain
            , ref short orx2Gain, ref short orxMaxGain, ref short orxMinGain)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Passes the read field, which is always 0 in this class, as rw.
                    Link.Mykonos.init_ObsGain(read, ref GainMode, ref orx1Gain
                        , ref orx2Gain, ref orxMaxGain, ref orxMinGain);
                }

                // The read field is logged as the first argument, so entries from this overload
                // show 0 where the other overload shows its rw.
                LogInfoCmd("Link.Mykonos.init_ObsGain"
                    , read, "Mykonos.GAINMODE." + GainMode, orx1Gain, orx2Gain, orxMaxGain, orxMinGain);
            }
        }

        /// <summary>
        /// orx1Gain, orxMaxGain and orxMinGain fill the three index slots of init_snifferGain in
        /// that order and come back by ref; GainMode is read back the same way.
        /// </summary>
        public void init_snifferGain(ref GAINMODE GainMode, ref short orx1Gain
                , ref short orxMaxGain, ref short orxMinGain)
        {
            lock (MykonosAPI.apiLock)
            {

                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Same read call as init_ObsGain above, with the field value 0 as rw.
                    Link.Mykonos.init_snifferGain(read, ref GainMode, ref orx1Gain
                        , ref orxMaxGain, ref orxMinGain);
                }
                LogInfoCmd("Link.Mykonos.init_snifferGain"
                    , read, "Mykonos.GAINMODE." + GainMode, orx1Gain, orxMaxGain, orxMinGain);
            }
        }


        /// <summary>
        /// obsChnl and ObsGain go to the device unchanged; the channel is logged with the
        /// Mykonos.OBSRXCHANNEL. prefix and the gain as a number.
        /// </summary>
        public void SetObsRxManualGain(OBSRXCHANNEL obsChnl, byte ObsGain)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setObsRxManualGain(obsChnl, ObsGain);
                }

                LogInfoCmd("Link.Mykonos.setObsRxManualGain", "Mykonos.OBSRXCHANNEL." + obsChnl, ObsGain);
            }
        }

        //**************FPGA Methods***********************
        public void enableJesd204bFramer(bool enable)
        {
            // Goes to Link.FpgaMykonos rather than Link.Mykonos, and the bool is logged as given.
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.enableJesd204bFramer(enable);
                }

                LogInfoCmd("Link.FpgaMykonos.enableJesd204bFramer"
                    , enable);
            }
        }
        /// <summary>
        /// The decimation is logged with the FpgaMykonos.FPGA_SAMPLE_DECIMATION. prefix and phase
        /// as a number; both go to the FPGA side of the link.
        /// </summary>
        public void setupJesd204bObsRxOversampler(FPGA_SAMPLE_DECIMATION dec,
            uint phase)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.FpgaMykonos.setupJesd204bObsRxOversampler(dec, phase);
                }

                LogInfoCmd("Link.FpgaMykonos.setupJesd204bObsRxOversampler"
                    , "FpgaMykonos.FPGA_SAMPLE_DECIMATION." + dec, phase);
            }
        }
        /// <summary>
        /// Changes no shadow state; IsInPinMode still follows only init_armGpioStructure.
        /// </summary>
        public void setArmGpioPins()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setArmGpioPins();
                }

                LogInfoCmd("Link.Mykonos.setArmGpioPins()"
                    );
            }
        }
        /// <summary>
        /// Does not touch _orxPinModeStatus, so IsInPinMode is unchanged by this call.
        /// </summary>
        public void setRadioControlPinMode()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setRadioControlPinMode();
                }

                LogInfoCmd("Link.Mykonos.setRadioControlPinMode()"
                    );
            }
        }
        /// <summary>
        /// Takes no arguments and changes no shadow state in this class.
        /// </summary>
        public void init_clearProfiles()
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    //inits all the profiles, indivdual profiles will be set later
                    Link.Mykonos.init_clearProfiles();
                }

                LogInfoCmd("Link.Mykonos.init_clearProfiles()");
            }
        }
        /// <summary>
        /// deviceClock_kHz, clkPllVcoFrequency_kHz and clkPllHsDiv are forwarded unchanged with the
        /// VCODIV value; nothing is written back, so the values logged and emitted are the
        /// caller's.
        /// </summary>
        public void init_clocks(uint deviceClock_kHz,
            uint clkPllVcoFrequency_kHz, VCODIV clkPllVcoDiv,
            byte clkPllHsDiv)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_clocks(deviceClock_kHz, clkPllVcoFrequency_kHz,
                        clkPllVcoDiv, clkPllHsDiv);
                }

                LogInfoCmd("Link.Mykonos.init_clocks"
                    , deviceClock_kHz, clkPllVcoFrequency_kHz, "Link.Mykonos.VCODIV." + clkPllVcoDiv, clkPllHsDiv);

                // Emitted under the lock after logging. The order follows the mykonosDigClocks_t
                // fields.
                if (MykonosAPI.CreateInit_c)
                {
                    // The four values are emitted in argument order, each followed by its comment
                    // text, while the lock is still held.
                    CreateCStructureBlock("static mykonosDigClocks_t mykonosClocks =",
                    new object[]{deviceClock_kHz, "/* CLKPLL and device reference clock frequency in kHz */",
                        clkPllVcoFrequency_kHz,"/* CLKPLL VCO frequency in kHz */",
                        clkPllVcoDiv, "/* CLKPLL VCO divider */",
                    clkPllHsDiv, "/* CLKPLL high speed clock divider */"});
                }
            }
        }
        /// <summary>
        /// All four settings after rw are ref; rxChannels is logged with the Mykonos.RXCHANNEL.
        /// prefix after the device may have changed it.
        /// </summary>
        public void init_rxsettings(byte rw, ref RXCHANNEL rxChannels,
            ref byte rxPllUseExternalLo, ref ulong rxPllLoFrequency_Hz,
            ref byte realIfData)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_rxsettings(rw, ref rxChannels, ref rxPllUseExternalLo,
                        ref rxPllLoFrequency_Hz, ref realIfData);
                }

                LogInfoCmd("Link.Mykonos.init_rxsettings"
                    , rw, "Mykonos.RXCHANNEL."+rxChannels, rxPllUseExternalLo,
                    rxPllLoFrequency_Hz, realIfData);
            }
        }
        /// <summary>
        /// adcData is ref, so the device call may replace the array, and the array logged is the
        /// one held afterwards. This overload emits no C block, unlike the one without adcData.
        /// </summary>
        public void init_rxProfiles(byte rw, ref byte adcDiv,
            ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte enHighRejDec5,
            ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz,
            ref uint rxBbf3dBCorner_kHz, ref ushort[] adcData)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_rxProfiles(rw, ref adcDiv, ref rxFirDecimation,
                        ref rxDec5Decimation, ref enHighRejDec5, ref rhb1Decimation,
                        ref iqRate_kHz, ref rfBandwidth_Hz, ref rxBbf3dBCorner_kHz, ref adcData);
                }

                LogInfoCmd("Link.Mykonos.init_rxProfiles"
                    , rw, adcDiv, rxFirDecimation, rxDec5Decimation, enHighRejDec5,
                    rhb1Decimation, iqRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz, adcData);
            }
        }
        /// <summary>
        /// Without adcData this overload logs inside the lock and then, outside it, emits the
        /// rxProfile C block when MykonosAPI.CreateInit_c is set.
        /// </summary>
        public void init_rxProfiles(byte rw, ref byte adcDiv,
            ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte enHighRejDec5,
            ref byte rhb1Decimation, ref uint iqRate_kHz, ref uint rfBandwidth_Hz,
            ref uint rxBbf3dBCorner_kHz)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_rxProfiles(rw, ref adcDiv, ref rxFirDecimation,
                        ref rxDec5Decimation, ref enHighRejDec5, ref rhb1Decimation,
                        ref iqRate_kHz, ref rfBandwidth_Hz, ref rxBbf3dBCorner_kHz);
                }

                LogInfoCmd("Link.Mykonos.init_rxProfiles"
                    , rw, adcDiv, rxFirDecimation, rxDec5Decimation, enHighRejDec5,
                    rhb1Decimation, iqRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz);
            }
            if (MykonosAPI.CreateInit_c)
            {
                // The trailing 0 is emitted for the custom ADC profile pointer.
                CreateCStructureBlock("static mykonosRxProfile_t rxProfile =",
              new object[]{adcDiv," // uint8_t  adcDiv;                /*!< The divider used to generate the ADC clock */",
                "&rxFir", "// mykonosFir_t *rxFir;\t\t\t/*!< Pointer to Rx FIR filter structure *///NULL",
                rxFirDecimation, "// uint8_t rxFirDecimation;        /*!< Rx FIR decimation (1,2,4) */",
                rxDec5Decimation, "// uint8_t rxDec5Decimation;       /*!< Decimation of Dec5 or Dec4 filter (5,4) */",
                enHighRejDec5, "// uint8_t enHighRejDec5;          /*!< If set, and DEC5 filter used, will use a higher rejection DEC5 FIR filter (1=Enabled, 0=Disabled)*/",
                rhb1Decimation, "// uint8_t rhb1Decimation;         /*!< RX Half band 1 decimation (1 or 2) */",
                iqRate_kHz, "// uint32_t iqRate_kHz;\t\t    /*!< Rx IQ data rate in kHz */",
                rfBandwidth_Hz, "// uint32_t rfBandwidth_Hz;        /*!< The Rx RF passband bandwidth for the profile */",
                rxBbf3dBCorner_kHz, "// uint32_t rxBbf3dBCorner_kHz;\t/*!< Rx BBF 3dB corner in kHz */",
                0, "//pointer to custom ADC profile */"});
            }
        }
        /// <summary>
        /// Returns the status text from the device; the log line records the file name quoted with
        /// doubled backslashes, as loadArm does. A null fileName makes the Replace call throw after
        /// the device call.
        /// </summary>
        public string init_firfilters(byte rw, FILTERNAME name,
            string fileName)
        {
            lock (MykonosAPI.apiLock)
            {
                // Empty when no board is connected, and this is what gets returned.
                string status = "";
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    status = Link.Mykonos.init_firfilters(rw, name, fileName);
                }

                LogInfoCmd("Link.Mykonos.init_firfilters"
                    , rw, "Mykonos.FILTERNAME." + name, "'" + fileName.Replace("\\", "\\\\") + "'");
                return status;
            }
        }
        /// <summary>
        /// Seven ref settings follow rw, and no C block is emitted for sniffer profiles here.
        /// </summary>
        public void init_snifferProfiles(byte rw, ref byte adcDiv,
            ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte rhb1Decimation,
            ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz)
        {
            lock (MykonosAPI.apiLock)
            {


                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_snifferProfiles(rw, ref adcDiv, ref rxFirDecimation,
                        ref rxDec5Decimation, ref rhb1Decimation, ref iqRate_kHz,
                        ref rfBandwidth_Hz, ref rxBbf3dBCorner_kHz);
                }

                LogInfoCmd("Link.Mykonos.init_snifferProfiles"
                    , rw, adcDiv, rxFirDecimation, rxDec5Decimation, rhb1Decimation,
                    iqRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz);
            }
        }
        /// <summary>
        /// Adds adcData by ref to the seven settings of the overload above; the device may replace
        /// the array, and the final array is logged.
        /// </summary>
        public void init_snifferProfiles(byte rw, ref byte adcDiv,
            ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte rhb1Decimation,
            ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz,
            ref ushort[] adcData)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_snifferProfiles(rw, ref adcDiv, ref rxFirDecimation,
                        ref rxDec5Decimation, ref rhb1Decimation, ref iqRate_kHz,
                        ref rfBandwidth_Hz, ref rxBbf3dBCorner_kHz, ref adcData);
                }

                LogInfoCmd("Link.Mykonos.init_snifferProfiles"
                    , rw, adcDiv, rxFirDecimation, rxDec5Decimation, rhb1Decimation,
                    iqRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz, adcData);
            }
        }
        /// <summary>
        /// Same seven ref settings as init_snifferProfiles, sent to the ObsRx profile call.
        /// </summary>
        public void init_obsProfiles(byte rw, ref byte adcDiv,
            ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte rhb1Decimation,
            ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_obsProfiles(rw, ref adcDiv, ref rxFirDecimation,
                        ref rxDec5Decimation, ref rhb1Decimation, ref iqRate_kHz,
                        ref rfBandwidth_Hz, ref rxBbf3dBCorner_kHz);
                }

                LogInfoCmd("Link.Mykonos.init_obsProfiles"
                    , rw, adcDiv, rxFirDecimation, rxDec5Decimation, rhb1Decimation,
                    iqRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz);
            }
        }
        /// <summary>
        /// Takes two arrays, adcData and lpbkAdcData, both by ref and both logged after the call.
        /// </summary>
        public void init_obsProfiles(byte rw, ref byte adcDiv,
            ref byte rxFirDecimation, ref byte rxDec5Decimation, ref byte rhb1Decimation,
            ref uint iqRate_kHz, ref uint rfBandwidth_Hz, ref uint rxBbf3dBCorner_kHz,
            ref ushort[] adcData, ref ushort[] lpbkAdcData)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_obsProfiles(rw, ref adcDiv, ref rxFirDecimation,
                        ref rxDec5Decimation, ref rhb1Decimation, ref iqRate_kHz,
                        ref rfBandwidth_Hz, ref rxBbf3dBCorner_kHz, ref adcData, ref lpbkAdcData);
                }

                LogInfoCmd("Link.Mykonos.init_obsProfiles"
                    , rw, adcDiv, rxFirDecimation, rxDec5Decimation, rhb1Decimation,
                    iqRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz, adcData, lpbkAdcData);
            }
        }
        public void init_txProfiles(byte rw, ref DACDIV txDACDiv,
            ref byte txFirInterpolation, ref byte thb1Interpolation, ref byte thb2Interpolation,
            ref byte txInputHbInterpolation, ref uint iqRate_kHz, ref uint primarySigBw_Hz,
            ref uint rfBandwidth_Hz, ref uint txDac3dBCorner_kHz, ref uint txBbf3dBCorner_kHz,
            ref ushort[] adcData)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The adcData argument is not forwarded to the device, and it is not logged.
                    Link.Mykonos.init_txProfiles(rw, ref txDACDiv, ref txFirInterpolation,
                        ref thb1Interpolation, ref thb2Interpolation, ref txInputHbInterpolation,
                        ref iqRate_kHz, ref primarySigBw_Hz, ref rfBandwidth_Hz, ref txDac3dBCorner_kHz,
                        ref txBbf3dBCorner_kHz);
                }

                LogInfoCmd("Link.Mykonos.init_txProfiles"
                    ,rw, "Mykonos.DACDIV."+ txDACDiv,txFirInterpolation, thb1Interpolation, thb2Interpolation, txInputHbInterpolation,
                    iqRate_kHz, primarySigBw_Hz, rfBandwidth_Hz, txDac3dBCorner_kHz,
                    txBbf3dBCorner_kHz);
            }
        }
        /// <summary>
        /// The ref overload without adcData; it makes the same device call and log entry as the
        /// overload above.
        /// </summary>
        public void init_txProfiles(byte rw, ref DACDIV txDACDiv,
            ref byte txFirInterpolation, ref byte thb1Interpolation, ref byte thb2Interpolation,
            ref byte txInputHbInterpolation, ref uint iqRate_kHz, ref uint primarySigBw_Hz,
            ref uint rfBandwidth_Hz, ref uint txDac3dBCorner_kHz, ref uint txBbf3dBCorner_kHz)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_txProfiles(rw, ref txDACDiv, ref txFirInterpolation,
                    ref thb1Interpolation, ref thb2Interpolation, ref txInputHbInterpolation,
                    ref iqRate_kHz, ref primarySigBw_Hz, ref rfBandwidth_Hz, ref txDac3dBCorner_kHz,
                    ref txBbf3dBCorner_kHz);
                }

                LogInfoCmd("Link.Mykonos.init_txProfiles"
                    , rw, "Mykonos.DACDIV." + txDACDiv, txFirInterpolation, thb1Interpolation, thb2Interpolation, txInputHbInterpolation,
                    iqRate_kHz, primarySigBw_Hz, rfBandwidth_Hz, txDac3dBCorner_kHz,
                    txBbf3dBCorner_kHz);
            }
        }
        /// <summary>
        /// All six settings after rw are ref; tx1Atten_mdB and tx2Atten_mdB are ushort, so they
        /// range from 0 to 65535.
        /// </summary>
        public void init_txsettings(byte rw, ref TXATTENSTEPSIZE txStepSize,   
        ref TXCHANNEL txChannels, ref byte txPllUseExternalLo,
            ref ulong txPllLoFrequency_Hz, ref ushort tx1Atten_mdB,
            ref ushort tx2Atten_mdB)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_txsettings(rw, ref txStepSize, ref txChannels,
                        ref txPllUseExternalLo, ref txPllLoFrequency_Hz, ref tx1Atten_mdB,
                        ref tx2Atten_mdB);
                }

                LogInfoCmd("Link.Mykonos.init_txsettings"
                    , rw, "Mykonos.TXATTENSTEPSIZE."+ txStepSize, "Mykonos.TXCHANNEL."+txChannels,
                    txPllUseExternalLo, txPllLoFrequency_Hz, tx1Atten_mdB, tx2Atten_mdB);
            }
        }
        public void init_enableDpd(ref byte enableDpd)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Always sends 1 as rw. The log records the same 1.
                    Link.Mykonos.init_enableDpd(1, ref enableDpd);
                }

                LogInfoCmd("Link.Mykonos.init_enableDpd"
                    , 1, enableDpd);
            }
        }
        /// <summary>
        /// vswrConfig is not a ref parameter here, so if the device call assigns it a new value the
        /// caller does not see it; init_dpdConfigStruct takes its config by ref instead.
        /// </summary>
        public void init_vswrConfigStruct(byte rw, MykVswrConfig vswrConfig)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_vswrConfigStruct(rw, ref vswrConfig);
                }

                LogInfoCmd("Link.Mykonos.init_vswrConfigStruct"
                    , rw, vswrConfig);
            }
        }
        /// <summary>
        /// dpdConfig is ref on both sides, so what the device writes reaches the caller, and the
        /// logged value is the one after the call.
        /// </summary>
        public void init_dpdConfigStruct(byte rw, ref MykDpdConfig dpdConfig)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_dpdConfigStruct(rw, ref dpdConfig);
                }

                LogInfoCmd("Link.Mykonos.init_dpdConfigStruct"
                    , rw, dpdConfig);
            }
        }
        /// <summary>
        /// Forwards to init_clgcConfigStruct, and the log names that call. As with
        /// init_vswrConfigStruct, mykClgcConfig is not ref, so an assignment made by the device
        /// call stays inside this method.
        /// </summary>
        public void configDpdClgcVswr(byte rw, MykClgcConfig mykClgcConfig)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_clgcConfigStruct(rw, ref mykClgcConfig);
                }

                LogInfoCmd("Link.Mykonos.init_clgcConfigStruct"
                    , rw, mykClgcConfig);
            }
        }
        /// <summary>
        /// configClgc, configDpd and configVswr take no arguments and follow the same lock, forward
        /// and log steps; none changes shadow state.
        /// </summary>
        public void configClgc()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.configClgc();
                }

                LogInfoCmd("Link.Mykonos.configClgc()"
                    );
            }
        }
        public void configDpd()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.configDpd();
                }

                LogInfoCmd("Link.Mykonos.configDpd()"
                    );
            }
        }
        public void configVswr()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.configVswr();
                }

                LogInfoCmd("Link.Mykonos.configVswr()"
                    );
            }
        }
        public void init_jesd204bdeframer(byte rw, ref byte deviceID,
            ref byte laneID, ref byte bankID, ref byte M, ref byte K,
            ref byte scramble, ref byte externalSysref, ref byte deserializerLanesEnabled,
            ref byte deserializerLaneCrossbar, ref byte eqSetting, ref byte invertLanePolarity,
            ref byte enableAutoChanXbar, ref byte lmfcOffset, ref byte newSysrefOnRelink)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // Fourteen ref settings follow rw; the log lists them in argument order, and
                    // only the C block below reorders them.
                    Link.Mykonos.init_jesd204bdeframer(rw, ref deviceID, ref laneID,
                        ref bankID, ref M, ref K, ref scramble, ref externalSysref,
                        ref deserializerLanesEnabled, ref deserializerLaneCrossbar,
                        ref eqSetting, ref invertLanePolarity, ref enableAutoChanXbar,
                        ref lmfcOffset, ref newSysrefOnRelink);
                }

                LogInfoCmd("Link.Mykonos.init_jesd204bdeframer"
                    , rw, deviceID, laneID, bankID, M, K, scramble, externalSysref,
                    deserializerLanesEnabled, deserializerLaneCrossbar, eqSetting, invertLanePolarity,
                    enableAutoChanXbar, lmfcOffset, newSysrefOnRelink);

                if (MykonosAPI.CreateInit_c)
                {
                    // The field order here differs from the argument order: bank, device, then
                    // lane come first, and enableAutoChanXbar comes last. It must follow
                    // mykonosJesd204bDeframerConfig_t.
                    CreateCStructureBlock("static mykonosJesd204bDeframerConfig_t deframer =",
                   new object[]{bankID,"    /* bankId extension to Device ID (Valid 0..15) */",
                deviceID,"    /* deviceId  link identification number. (Valid 0..255) */",
                laneID,"    /* lane0Id Lane0 ID. (Valid 0..31) */",
                M, "    /* M  number of DACss (0, 2, or 4) - 2 DACs per transmit chain */",
                K, "    /* K  #frames in a multiframe (default=32), F*K=multiple of 4. (F=2*M/numberOfLanes) */",
                scramble, "    /* scramble  scrambling off if scramble= 0 */",
                externalSysref, "    /* externalSysref  0= use internal SYSREF, 1= external SYSREF */",
                deserializerLanesEnabled, "    /* deserializerLanesEnabled  bit per lane, [0] = Lane0 enabled */",
                deserializerLaneCrossbar, "   /* deserializerLaneCrossbar */",
                eqSetting, "    /* EQSetting;  Applied to all deserializer lanes. Valid value(0-4) */",
                invertLanePolarity, "    /* invertLanePolarity\t PN inversion per each lane.  (Bit0 =1 Invert PN of Lane 0, Bit1 = Invert PN of Lane 1, etc). */",
                lmfcOffset, "    /* lmfcOffset\t LMFC offset value to adjust deterministic latency */",
                newSysrefOnRelink, "    /* newSysrefOnRelink */",
                enableAutoChanXbar, "    /* enableAutoChanXbar; */"});
                }
            }
        }
        /// <summary>
        /// Seventeen ref settings follow rw, and the device call, the log and the C block all keep
        /// the same order, starting with bankId.
        /// </summary>
        public void init_jesd204bframer(byte rw, ref byte bankId,
            ref byte deviceId, ref byte laneId, ref byte M, ref byte K,
            ref byte scramble, ref byte externalSysref, ref byte serializerLanesEnabled,
            ref byte serializerLaneCrossbar, ref byte serializerAmplitude, ref byte preEmphasis,
            ref byte invertLanePolarity, ref byte lmfcOffset, ref byte newSysrefOnRelink,
            ref byte enableAutoChanXbar, ref byte obsRxSyncbSelect, ref byte overSample)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_jesd204bframer(rw, ref bankId,
                ref deviceId, ref laneId, ref M, ref K, ref scramble,
                ref externalSysref, ref serializerLanesEnabled, ref serializerLaneCrossbar,
                ref serializerAmplitude, ref preEmphasis, ref invertLanePolarity,
                ref lmfcOffset, ref newSysrefOnRelink, ref enableAutoChanXbar,
                ref obsRxSyncbSelect, ref overSample);
                }

                LogInfoCmd("Link.Mykonos.init_jesd204bframer"
                    , rw, bankId, deviceId, laneId, M, K, scramble,
                    externalSysref, serializerLanesEnabled, serializerLaneCrossbar,
                    serializerAmplitude, preEmphasis, invertLanePolarity, lmfcOffset,
                    newSysrefOnRelink, enableAutoChanXbar, obsRxSyncbSelect, overSample);
            }
            if (MykonosAPI.CreateInit_c)
            {
                // Emitted after the lock is released. Field order follows
                // mykonosJesd204bFramerConfig_t.
                CreateCStructureBlock("static mykonosJesd204bFramerConfig_t rxFramer =",
               new object[]{bankId ,"/* JESD204B Configuration Bank ID -extension to Device ID (Valid 0..15) */",
                deviceId,"/* JESD204B Configuration Device ID - link identification number. (Valid 0..255) */",
                laneId,"/* JESD204B Configuration starting Lane ID.  If more than one lane used, each lane will increment from the Lane0 ID. (Valid 0..31) */",
                M, "/* number of ADCs (0, 2, or 4) - 2 ADCs per receive chain */",
                K, "/* number of frames in a multiframe (default=32), F*K must be a multiple of 4. (F=2*M/numberOfLanes) */",
                scramble, "/* scrambling off if framerScramble= 0, if framerScramble>0 scramble is enabled. */",
                externalSysref, "/* 0=use internal SYSREF, 1= use external SYSREF */",
                serializerLanesEnabled, "/* serializerLanesEnabled - bit per lane, [0] = Lane0 enabled, [1] = Lane1 enabled */",
                serializerLaneCrossbar, "/* serializerLaneCrossbar; */",
                serializerAmplitude, "/* serializerAmplitude - default 22 (valid (0-31) */",
                preEmphasis, "/* preEmphasis - < default 4 (valid 0 - 7) */",
                invertLanePolarity, "/* invertLanePolarity - default 0 ([0] will invert lane [0], bit1 will invert lane1) */",
                lmfcOffset, "/* lmfcOffset - LMFC offset value for deterministic latency setting */",
                newSysrefOnRelink, "/* newSysrefOnRelink */",
                enableAutoChanXbar, "/* enableAutoChanXbar;  */",
                obsRxSyncbSelect, "/* obsRxSyncbSelect; */",
                overSample, "/* 1=overSample, 0=bitRepeat */"});
            }
        }

        /// <summary>
        /// Same seventeen settings and order as init_jesd204bframer, sent to init_obsRxFramer; the
        /// C block is emitted after the lock is released.
        /// </summary>
        public void init_obsRxFramer(byte rw, ref byte bankId,
            ref byte deviceId, ref byte laneId, ref byte M, ref byte K,
            ref byte scramble, ref byte externalSysref, ref byte serializerLanesEnabled,
            ref byte serializerLaneCrossbar, ref byte serializerAmplitude, ref byte preEmphasis,
            ref byte invertLanePolarity, ref byte lmfcOffset, ref byte newSysrefOnRelink,
            ref byte enableAutoChanXbar, ref byte obsRxSyncbSelect, ref byte overSample)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.init_obsRxFramer(rw, ref bankId,
                ref deviceId, ref laneId, ref M, ref K, ref scramble,
                ref externalSysref, ref serializerLanesEnabled, ref serializerLaneCrossbar,
                ref serializerAmplitude, ref preEmphasis, ref invertLanePolarity,
                ref lmfcOffset, ref newSysrefOnRelink, ref enableAutoChanXbar,
                ref obsRxSyncbSelect, ref overSample);
                }

                LogInfoCmd("Link.Mykonos.init_obsRxFramer"
                    , rw, bankId, deviceId, laneId, M, K, scramble,
                    externalSysref, serializerLanesEnabled, serializerLaneCrossbar,
                    serializerAmplitude, preEmphasis, invertLanePolarity, lmfcOffset,
                    newSysrefOnRelink, enableAutoChanXbar, obsRxSyncbSelect, overSample);
            }
            if (MykonosAPI.CreateInit_c)
            {
                // Uses the same layout as rxFramer, under the obsRxFramer name.
                CreateCStructureBlock("static mykonosJesd204bFramerConfig_t obsRxFramer =",
               new object[]{bankId ,"/* JESD204B Configuration Bank ID -extension to Device ID (Valid 0..15) */",
                deviceId,"/* JESD204B Configuration Device ID - link identification number. (Valid 0..255) */",
                laneId,"/* JESD204B Configuration starting Lane ID.  If more than one lane used, each lane will increment from the Lane0 ID. (Valid 0..31) */",
                M, "/* number of ADCs (0, 2, or 4) - 2 ADCs per receive chain */",
                K, "/* number of frames in a multiframe (default=32), F*K must be a multiple of 4. (F=2*M/numberOfLanes) */",
                scramble, "/* scrambling off if framerScramble= 0, if framerScramble>0 scramble is enabled. */",
                externalSysref, "/* 0=use internal SYSREF, 1= use external SYSREF */",
                serializerLanesEnabled, "/* serializerLanesEnabled - bit per lane, [0] = Lane0 enabled, [1] = Lane1 enabled */",
                serializerLaneCrossbar, "/* serializerLaneCrossbar; */",
                serializerAmplitude, "/* serializerAmplitude - default 22 (valid (0-31) */",
                preEmphasis, "/* preEmphasis - < default 4 (valid 0 - 7) */",
                invertLanePolarity, "/* invertLanePolarity - default 0 ([0] will invert lane [0], bit1 will invert lane1) */",
                lmfcOffset, "/* lmfcOffset - LMFC offset value for deterministic latency setting */",
                newSysrefOnRelink, "/* newSysrefOnRelink */",
                enableAutoChanXbar, "/* enableAutoChanXbar;  */",
                obsRxSyncbSelect, "/* obsRxSyncbSelect; */",
                overSample, "/* 1=overSample, 0=bitRepeat */"});
            }
        }
        /// <summary>
        /// No arguments; logged as the bare call text whether or not a board is connected.
        /// </summary>
        public void writeArmProfile()
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.writeArmProfile();
                }

                LogInfoCmd("Link.Mykonos.writeArmProfile()"
                    );
            }
        }

        /// <summary>
        /// attn is a double forwarded and logged as given; this wrapper does no rounding or range
        /// check.
        /// </summary>
        public void SetTx1Attenuation(double attn)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setTx1Attenuation(attn);
                }

                LogInfoCmd("Link.Mykonos.setTx1Attenuation", attn);
            }
        }
        /// <summary>
        /// Same steps as SetTx1Attenuation, for Tx2.
        /// </summary>
        public void SetTx2Attenuation(double attn)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.setTx2Attenuation(attn);
                }

                LogInfoCmd("Link.Mykonos.setTx2Attenuation", attn);
            }
        }
        /// <summary>
        /// attn comes back by ref; with no board the caller's value is logged and left unchanged.
        /// </summary>
        public void GetTx1Attenuation(ref double attn)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getTx1Attenuation(ref attn);
                }

                LogInfoCmd("Link.Mykonos.getTx1Attenuation", attn);
            }
        }
        /// <summary>
        /// Same steps as GetTx1Attenuation, for Tx2.
        /// </summary>
        public void GetTx2Attenuation(ref double attn)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getTx2Attenuation(ref attn);
                }

                LogInfoCmd("Link.Mykonos.getTx2Attenuation", attn);
            }
        }

        /// <summary>
        /// The path is changed with the radio on, and the earlier radio state is restored at the
        /// end. The apiLock is a Monitor lock, which is re-entrant, so TurnRadioOn and TurnRadioOff
        /// can take it again from inside.
        /// </summary>
        public void setObsRxPathSource(OBSRXCHANNEL obsRxOn)
        {
            lock (MykonosAPI.apiLock)
            {
                // Checked before the radio is turned on, so a refused change leaves the radio as
                // it was.
                if (IsInPinMode)
                { 
                    throw new ApiException("Obs channel cannot be set in pin Mode");
                }
                // Read from the shadow, so if the device is already on but _radioIsOn is false,
                // TurnRadioOn is still sent and the flag is set.
                bool radioState = IsRadioOn;
                if (!radioState)
                {
                    TurnRadioOn();
                }
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The path is switched to OFF first, so the ORx and sniffer switches are never
                    // both enabled during the change.
                    Link.Mykonos.setObsRxPathSource(OBSRXCHANNEL.OBS_RXOFF);
                }
                //Cant have ORx and Sniffer switch enabled...QEC error will occur
                LogInfoCmd("Link.Mykonos.setObsRxPathSource", "Mykonos.OBSRXCHANNEL.OBS_RXOFF");
                // If this call throws, TurnRadioOff below is skipped, so a radio this method
                // turned on stays on and IsRadioOn stays true.
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                  Link.Mykonos.setObsRxPathSource(obsRxOn);
                }
                // Two log entries are written per call, the OFF step and the requested channel, so
                // the record shows both steps even without a board.
                LogInfoCmd("Link.Mykonos.setObsRxPathSource", "Mykonos.OBSRXCHANNEL." + obsRxOn);

                // Restores the off state only if this method was the one that turned the radio on.
                if (!radioState)
                {
                    TurnRadioOff();
                }
            }
        }

        public void getObsRxPathSource(ref OBSRXCHANNEL obsRxChannel, bool log)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.getObsRxPathSource(ref obsRxChannel);
                }

                // When log is false nothing is logged. Without a board, obsRxChannel keeps the
                // caller's value.
                if (log)
                {
                    LogInfoCmd("Link.Mykonos.getObsRxPathSource", obsRxChannel);
                }
            }
        }
        /// <summary>
        /// IlasStatus comes back by ref; with no board it keeps the caller's value, which is then
        /// logged.
        /// </summary>
        public void jesd204bIlasCheck(ref ushort IlasStatus)
        {
            lock (MykonosAPI.apiLock)
            {
                // Call API method
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Mykonos.jesd204bIlasCheck(ref IlasStatus);
                }

                LogInfoCmd("status = Link.Mykonos.jesd204bIlasCheck", IlasStatus);
            }
        }
    }
}
