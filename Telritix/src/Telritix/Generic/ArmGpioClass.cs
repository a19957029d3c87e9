/*
 * Holds ARM GPIO pin assignments and turns them into 32-bit bit masks. The four ORx mode and
 * trigger pin numbers feed convertToGpioInputs, and the eight enable-ack and select values feed
 * convertToGpioOutputs. Each conversion also stores its mask in input or output. Every ack or
 * select setter ORs in bit 4, and the output conversion uses the byte's value to decide whether it
 * counts and its low four bits as the bit index. A separate GpioConfig object holds a pin word
 * that get_ARM_pins and set_ARM_pins reach.
 */
namespace Telritix.Generic
{
    public class ArmGpioClass
    {
        bool configOk;
        byte useRx2EnablePin;
        public bool ConfigOk
        {
            get { return configOk; }
            set { configOk = value; }
        }
        public byte UseRx2EnablePin
        {
            get { return useRx2EnablePin; }
            set { useRx2EnablePin = value; }
        }

        byte useTx2EnablePin;

        public byte UseTx2EnablePin
        {
            get { return useTx2EnablePin; }
            set { useTx2EnablePin = value; }
        }

        byte txRxPinMode; 

        public byte TxRxPinMode
        {
            get { return txRxPinMode; }
            set { txRxPinMode = value; }
        }

        byte orxPinMode; 
        public byte OrxPinMode
        {
            get { return orxPinMode; }
            set { orxPinMode = value; }
        }

        byte orxTriggerPin; 

        public byte OrxTriggerPin
        {
            get { return orxTriggerPin; }
            set { orxTriggerPin = value; }
        }

        byte orxMode2Pin; 

        public byte OrxMode2Pin
        {
            get { return orxMode2Pin; }
            set { orxMode2Pin = value; }
        }

        byte orxMode1Pin; 

        public byte OrxMode1Pin
        {
            get { return orxMode1Pin; }
            set { orxMode1Pin = value; }
        }

        byte orxMode0Pin; 

        public byte OrxMode0Pin
        {
            get { return orxMode0Pin; }
            set { orxMode0Pin = value; }
        }

        byte rx1EnableAck; 
        byte rx2EnableAck; 
        byte tx1EnableAck; 
        byte tx2EnableAck; 
        byte orx1EnableAck; 
        byte orx2EnableAck; 
        byte srxEnableAck; 
        byte txObsSelect; 
        /// <summary>
        /// Bit 4 (0x10), which each ack and select setter ORs in, so a value set through a setter
        /// is at least 16; for example, setting 3 stores 0x13.
        /// </summary>
        byte outputMask = (1 << 4);

        public byte Rx1EnableAck
        {
            get { return rx1EnableAck; }
            set { rx1EnableAck = (byte)(value|outputMask); }
        }
        public byte Rx2EnableAck
        {
            get { return rx2EnableAck; }
            set { rx2EnableAck = (byte)(value | outputMask); }
        }
        public byte Tx1EnableAck
        {
            get { return tx1EnableAck; }
            set { tx1EnableAck = (byte)(value | outputMask); }
        }
        public byte Tx2EnableAck
        {
            get { return tx2EnableAck; }
            set { tx2EnableAck = (byte)(value | outputMask); }
        }
        public byte Orx1EnableAck
        {
            get { return orx1EnableAck; }
            set { orx1EnableAck = (byte)(value | outputMask); }
        }
        public byte Orx2EnableAck
        {
            get { return orx2EnableAck; }
            set { orx2EnableAck = (byte)(value | outputMask); }
        }
        public byte SrxEnableAck 
        {
            get { return srxEnableAck; }
            set { srxEnableAck = (byte)(value | outputMask); }
        }
        public byte TxObsSelect 
        {
            get { return txObsSelect; }
            set { txObsSelect = (byte)(value | outputMask); }
        }
        /// <summary>
        /// Only the three-argument constructor and the arm_gpio_pins setter change it. It is
        /// separate from the word in gpio_config_m that get_ARM_pins reads.
        /// </summary>
        uint ARM_GPIO_pins; 

        public uint arm_gpio_pins
        {
            get { return ARM_GPIO_pins; }
            set { ARM_GPIO_pins = value; }
        }

        GpioConfig gpio_config_m = new GpioConfig();

        uint Input; 

        public uint input
        {
            get { return Input; }
            set { Input = value; }
        }


        uint Output; 

        public uint output
        {
            get { return Output; }
            set { Output = value; }
        }


        /// <summary>
        /// Both calls pass straight through to gpio_config_m and neither reads nor updates
        /// arm_gpio_pins.
        /// </summary>
        public uint get_ARM_pins() { return gpio_config_m.get_gpio_config(); }
        public void set_ARM_pins(uint pins) { gpio_config_m.set_gpio_config(pins); }

