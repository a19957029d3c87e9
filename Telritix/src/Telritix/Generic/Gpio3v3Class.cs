/*
 * Holds a GPIO3V3 setup as 16-bit output-enable, output and input masks plus three GPIO3V3_MODE
 * selectors, one per source-control property. The parameterless constructor clears all three masks
 * and sets every selector to OVER_RANGE_OR_ATTENUATION0. The other two constructors take all six
 * values from their arguments or from another instance.
 */
using DorreRex;

namespace Telritix.Generic
{
    public class Gpio3v3Class
    {
        ushort gpio3v3Oe;
        public ushort Gpio3v3Oe
        {
            get { return gpio3v3Oe; }
            set { gpio3v3Oe = value; }
        }

        Mykonos.GPIO3V3_MODE gpio3v3SrcCtrl0to3;
        public Mykonos.GPIO3V3_MODE Gpio3v3SrcCtrl0to3
        {
            get { return gpio3v3SrcCtrl0to3; }
            set { gpio3v3SrcCtrl0to3 = value; }
        }

        Mykonos.GPIO3V3_MODE gpio3v3SrcCtrl4to7;
        public Mykonos.GPIO3V3_MODE Gpio3v3SrcCtrl4to7
        {
            get { return gpio3v3SrcCtrl4to7; }
            set { gpio3v3SrcCtrl4to7 = value; }
        }

        Mykonos.GPIO3V3_MODE gpio3v3SrcCtrl7to11;
        public Mykonos.GPIO3V3_MODE Gpio3v3SrcCtrl7to11
        {
            get { return gpio3v3SrcCtrl7to11; }
            set { gpio3v3SrcCtrl7to11 = value; }
        }

        ushort gpio3v3Out;

        public ushort Gpio3v3Out
        {
            get { return gpio3v3Out; }
            set { gpio3v3Out = value; }
        }


        ushort gpio3v3In;

        public ushort Gpio3v3In
        {
            get { return gpio3v3In; }
            set { gpio3v3In = value; }
        }

      
        public Gpio3v3Class()
        {
            gpio3v3Oe = 0;
            gpio3v3In =0;
            gpio3v3Out = 0;
            gpio3v3SrcCtrl0to3 =Mykonos.GPIO3V3_MODE.OVER_RANGE_OR_ATTENUATION0 ;
            gpio3v3SrcCtrl4to7 =Mykonos.GPIO3V3_MODE.OVER_RANGE_OR_ATTENUATION0 ;
            gpio3v3SrcCtrl7to11 =Mykonos.GPIO3V3_MODE.OVER_RANGE_OR_ATTENUATION0 ;
        }

        /// <summary>
        /// src1, src2 and src3 fill Gpio3v3SrcCtrl0to3, Gpio3v3SrcCtrl4to7 and Gpio3v3SrcCtrl7to11
        /// in that order. The input and output masks are stored as given, without being checked
        /// against oE.
        /// </summary>
        public Gpio3v3Class(ushort oE, ushort input,ushort output,Mykonos.GPIO3V3_MODE src1,Mykonos.GPIO3V3_MODE src2
            ,Mykonos.GPIO3V3_MODE src3)
        {
            gpio3v3Oe = oE;
            gpio3v3In = input;
            gpio3v3Out= output;
            gpio3v3SrcCtrl0to3 = src1;
            gpio3v3SrcCtrl4to7 = src2;
            gpio3v3SrcCtrl7to11 = src3;
        }
        /// <summary>
        /// The three ushort masks are copied by value, so changing a mask on either object later
        /// leaves the other unchanged.
        /// </summary>
        public Gpio3v3Class(Gpio3v3Class copyOb)
        {
            gpio3v3Oe = copyOb.gpio3v3Oe;
            gpio3v3In =copyOb.gpio3v3In ;
            gpio3v3Out=copyOb.gpio3v3Out ;
            gpio3v3SrcCtrl0to3 = copyOb.gpio3v3SrcCtrl0to3;
            gpio3v3SrcCtrl4to7 = copyOb.gpio3v3SrcCtrl4to7;
            gpio3v3SrcCtrl7to11 = copyOb.gpio3v3SrcCtrl7to11;
        }
    }
}
