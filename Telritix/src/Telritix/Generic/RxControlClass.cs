namespace Telritix.Generic
{
    /// <summary>
    /// Rx control GPIO settings: the pin mask, increment and decrement steps, output enables, and a
    /// GpioConfig holding the control value.
    /// </summary>
    public class RxControlClass
    {
        private uint outputEnables;

        public uint OutputEnables
        {
            get { return outputEnables; }
            set { outputEnables = value; }
        }
        private int test;
        private uint RX_GPIO_pins;
        /// <summary>
        /// The field initializer runs for both constructors, so gpio_config_m is never null.
        /// </summary>
        private GpioConfig gpio_config_m = new GpioConfig();
        private int IncStep;
        private int DecStep;
        

        public RxControlClass()
        {
            outputEnables = 0;
            IncStep = 0;
            DecStep = 0;
            RX_GPIO_pins = 0;
        }

        /// <summary>
        /// Only test is set. The pins, steps and output enables keep their default of 0.
        /// </summary>
        public RxControlClass(int t)
        {
            test = t;
        }
        /// <summary>
        /// Property Returns Gpio Pins of RxControl
        /// </summary>
        public uint rx_gpio_pins
        {
            get { return RX_GPIO_pins; }
            set { RX_GPIO_pins = value; }
        }
        
        /// <summary>
        /// Property Returns Gpio increment step of RxControl
        /// </summary>
        public int rx_gpio_inc_step
        {
            get { return IncStep; }
            set { IncStep = value; }
        }

        /// <summary>
        /// Property Returns Gpio decrement step of RxControl
        /// </summary>
        public int rx_gpio_dec_step
        {
            get { return DecStep; }
            set { DecStep = value; }
        }
        
        /// <summary>
        /// Function Returns control value for RxControl Pins
        /// </summary>
        public uint get_RX_CONTROL_pins()
        {
            // Reads from the same GpioConfig that set_ARM_pins writes to.
            return gpio_config_m.get_gpio_config();
        }
        
        /// <summary>
        /// Function sets control value for RxControl Pins
        /// </summary>
        public void set_ARM_pins(uint pins)
        {
            gpio_config_m.set_gpio_config(pins);
        }
    }
}
