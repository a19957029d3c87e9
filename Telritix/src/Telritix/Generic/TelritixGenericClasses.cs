/*
 * Holds configuration and measurement values as plain state objects: an SPI2 enable flag and
 * selection value, a transmit-control record of mode, GPIO select and attenuation integers, a set
 * of standard-deviation, average, angle, sensitivity, offset and SNR figures, and per-tone
 * frequency, amplitude and phase arrays. ToneClass and Trx_API each expose a shared instance
 * created when the type is initialized, so every caller that goes through Instance sees the same
 * state. None of these types reads or checks another's values; callers assign members and read
 * them back.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Telritix.Generic
{
    /// <summary>
    /// Keeps an SPI2 enable flag and a selection value; the flag is fixed once constructed, since
    /// is_enabled only reads it and no member writes it later, while spi2_sel can be rewritten at
    /// any time.
    /// </summary>
    internal class Spi2Class
    {
        private bool Enable;
        private uint SPI2_SEL;

        /// <summary>
        /// Each constructor gives the instance its own new GpioConfig rather than sharing one.
        /// </summary>
        private GpioConfig gpio_config_m;

        #region Constructor
        public Spi2Class()
        {
            Enable = false;
            SPI2_SEL = 0;
            gpio_config_m = new GpioConfig();
        }

        /// <summary>
        /// Both arguments are stored as given, with no range check on the selection value.
        /// </summary>
        public Spi2Class(bool en, uint spi2_sel)
        {
            Enable = en;
            SPI2_SEL = spi2_sel;
            gpio_config_m = new GpioConfig();
        }
        #endregion Constructor

        #region Methods
        public bool is_enabled()
        {
            return Enable;
        }
        #endregion Methods

        #region Property (Get/Set)
        public uint spi2_sel
        {
            get
            {
                return SPI2_SEL;
            }
            set
            {
                SPI2_SEL = value;
            }
        }
        #endregion Property (Get/Set)
    }

    #region Statistics Class
    /// <summary>
    /// Every figure starts at zero, so a newly built instance reads as an empty result until a
    /// caller assigns each property.
    /// </summary>
    public class StatsClass
    {
        #region property
        public double SD_X1
        {
            get;
            set;
        }

        public double SD_X2
        {
            get;
            set;
        }

        public double SD_Y1
        {
            get;
            set;
        }

        public double SD_Y2
        {
            get;
            set;
        }

        public double SD_I
        {
            get;
            set;
        }

        public double SD_DI
        {
            get;
            set;
        }

        public double Avg_X1
        {
            get;
            set;
        }

        public double Avg_X2
        {
            get;
            set;
        }

        public double Avg_Y1
        {
            get;
            set;
        }

        public double Avg_Y2
        {
            get;
            set;
        }

        public double X_Angle
        {
            get;
            set;
        }

        public double Y_Angle
        {
            get;
            set;
        }

        public double Sensitivity
        {
            get;
            set;
        }

        public double Offset
        {
            get;
            set;
        }

        public double SNR
        {
            get;
            set;
        }

        #endregion property
        #region contructor
        public StatsClass()
        {
            SD_X1 = 0;
            SD_X2 = 0;
            SD_Y1 = 0;
            SD_Y2 = 0;
            SD_I = 0;
            SD_DI = 0;
            Avg_X1 = 0;
            Avg_X2 = 0;
            Avg_Y1 = 0;
            Avg_Y2 = 0;
            X_Angle = 0;
            Y_Angle = 0;
            Sensitivity = 0;
            Offset = 0;
            SNR = 0;
        }
        #endregion constructor
    }
    #endregion Statistics Class

    public class ToneClass
    {
        /// <summary>
        /// Built once during type initialization and shared through Instance, yet the public
        /// constructor still lets callers make separate instances with their own arrays.
        /// </summary>
        private static readonly ToneClass m_instance = new ToneClass();
        public static ToneClass Instance { get { return m_instance; } }

        private double[] tone_freq = new double[10];

        /// <summary>
        /// All three arrays start with ten slots of 0.0; assigning Tone_freq swaps in a new array
        /// reference, so its length may then differ from tone_amp and tone_phase, which nothing
        /// here keeps in step.
        /// </summary>
        public double[] Tone_freq
        {
            get { return tone_freq; }
            set { tone_freq = value;}
        }

        public double[] tone_amp = new double[10];
        public double[] tone_phase = new double[10];

        public ToneClass()
        {
        }
    }

    /// <summary>
    /// The private constructor blocks outside construction, so Instance holds the only Trx_API
    /// object, created eagerly when the type is initialized and inheriting all its behaviour from
    /// MykonosAPI.
    /// </summary>
    public class Trx_API : MykonosAPI
    {
        private static readonly Trx_API _instance = new Trx_API();
        private Trx_API()
        { }

        public static Trx_API Instance
        {
            get { return _instance; }
        }
    }
    public class TxControl_Class
    {
        private int Tx2_att_control;
        private uint outputEnables;
        private int TPCMODE;
        private int Tx2_gpio_select_dec, Tx2_gpio_select_inc;
        private int Tx1_gpio_select_dec, Tx1_gpio_select_inc;
        private uint TX_GPIO_pins;

        /// <summary>
        /// Created by the field initializer, so each instance gets its own GpioConfig before either
        /// constructor body runs.
        /// </summary>
        private GpioConfig gpio_config_m = new GpioConfig();

        #region Property Getter/Setter
        public uint OutputEnables
        {
            get
            {
                return outputEnables;
            }
            set
            {
                outputEnables = value;
            }
        }

        public int tx2_att_control
        {
            get
            {
                return Tx2_att_control;
            }
            set
            {
                Tx2_att_control = value;
            }
        }

        public int tpcmode
        {
            get
            {
                return TPCMODE;
            }
            set
            {
                TPCMODE = value;
            }
        }
        public int tx2_gpio_select_dec
        {
            get
            {
                return Tx2_gpio_select_dec;
            }
            set
            {
                Tx2_gpio_select_dec = value;
            }
        }
        public int tx2_gpio_select_inc
        {
            get
            {
                return Tx2_gpio_select_inc;
            }
            set
            {
                Tx2_gpio_select_inc = value;
            }
        }
        public int tx1_gpio_select_dec
        {
            get
            {
                return Tx1_gpio_select_dec;
            }
            set
            {
                Tx1_gpio_select_dec = value;
            }
        }
        public int tx1_gpio_select_inc
        {
            get
            {
                return Tx1_gpio_select_inc;
            }
            set
            {
                Tx1_gpio_select_inc = value;
            }
        }
        public uint TX_gpio_pins
        {
            get
            {
                return TX_GPIO_pins;
            }
            set
            {
                TX_GPIO_pins = value;
            }
        }
        #endregion Property Getter/Setter

        #region Constructor
        /// <summary>
        /// Arguments map by position: a to the mode, b and c to the Tx1 decrement and increment
        /// selects, d and e to the Tx2 ones, f to the Tx2 attenuation control; for example
        /// (1,2,3,4,5,6) gives tpcmode 1, tx1_gpio_select_inc 3 and tx2_att_control 6.
        /// OutputEnables and TX_gpio_pins are not taken here and stay at 0.
        /// </summary>
        public TxControl_Class(int a, int b, int c, int d, int e, int f)
        {
            TPCMODE = a;
            Tx1_gpio_select_dec = b;
            Tx1_gpio_select_inc = c;
            Tx2_gpio_select_dec = d;
            Tx2_gpio_select_inc = e;
            Tx2_att_control = f;
        }

        /// <summary>
        /// Zeroes every setting; TX_GPIO_pins is not assigned but is already 0 as a field default.
        /// </summary>
        public TxControl_Class()
        {
            TPCMODE = 0;
            Tx1_gpio_select_dec = 0;
            Tx1_gpio_select_inc = 0;
            Tx2_gpio_select_dec = 0;
            Tx2_gpio_select_inc = 0;
            Tx2_att_control = 0;
            outputEnables = 0;
        }
        #endregion Constructor
    }
}
