/*
 * Holds one HSCP channel's settings (clock, CMOS, TX/RX flags, TX function and priority, enable,
 * drive and a GPIO pin mask) and mirrors the pin mask into a GpioConfig instance. The pin mask is
 * written to both places by the constructors and the uint overload of set_HSCP_GPIO_pins, and read
 * back by the no-argument overload.
 */
using Tamir.SharpSsh;
using Tamir.SharpSsh.jsch;
using log4net;
namespace Telritix.Generic
{
    class HscpClass
    {
        private int CLOCK;
        public int clock { get { return CLOCK; } set { CLOCK = value; } }
        private bool CMOS;
        public bool cmos { get { return CMOS; } set { CMOS = value; } }
        private bool HSCP_TX;
        public bool hscp_tx { get { return HSCP_TX; } set { HSCP_TX = value; } }
        private bool HSCP_RX;
        public bool hscp_rx { get { return HSCP_RX; } set { HSCP_RX = value; } }
        private int HSCP_TX_function;
        public int hscp_tx_function { get { return HSCP_TX_function; } set { HSCP_TX_function = value; } }
        private int HSCP_TX_priority;
        public int hscp_tx_priority { get { return HSCP_TX_priority; } set { HSCP_TX_priority = value; } }
        private bool HSCP_enable;
        public bool hscp_enable { get { return HSCP_enable; } set { HSCP_enable = value; } }
        private int HSCP_drive;
        public int hscp_drive { get { return HSCP_drive; } set { HSCP_drive = value; } }
        private long HSCP_GPIO_pins;
        public long hscp_gpio_pins { get { return HSCP_GPIO_pins; } set { HSCP_GPIO_pins = value; } }

        /// <summary>
        /// Receives the same pin mask as HSCP_GPIO_pins; the hscp_gpio_pins property setter updates
        /// only the field, so the two can diverge.
        /// </summary>
        private GpioConfig gpio_config_m = new GpioConfig();

        public HscpClass()
        {
            CLOCK = 0;
            CMOS = false;
            HSCP_TX = false;
            HSCP_RX = false;
            HSCP_TX_function = 0;
            HSCP_TX_priority = 0;
            HSCP_enable = false;
            HSCP_drive = 0;
            HSCP_GPIO_pins = 0;
            gpio_config_m.set_gpio_config(0);
        }

        public HscpClass(int clk, bool cmos, bool tx, bool rx, int txfunction, int txpriority, bool en, int drv, uint pins)
        {
            CLOCK = clk;
            CMOS = cmos;
            HSCP_TX = tx;
            HSCP_RX = rx;
            HSCP_TX_function = txfunction;
            HSCP_TX_priority = txpriority;
            HSCP_enable = en;
            HSCP_drive = drv;
            // The uint argument widens into the long field, so the stored mask is never negative.
            HSCP_GPIO_pins = pins;  
            gpio_config_m.set_gpio_config(pins);
        }

        ~HscpClass()
        { }
    
        /// <summary>
        /// Returns the field only when it equals what gpio_config_m reports, e.g. field 3 and
        /// config 3 gives 3, while field 3 and config 1 gives 0; zero is therefore also what a
        /// genuinely empty mask returns.
        /// </summary>
        public long set_HSCP_GPIO_pins()
        {
            long hscp = HSCP_GPIO_pins;
            long gpio = gpio_config_m.get_gpio_config();
            if (hscp == gpio)
            {
                return hscp;
            }
            return 0;
        }

        public void set_HSCP_GPIO_pins(uint pins)
        {
            // Writes the field and gpio_config_m together so the no-argument overload compares
            // values that were set from the same input.
            HSCP_GPIO_pins = pins;
            gpio_config_m.set_gpio_config (pins);
        }
    }
}
