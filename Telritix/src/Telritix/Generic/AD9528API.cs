/*
 * Wraps the AD9528 clock chip commands behind one shared instance, which forwards each call to the
 * device object reached through LanlaNex.Instance. Every method calls the device only when
 * MykonosAPI.Instance reports a connected board, and logs the call either way, so commands are
 * recorded even with no board. All methods except waitForPllLock hold MykonosAPI.apiLock across
 * the check, the call and the log. This serializes them with other code that takes the same lock.
 */
using DorreRex;

namespace Telritix.Generic
{
    public class AD9528API : MykonosAPI_Logger
    {
        /// <summary>
        /// Set once in the private constructor; every device call goes through its Ad9528 member.
        /// </summary>
        LanlaNex Link;

        /// <summary>
        /// AD9528 API constructor
        /// </summary>
        private AD9528API()
        {
            Link = LanlaNex.Instance;
        }

        /// <summary>
        /// Built when the type is initialized; with the constructor private, Instance is the only
        /// way to reach this object.
        /// </summary>
        private static readonly AD9528API _instance = new AD9528API();

        public static AD9528API Instance
        {
            get { return _instance; }
        }

        public void initDeviceDataStructure(uint vcxoFrequency_Hz, uint refclkAFrequency_Hz, uint outputDeviceClock_Hz)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Ad9528.initDeviceDataStructure(vcxoFrequency_Hz, refclkAFrequency_Hz, outputDeviceClock_Hz);
                }
                // Runs outside the board check, so the command is logged whether or not it reached
                // hardware.
                LogInfoCmd("Link.Ad9528.initDeviceDataStructure", vcxoFrequency_Hz, refclkAFrequency_Hz, outputDeviceClock_Hz);
            }
        }

        public void initDeviceDataStructure(AD9528.AD9528Settings ad9528Settings)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    // The first argument is the fixed value 1, and the log text records the same
                    // literal rather than the settings' contents.
                    Link.Ad9528.initDeviceDataStructure(1, ad9528Settings);
                }
                LogInfoCmd("Link.Ad9528.initDeviceDataStructure(1,AD9528Settings())");
            }
        }

        public void initialize()
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Ad9528.initialize();
                }
                LogInfoCmd("Link.Ad9528.initialize()");
            }
        }

        public void resetDevice()
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Ad9528.resetDevice();
                }
                LogInfoCmd("Link.Ad9528.resetDevice()");
            }
        }

        /// <summary>
        /// Unlike the other methods here, this one does not take apiLock around the device call and
        /// log.
        /// </summary>
        public bool waitForPllLock()
        {
            // Stays false when no board is connected, so callers see the PLLs as unlocked.
            bool arePllsLocked = false;
            if (MykonosAPI.Instance.IsBoardConnected)
            {
                arePllsLocked = Link.Ad9528.waitForPllLock();
            }
            LogInfoCmd("arePllsLocked = Link.Ad9528.waitForPllLock()");
            return arePllsLocked;
        }

        public void enableClockOutputs(ushort clockEnables)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Ad9528.enableClockOutputs(clockEnables);
                }
                // Logs the enable mask in hexadecimal without padding, e.g. 3 becomes "0x3" and
                // 255 becomes "0xFF".
                LogInfoCmd("Link.Ad9528.enableClockOutputs", "0x" + clockEnables.ToString("X"));
            }
        }

        public byte readPllStatus()
        {
            // Returned unchanged as 0 when no board is connected.
            byte pllStatus = 0;
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    pllStatus = Link.Ad9528.readPllStatus();
                }
                LogInfoCmd("pllStatus = Link.Ad9528.readPllStatus()");
            }
            return pllStatus;
        }

        public void requestSysref(bool enableSysref)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Link.Ad9528.requestSysref(true);
                }
                LogInfoCmd("Link.Ad9528.requestSysref", true);
            }
        }
    }
}
