/*
 * Lists nineteen FPGA GPIO pins by number.
 */
namespace DorreRex
{
    // Fpga GPIO Selection
    public enum FpgaGpioSel
    {
        /// <summary>
        /// No values are written, so members count up from 0 and FPGA_GPIO_18 is 18.
        /// </summary>
        FPGA_GPIO_00,
        FPGA_GPIO_01,
        FPGA_GPIO_02,
        FPGA_GPIO_03,
        FPGA_GPIO_04,
        FPGA_GPIO_05,
        FPGA_GPIO_06,
        FPGA_GPIO_07,
        FPGA_GPIO_08,
        FPGA_GPIO_09,
        FPGA_GPIO_10,
        FPGA_GPIO_11,
        FPGA_GPIO_12,
        FPGA_GPIO_13,
        FPGA_GPIO_14,
        FPGA_GPIO_15,
        FPGA_GPIO_16,
        FPGA_GPIO_17,
        FPGA_GPIO_18
    }
}
