/*
 * Holds the settings of one monitor output: an index, a GPIO pin mask, a GPIO enable value and a
 * source control value, all exposed as plain properties. Each constructor fills a different subset
 * of these. Only the five-argument constructor builds a GpioConfig, and no member here reads it.
 */
namespace Telritix.Generic
{
    public class MonitorOutClass
    {
        private uint monitorIndex;
        private uint monitorGpioPins;
        private uint gpioEn;
        private GpioConfig gpioConfigM;
        private uint srcControl;

        public uint SrcControl
        {
            get { return srcControl; }
            set { srcControl = value; }
        }

        public uint monitor_index
        {
            get { return monitorIndex;}
            set { monitorIndex = value;}
        }

        public uint gpio_en
        {
            get { return gpioEn; }
            set { gpioEn = value; }
        }

        public uint monitor_gpio_pins
        {
            get { return monitorGpioPins; }
            set { monitorGpioPins = value; }
        }

        /// <summary>
        /// monitorGpioPins and srcControl are not assigned here, so they keep the uint default of
        /// 0.
        /// </summary>
        public MonitorOutClass()
        {
            monitorIndex = 0;
            gpioEn = 0;
            gpioConfigM = null;
        }

        /// <summary>
        /// The argument order is pins first, then index, which is the reverse of the field order in
        /// the other constructors.
        /// </summary>
        public MonitorOutClass(uint monitor, uint index)
        {
            monitorIndex = index;                       
            monitorGpioPins = monitor;           
        }

        public MonitorOutClass(uint gpioPins, uint monitorInd, uint monitorPins, uint config, uint mode)
        {
            gpioConfigM = new GpioConfig(config, (int)mode);
            gpioEn = gpioPins;
            monitorIndex = monitorInd;
            monitorGpioPins = monitorPins;
        }
    
    }
}