        /// <summary>
        /// Writes the fields directly rather than through the setters, so the ack and select fields
        /// start at 0 without bit 4. With those values, convertToGpioOutputs sets bit 0 for each of
        /// them.
        /// </summary>
        public ArmGpioClass()
        {
            useRx2EnablePin = 0;
            useTx2EnablePin = 0;
            txRxPinMode = 0;
            orxPinMode = 0;
            orxTriggerPin = 0;
            orxMode2Pin = 0;
            orxMode1Pin = 0;
            orxMode0Pin = 0;
            rx1EnableAck = 0;
            rx2EnableAck = 0;
            tx1EnableAck = 0;
            tx2EnableAck = 0;
            orx1EnableAck = 0;
            orx2EnableAck = 0;
            srxEnableAck = 0;
            txObsSelect = 0;
            Input = 0;
            Output = 0;
            gpio_config_m.set_gpio_config(0);
        }
        /// <summary>
        /// Reads through the getters but writes fields directly, so bit 4 is not ORed in a second
        /// time. Any ORx pin number, ack or select value above 30 becomes 0. For example, an ack
        /// set to 3 reads 19 and is kept, while one set to 0x20 reads 48 and is replaced with 0.
        /// </summary>
        public ArmGpioClass(ArmGpioClass armToCopy)
        {
            useRx2EnablePin = armToCopy.UseRx2EnablePin ;
            useTx2EnablePin= armToCopy.UseTx2EnablePin ;
            txRxPinMode= armToCopy.TxRxPinMode;
            orxPinMode= armToCopy.OrxPinMode;
            orxTriggerPin= armToCopy.OrxTriggerPin> 30 ? (byte)0: armToCopy.OrxTriggerPin;
            orxMode2Pin= armToCopy.OrxMode2Pin> 30 ? (byte)0 : armToCopy.OrxMode2Pin;
            orxMode1Pin= armToCopy.OrxMode1Pin> 30 ? (byte)0 : armToCopy.OrxMode1Pin;
            orxMode0Pin= armToCopy.OrxMode0Pin> 30 ? (byte)0 : armToCopy.OrxMode0Pin;
            rx1EnableAck= armToCopy.Rx1EnableAck> 30 ? (byte)0 : armToCopy.Rx1EnableAck;
            rx2EnableAck= armToCopy.Rx2EnableAck> 30 ? (byte)0 : armToCopy.Rx2EnableAck;
            tx1EnableAck= armToCopy.Tx1EnableAck> 30 ? (byte)0 : armToCopy.Tx1EnableAck;
            tx2EnableAck= armToCopy.Tx2EnableAck > 30 ? (byte)0 : armToCopy.Tx2EnableAck;
            orx1EnableAck= armToCopy.Orx1EnableAck > 30 ? (byte)0 : armToCopy.Orx1EnableAck;
            orx2EnableAck= armToCopy.Orx2EnableAck > 30 ? (byte)0 : armToCopy.Orx2EnableAck;
            srxEnableAck= armToCopy.SrxEnableAck > 30 ? (byte)0 : armToCopy.SrxEnableAck;
            txObsSelect= armToCopy.TxObsSelect > 30 ? (byte)0 : armToCopy.TxObsSelect;
 	        Input = armToCopy.input;
            Output = armToCopy.output;
            ConfigOk = armToCopy.ConfigOk;
            // Only the pin configuration is taken from the source's current GPIO configuration; the copy's own
            // arm_gpio_pins field is left at 0.
            gpio_config_m.set_gpio_config(armToCopy.get_ARM_pins());
        }
        /// <summary>
        /// Every field not named here keeps its C# default of 0, and ConfigOk stays false.
        /// </summary>
        public ArmGpioClass(uint inp, uint outp, uint pins)
        {
            Input = inp;
            Output = outp;
            arm_gpio_pins = pins;
            gpio_config_m.set_gpio_config(pins);
        }
        /// <summary>
        /// Uses only the low five bits of each pin number, so the shift stays within 0 to 31, and
        /// pins that share a number give one bit. For example, trigger 3 with mode pins 4, 5 and 6
        /// gives 0x78, while all four at 0 give 0x1. Pin 31 gives 0x80000000 through the
        /// int-to-uint cast.
        /// </summary>
        public uint convertToGpioInputs()
        {
            uint r = 0;
            r |= (uint)(1 << (orxTriggerPin & 0x1F));
            r |= (uint)(1 << (orxMode2Pin & 0x1F));
            r |= (uint)(1 << (orxMode1Pin & 0x1F));
            r |= (uint)(1 << (orxMode0Pin & 0x1F));
            Input = r;
            return r;
        }
        /// <summary>
        /// A value counts only while it is below 48 (3 &lt;&lt; 4), and its low four bits then
        /// choose a bit from 0 to 15. For example, an ack set to 2 is stored as 0x12 = 18, passes
        /// the test and sets bit 2 (0x4). One set to 0x20 is stored as 0x30 = 48 and adds nothing.
        /// </summary>
        public uint convertToGpioOutputs()
        {
            uint r = 0;
            if (rx1EnableAck < (3 << 4))
                r |= (uint)(1 << (rx1EnableAck&0x0F));
            if (rx2EnableAck < (3 << 4))
                r |= (uint)(1 << (rx2EnableAck & 0x0F));
            if (tx1EnableAck < (3 << 4))
                r |= (uint)(1 << (tx1EnableAck & 0x0F));
            if (tx2EnableAck < (3 << 4))
                r |= (uint)(1 << (tx2EnableAck & 0x0F));
            if (orx1EnableAck < (3 << 4))
                r |= (uint)(1 << (orx1EnableAck & 0x0F));
            if (orx2EnableAck < (3 << 4))
                r |= (uint)(1 << (orx2EnableAck & 0x0F));
            if (srxEnableAck < (3 << 4))
                    r |= (uint)(1 << (srxEnableAck & 0x0F));
            if (txObsSelect < (3 << 4))
                    r |= (uint)(1 << (txObsSelect & 0x0F));

            Output = r;
            return r;
        }



    }
}
