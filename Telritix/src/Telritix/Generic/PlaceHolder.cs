/*
 * A shared instance that holds the text to write into generated output. It holds a file name, line
 * and block data, and one string per replaced section: init script, init structures, PLL clock,
 * calibrations, RF PLL, framers, observation framers, deframers, and Tx/Rx advice. It also holds
 * the kind of output selected in ProgramDevice. Callers set the strings through properties and
 * read them back later, and clearStrings resets most of them to empty.
 */
using System;

namespace Telritix.Generic
{
    public class PlaceHolder
    {
        /// <summary>
        /// Singleton
        /// </summary>
        public static readonly PlaceHolder NewLinesToWriteInstance = new PlaceHolder();

        public static PlaceHolder Instance
        {
            get
            {
                return NewLinesToWriteInstance;
            }
        }
        /// <summary>
        /// These are the kinds of output a caller can select through ProgramDevice.
        /// </summary>
        public enum UserInstruction
        {
            UserProgramDevice,
            UserCreatePythonScript,
            UserCreateMatlabScript,
            UserInitScript
        }
        /// <summary>
        /// Starts as UserProgramDevice, and clearStrings does not reset it.
        /// </summary>
        UserInstruction privateProgramDevice = UserInstruction.UserProgramDevice;
        public UserInstruction ProgramDevice
        {
            get { return privateProgramDevice; }
            set { privateProgramDevice = value; }
        }
   
        /// <summary>
        /// Resets 13 section strings to String.Empty. FileName, Line1DataToWrite,
        /// Block0DataToWrite, ReplaceObsFramer, ReplaceObsFramer2 and ProgramDevice are left as
        /// they are, so their values survive a clear.
        /// </summary>
        public void clearStrings()
        {
            privateInitScriptStructures     = String.Empty;
            privateInitTaliseStructures     = String.Empty;  
            privatePllClockStructures       = String.Empty;                   
            privateInitCals                 = String.Empty;                
            privateTrackingCals             = String.Empty;                   
            privateRfPllFreq                = String.Empty;                        
            privateRfPllLoopFilter          = String.Empty;                        
            privateFramer                   = String.Empty;               
            privateFramer2                   = String.Empty;                   
            privateDeframer                 = String.Empty;              
            privateDeframer2                 = String.Empty;                    
            privateTxAdvice                 = String.Empty;              
            privateRxAdvice                 = String.Empty; 
        }

        /// <summary>
        /// Each backing field starts as String.Empty, so a getter returns null only if a caller has
        /// assigned null. None of the setters check their input.
        /// </summary>
        private string privateFileName = String.Empty;
        private string privateLine1 = String.Empty;
        public string Line1DataToWrite
        {
            get { return privateLine1; }
            set { privateLine1 = value; }
        }

        private string privateBlock0DataToWrite = String.Empty;
        public string Block0DataToWrite
        {
            get { return privateBlock0DataToWrite; }
            set { privateBlock0DataToWrite = value; }
        }

        public string FileName
        {
            get { return privateFileName; }
            set { privateFileName = value; }
        }
        
        /// <summary>
        /// Like the other section fields, this is cleared by clearStrings.
        /// </summary>
        private string privateInitScriptStructures = String.Empty;
        public string ReplaceInitScriptStructures
        {
            get { return privateInitScriptStructures; }
            set { privateInitScriptStructures = value; }
        }

        private string privateInitTaliseStructures = string.Empty;
        public string ReplaceInitTaliseStructures
        {
            get { return privateInitTaliseStructures; }
            set { privateInitTaliseStructures = value; }
        }

        private string privatePllClockStructures = String.Empty;
        public string ReplacePllClockStructures
        {
            get { return privatePllClockStructures; }
            set { privatePllClockStructures = value; }
        }

        private string privateInitCals = string.Empty;
        public string ReplaceInitCals
        {
            get { return privateInitCals; }
            set { privateInitCals = value; }
        }

        private string privateTrackingCals = string.Empty;
        public string ReplaceTrackingCals
        {
            get { return privateTrackingCals; }
            set { privateTrackingCals = value; }
        }

        private string privateRfPllFreq = string.Empty;
        public string ReplaceRfPllFreq
        {
            get { return privateRfPllFreq; }
            set { privateRfPllFreq = value; }
        }

        private string privateRfPllLoopFilter = string.Empty;
        public string ReplaceRfPllLoopFilter
        {
            get { return privateRfPllLoopFilter; }
            set { privateRfPllLoopFilter = value; }
        }

        private string privateFramer = string.Empty;
        public string ReplaceFramer
        {
            get { return privateFramer; }
            set { privateFramer = value; }
        }

        private string privateFramer2 = string.Empty;
        public string ReplaceFramer2
        {
            get { return privateFramer2; }
            set { privateFramer2 = value; }
        }

        /// <summary>
        /// This field and privateObsFramer2 are not cleared by clearStrings. A value set here stays
        /// until it is assigned again.
        /// </summary>
        private string privateObsFramer = string.Empty;
        public string ReplaceObsFramer
        {
            get { return privateObsFramer; }
            set { privateObsFramer = value; }
        }

        private string privateObsFramer2 = string.Empty;
        public string ReplaceObsFramer2
        {
            get { return privateObsFramer2; }
            set { privateObsFramer2 = value; }
        }
        
        private string privateDeframer = string.Empty;
        public string ReplaceDeframer
        {
            get { return privateDeframer; }
            set { privateDeframer = value; }
        }

        private string privateDeframer2 = string.Empty;
        public string ReplaceDeframer2
        {
            get { return privateDeframer2; }
            set { privateDeframer2 = value; }
        }

        private string privateTxAdvice = string.Empty;
        public string ReplaceTxAdvice
        {
            get { return privateTxAdvice; }
            set { privateTxAdvice = value; }
        }

        private string privateRxAdvice = string.Empty;
        public string ReplaceRxAdvice
        {
            get { return privateRxAdvice; }
            set { privateRxAdvice = value; }
        }

    }
}
