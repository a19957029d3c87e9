/*
 * Numbers the device GPIO pins 0 to 18 and adds TAL_GPIO_INVALID as 19. RxGainCtrlPin and
 * TxAttenCtrlPin save a pin as this enum's number and cast the parsed number back, so these values
 * are what their strings hold.
 */
using System.ComponentModel;

namespace DorreRex
{
    // Talise GPIO Selection
    public enum GpioSel
    {
        /// <summary>
        /// Each Description repeats its member name, so code reading the attribute gets the same
        /// text as the enum name.
        /// </summary>
        [Description("TAL_GPIO_00")]
        TAL_GPIO_00 = 0,
        [Description("TAL_GPIO_01")]
        TAL_GPIO_01 = 1,
        [Description("TAL_GPIO_02")]
        TAL_GPIO_02 = 2,
        [Description("TAL_GPIO_03")]
        TAL_GPIO_03 = 3,
        [Description("TAL_GPIO_04")]
        TAL_GPIO_04 = 4,
        [Description("TAL_GPIO_05")]
        TAL_GPIO_05 = 5,
        [Description("TAL_GPIO_06")]
        TAL_GPIO_06 = 6,
        [Description("TAL_GPIO_07")]
        TAL_GPIO_07 = 7,
        [Description("TAL_GPIO_08")]
        TAL_GPIO_08 = 8,
        [Description("TAL_GPIO_09")]
        TAL_GPIO_09 = 9,
        [Description("TAL_GPIO_10")]
        TAL_GPIO_10 = 10,
        [Description("TAL_GPIO_11")]
        TAL_GPIO_11 = 11,
        [Description("TAL_GPIO_12")]
        TAL_GPIO_12 = 12,
        [Description("TAL_GPIO_13")]
        TAL_GPIO_13 = 13,
        [Description("TAL_GPIO_14")]
        TAL_GPIO_14 = 14,
        [Description("TAL_GPIO_15")]
        TAL_GPIO_15 = 15,
        [Description("TAL_GPIO_16")]
        TAL_GPIO_16 = 16,
        [Description("TAL_GPIO_17")]
        TAL_GPIO_17 = 17,
        [Description("TAL_GPIO_18")]
        TAL_GPIO_18 = 18,
        /// <summary>
        /// TAL_GPIO_INVALID is 19, one past the last pin, and would be saved as "19" like any other
        /// member.
        /// </summary>
        [Description("TAL_GPIO_INVALID")]
        TAL_GPIO_INVALID = 19
    }
}
