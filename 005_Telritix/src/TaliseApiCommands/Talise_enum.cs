namespace TaliseApiCommands
{
    public static class Talise_enum
    {
        public enum FH_RUN_MODE
        {
            /// <summary>
            /// Implicit values: SINGLE is 0 and CONTINUOUS is 1.
            /// </summary>
            SINGLE,
            CONTINUOUS,
        };

        public enum GPIO_MODE
        {
            /// <summary>
            /// Values are not contiguous, so each mode must stay an exact code.
            /// </summary>
            GPIO_MONITOR_MODE = 0x00,
            GPIO_BITBANG_MODE = 0x03,
            GPIO_ARM_OUT_MODE = 0x09,
            GPIO_SLICER_OUT_MODE = 0x0A
        };
    }
}
