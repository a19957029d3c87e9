/*
 * Holds GPIO settings as plain fields: an output mask, an input mask, a 1.8 V mask, five nibble
 * values, an active flag, a source-control integer, and optional receive-control and
 * monitor-output objects. The nibbles are read and written by index through get_nibble and
 * set_nibble. clearGpioSettings puts the object back into the constructor's state and also zeroes
 * the masks. Check_GPIO_config turns the attached receive-control object's pin bits into a 1 or -1
 * status. GpioConfig separately stores a pin mask and a mode number, which it decodes into at most
 * one of three flags.
 */
using TaliseApiCommands;

namespace Telritix.Generic
{
    public class GpioClass
    {
        /* -------------------------------------
         * members
         * ---------------------------------------
         */
        private int gpioSrcCtrlInt;
        private uint gpio_output;
        private uint gpio_input;

        /// <summary>
        /// These five fields are the storage behind indices 0 to 4 of set_nibble and get_nibble;
        /// index 0 maps to gpio_first_nibble and index 4 to gpio_fifth_nibble.
        /// </summary>
        private int gpio_first_nibble;
        private int gpio_second_nibble;
        private int gpio_third_nibble;
        private int gpio_fourth_nibble;
        private int gpio_fifth_nibble;
        private uint gpio_1p8;

        public RxControlClass RX_m;
        public MonitorOutClass monOut;
        private bool gpio_active;
        public int GpioSrcCtrlInt
        {
            get { return gpioSrcCtrlInt; }
            set { gpioSrcCtrlInt = value; }
        }
        public uint Gpio_output
        {
            get { return gpio_output; }
            set
            {
                gpio_output = value;
            }
        }
        public uint Gpio_input
        {
            get { return gpio_input; }
            set { gpio_input = value; }
        }
        public int Gpio_first_nibble
        {
            get { return gpio_first_nibble; }
            set
            {
                gpio_first_nibble = value;
            }
        }
        public int Gpio_second_nibble
        {
            get { return gpio_second_nibble; }
            set
            {
                gpio_second_nibble = value;
            }
        }
        public int Gpio_third_nibble
        {
            get { return gpio_third_nibble; }
            set
            {
                gpio_third_nibble = value;
            }
        }

        public int Gpio_fourth_nibble
        {
            get { return gpio_fourth_nibble; }
            set
            {
                gpio_fourth_nibble = value;
            }
        }
        public int Gpio_fifth_nibble
        {
            get { return gpio_fifth_nibble; }
            set
            {
                gpio_fifth_nibble = value;
            }
        }

        /// <summary>
        /// Calling set_nibble with 0 to 4 zeroes all five nibbles. The later direct assignments
        /// repeat that. Clearing monOut and RX_m drops those references, so Check_GPIO_config
        /// returns 1 until a new RX_m is attached. Unlike the constructor, this also zeroes the
        /// output, input and 1.8 V masks.
        /// </summary>
        public void clearGpioSettings()
        {

            for (int i = 0; i < 5; i++)
            {
                set_nibble(i,0);
            }

            GPIO_active_1p8 = 0;
            GPIO_active_1p8 = 0;
            Gpio_output = 0;
            Gpio_input = 0;
            gpio_1p8 = 0;
            gpio_active = false;
            gpio_fifth_nibble = 0;
            gpio_fourth_nibble = 0;
            gpio_third_nibble = 0;
            gpio_second_nibble = 0;
            gpio_first_nibble = 0;
            monOut = null;
            RX_m = null;
            gpioSrcCtrlInt = 0;
        }

        /// <summary>
        /// The array is allocated at construction with five entries, the same count as the nibble
        /// slots. Each entry holds the enum's zero value, and clearGpioSettings does not reset the
        /// array.
        /// </summary>
        TaliseApiCommands.Talise_enum.GPIO_MODE[] gpioSrcCtrl = new TaliseApiCommands.Talise_enum.GPIO_MODE[5];
        /* -------------------------------------
         * constructor
         * ---------------------------------------
         */
        public GpioClass()
        {
            // construct everything into default/reset state
            
            
            gpio_1p8 = 0;
            gpio_active = false;
            gpio_fifth_nibble = 0;
            gpio_fourth_nibble = 0;
            gpio_third_nibble = 0;
            gpio_second_nibble = 0;
            gpio_first_nibble = 0;
            monOut = null;
            RX_m = null;
            gpioSrcCtrlInt = 0;
        }

  
        public int GPIO_class_set_HSCP(int clk, bool cmos, bool tx, bool rx, int txfunction, int txpriority, bool en, int drv, uint pins)
        {
            return (1);
        }

