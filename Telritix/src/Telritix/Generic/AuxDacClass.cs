/*
 * Holds auxiliary DAC settings as three ten-entry byte arrays and one enable byte.
 */
namespace Telritix.Generic
{
    public class AuxDacClass
    {
        byte[] auxDacValue;

        public byte[] AuxDacValue
        {
            get { return auxDacValue; }
            set { auxDacValue = value; }
        }

        byte[] auxDacSlope;

        public byte[] AuxDacSlope
        {
            get { return auxDacSlope; }
            set { auxDacSlope = value; }
        }

        byte[] auxDacVref;

        public byte[] AuxDacVref
        {
            get { return auxDacVref; }
            set { auxDacVref = value; }
        }

        byte auxDacEnable;

        public byte AuxDacEnable
        {
            get { return auxDacEnable; }
            set { auxDacEnable = value; }
        }

        public AuxDacClass()
        {
			auxDacValue = new byte[10];
			auxDacSlope = new byte[10];
			auxDacVref = new byte[10];
            auxDacEnable =0; 
        }
        /// <summary>
        /// Copies the array references, not their contents, so writing an element through either
        /// object changes both. The enable byte is copied by value.
        /// </summary>
        public AuxDacClass(AuxDacClass obectToCopy)
        {
            auxDacValue = obectToCopy.auxDacValue ;
            auxDacVref= obectToCopy.auxDacVref ;
            auxDacSlope = obectToCopy.auxDacSlope ;
            auxDacEnable= obectToCopy.auxDacEnable ;
        }



    }
}