        public int GPIO_class_set_SPI2(bool en, uint pins)
        {
            return (1);
        }

        public int setGpioMonOutObj(uint mon, uint index)
        {
            // Each call builds a new MonitorOutClass from mon and index and replaces any earlier
            // monOut, so only the most recent monitor setting is kept.
            monOut = new MonitorOutClass(mon, index);
            return (1);
        }

        public int GPIO_class_set_TX_CONTROL(int a, int b, int c, int d, int e, int f)
        {
            return (1);
        }

        ~GpioClass()
        {

        }

        // properties
        public bool b_GPIO_active
        {
            get
            {
                return (gpio_active);
            }
            set
            {
                gpio_active = value;
            }
        }
        public uint GPIO_active_1p8
        {
            get
            {
                return (gpio_1p8);
            }
            set
            {
                gpio_1p8 = value;
            }
        }

        /// <summary>
        /// Only indices 0 to 4 match a case; any other index, including negatives, changes nothing
        /// and gives no error. For example, set_nibble(2, 7) writes gpio_third_nibble, so
        /// Gpio_third_nibble then reads 7.
        /// </summary>
        public void set_nibble(int nibble, int value)
        {
            switch (nibble)
            {
                case 0:
                    gpio_first_nibble = value;
                    break;
                case 1:
                    gpio_second_nibble = value;
                    break;
                case 2:
                    gpio_third_nibble = value;
                    break;
                case 3:
                    gpio_fourth_nibble = value;
                    break;
                case 4:
                    gpio_fifth_nibble = value;
                    break;
            }
        }

        /// <summary>
        /// Any index outside 0 to 4 falls through to the final return 0, so the caller cannot tell
        /// it apart from a nibble that holds zero.
        /// </summary>
        public int get_nibble(int nibble)
        {
            switch (nibble)
            {
                case 0:
                    return gpio_first_nibble;
                case 1:
                    return gpio_second_nibble;
                case 2:
                    return gpio_third_nibble;
                case 3:
                    return gpio_fourth_nibble;
                case 4:
                    return gpio_fifth_nibble;
            }
            return 0;
        }

        public int get_HSCP_clock()
        {
            return 0;
        }

        /// <summary>
        /// test starts at 0, and XOR with 0 leaves rx_gpio_pins unchanged, so test is nonzero
        /// exactly when any receive GPIO pin bit is set. For example, rx_gpio_pins of 0x3 gives -1.
        /// A null RX_m or a pin value of 0 gives 1.
        /// </summary>
        public int Check_GPIO_config()
        {

            long test = 0;
            if (RX_m != null)
            {
                test = RX_m.rx_gpio_pins ^ test;
            }
            if (test != 0)
                return (-1);
            else
                return (1);
        }
    }

    public class GpioConfig
    {

        public uint GpioPinConfig { get; private set; }

        public bool HardwareMode { get; private set; }
        public bool SoftwareModeAutomatic { get; private set; }
        public bool SoftwareModeManual { get; private set; }


        public GpioConfig()
        {
            GpioPinConfig = 0;
            HardwareMode = false;
            SoftwareModeAutomatic = false;
            SoftwareModeManual = false;
        }

        /// <summary>
        /// The mode sets at most one flag: 1 sets HardwareMode, 2 sets SoftwareModeAutomatic and 3
        /// sets SoftwareModeManual. Mode 0, and any value outside 0 to 3, leaves all three flags
        /// false, since no case matches and bool properties default to false.
        /// </summary>
        public GpioConfig(uint config, int mode)
        {
            GpioPinConfig = config;
            switch (mode)
            {
                case 0:
                    HardwareMode = false;
                    SoftwareModeAutomatic = false;
                    SoftwareModeManual = false;
                    break;
                case 1:
                    HardwareMode = true;
                    SoftwareModeAutomatic = false;
                    SoftwareModeManual = false;
                    break;
                case 2:
                    HardwareMode = false;
                    SoftwareModeAutomatic = true;
                    SoftwareModeManual = false;
                    break;
                case 3:
                    HardwareMode = false;
                    SoftwareModeAutomatic = false;
                    SoftwareModeManual = true;
                    break;
            }
        }

        /// <summary>
        /// This replaces only the pin mask, leaving the mode flags as the constructor set them, and
        /// it returns 1 for every input.
        /// </summary>
        public int set_gpio_config(uint conf)
        {
            GpioPinConfig = conf;
            return 1;
        }

        public uint get_gpio_config()
        {
            return GpioPinConfig;
        }


        ~GpioConfig() { }


    }
}
