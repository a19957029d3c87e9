/*
 * Drives a spectrum analyser over one TCP socket by sending newline-terminated ASCII text built
 * from configurable command strings. IpAddress, Port and the command properties all start null. A
 * null property concatenates as empty text, so an unset command sends only its arguments.
 * SpecAnSetupConnection has to succeed before the other methods, since each of them writes to the
 * socket it creates. Setter methods send one or two commands and return nothing. Query methods
 * send a command and then read one reply through SpecAnReadBackData. Every method catches its own
 * exceptions and passes them to the Api instance's API_LogGUIException, so a failure shows only as
 * false, an empty string, or nothing at all.
 */
namespace TxSweep
{
    using System;
    using System.Text;
    using TaliseApiCommands;
    using System.Net.Sockets;

    public class SpectrumAnalyser
    {

        /// <summary>
        /// The one socket that every command shares. It is null until SpecAnSetupConnection runs,
        /// and each call to that method replaces it with a new socket. Any command sent before
        /// setup, or after SpecAnCloseConnection, throws inside its own try block and is only
        /// logged.
        /// </summary>
        private Socket client;
        /// <summary>
        /// Used here only to log the exceptions that each method catches.
        /// </summary>
        private Api apiCalls = Api.Instance;

        // Instance of the SpectrumAnalyser class
        public static readonly SpectrumAnalyser SpectrumAnalyserInstance = new SpectrumAnalyser();

        // Property to return the SpectrumAnalyser instance
        public static SpectrumAnalyser Instance
        {
            get 
            { 
                return SpectrumAnalyserInstance; 
            }           
        }

        #region properties

        public string SpectrumAnalyserName { get; set; }

        public string IpAddress { get; set; }

        /// <summary>
        /// Stored as text and parsed only when connecting. NumberStyles.Integer allows surrounding
        /// spaces and a sign, so " 5025 " gives 5025, while "5025.0" or an empty string throws and
        /// the connect method returns false.
        /// </summary>
        public string Port { get; set; }
        public string BW { get; set; }

        public string Identify { get; set; }

        public string Reset { get; set; }

        public string FreqCenterCommand { get; set; }

        public string FreqStartCommand { get; set; }

        public string FreqStopCommand { get; set; }

        public string FreqSpanFullCommand { get; set; }

        public string FreqSpanCommand { get; set; }

        public string AmpRefCommand { get; set; }

        /// <summary>
        /// Appended straight after the number, with no space, in SpecAnAmplitudeReference. For
        /// level -10 the text is AmpRefCommand, a space, -10, then DBM with nothing between, so any
        /// separator the analyser needs must be part of DBM itself.
        /// </summary>
        public string DBM { get; set; }

        public string AmpRangeCommand { get; set; }

        /// <summary>
        /// Used the same way as DBM, right after the number in SpecAnAmplitudeRange.
        /// </summary>
        public string DB { get; set; }

        public string AmpUnitCommand { get; set; }

        public string PreAmpCommand { get; set; }

        public string RFAttenOffCommand { get; set; }

        public string RFAttenCommand { get; set; }

        public string RFAttenOnCommand { get; set; }

        public string RFOffsetCommand { get; set; }

        public string BWResOffCommand { get; set; }

        public string BWResCommand { get; set; }

        public string BWResOnCommand { get; set; }

        public string BWVidOffCommand { get; set; }

        public string BWVidCommand { get; set; }

        public string BWVidOnCommand { get; set; }

        public string SweepTimeOffCommand { get; set; }

        public string SweepTimeCommand { get; set; }

        public string SweepTimeOnCommand { get; set; }

        /// <summary>
        /// Takes one argument, which SpecAnSweepMode picks from Sweep, Fft or Auto.
        /// </summary>
        public string SweepModeCommand { get; set; }

        public string Sweep { get; set; }

        public string Fft { get; set; }

        public string Auto { get; set; }

        public string SweepTypeOffCommand { get; set; }

        public string SweepTypeCommand { get; set; }

        public string SweepTypeOnCommand { get; set; }

        public string TraceCommand { get; set; }

        /// <summary>
        /// Placed straight after the trace number in SpecAnTrace's command, before a space and the
        /// mode number.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// The marker number follows this with no space, then a suffix such as MarkPeakCommand or
        /// MarkQueryCommand. Marker 1 with a peak search gives MarkerCommand + "1" +
        /// MarkPeakCommand + "\n", so each suffix must carry its own leading separator.
        /// </summary>
        public string MarkerCommand { get; set; }

        /// <summary>
        /// State words picked by SpecAnMarker and SpecAnDeltaMark, with On as the default.
        /// </summary>
        public string On { get; set; }

        public string Off { get; set; }

        public string MarkPeakCommand { get; set; }

        public string MarkQueryCommand { get; set; }

        public string MarkQueryXCommand { get; set; }

        public string MarkFreqCommand { get; set; }

        public string MarkNextCommand { get; set; }

        public string MarkTraceCommand { get; set; }

        /// <summary>
        /// Prefix for every delta-marker command. Like MarkerCommand, the marker or delta number is
        /// appended to it directly.
        /// </summary>
        public string DeltaMarkCommand { get; set; }

        public string DeltaRefCommand { get; set; }

        public string DeltaPeakCommand { get; set; }

        public string DeltaFreqCommand { get; set; }

        public string DeltaQueryCommand { get; set; }

        public string DeltaQueryXCommand { get; set; }

        public string DeltaNextCommand { get; set; }

        public string DeltaTraceCommand { get; set; }

        #endregion

        #region Spectrum analyser methods

        // This method Sets up the connection to the Spectrum Analyser
        public bool SpecAnSetupConnection()
        {
            try
            {
                // Each call creates a new IPv4 stream socket and stores it in client before
                // connecting. The command methods therefore use this socket even when the connect
                // below fails or times out.
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Parse connection details
                decimal specAnPort = decimal.Parse(Port, System.Globalization.NumberStyles.Integer);

                // Connect to the spectrum analyser
                IAsyncResult connect = client.BeginConnect(IpAddress, (int)specAnPort, null, null);
                // Waits at most 5000 ms for the connect. A refused connection can still signal the
                // handle, so success only means the attempt finished; EndConnect below reports
                // whether it connected.
                bool success = connect.AsyncWaitHandle.WaitOne(5000, true);

                // Check if we time out
                if (!success)
                {
                    // On a timeout nothing is logged and the caller just sees false. client keeps
                    // the socket whose connect did not finish.
                    return (false);
                }

                // Throws if the connect attempt failed
                client.EndConnect(connect);

                // Set timeout on sends and receives
                client.ReceiveTimeout = 5000;
            }

            catch (System.Exception e)
            {
                // Catches a Port string that will not parse, a null IpAddress, and a host that
                // fails to resolve or refuses the connection (raised by EndConnect). A port such
                // as "70000" parses and casts without error but is rejected by BeginConnect as out
                // of range, and it also ends up here. Each of these is logged and returns false.
                apiCalls.API_LogGUIException(e);
                return (false);
            }

            // Return success
            return (true);
            
        }

        // This method closes the connection to the Spectrum Analyser
        public void SpecAnCloseConnection()
        {
            try
            {
                // If setup was never called, client is null and the NullReferenceException is
                // caught and logged. After a close, every command fails and is logged until
                // SpecAnSetupConnection is called again.
                client.Close();
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }
        }

        // This method Identifies the Spectrum Analyser
        public void SpecAnIdentify()
        {
            try
            {               
                // Only the command is sent. If the analyser answers, that reply stays in the
                // receive buffer, and the next query's Receive would return it first.
                string txCommand = this.Identify + "\n";
                // Encoding.ASCII turns any non-ASCII character in the command text into '?' before
                // sending. The same holds for every command in this class.
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }
    
        // This method Resets the Spectrum Analyser
        public void SpecAnReset()
        {
            try
            {
                string txCommand = this.Reset;
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the current frequency to Spectrum Analyser
        public void SpecAnFreqCentre(long centre)
        {
            try
            {               
                // The long is written in plain digits, so centre 2400000000 sends
                // FreqCenterCommand + " 2400000000\n". No unit is appended.
                string txCommand = this.FreqCenterCommand + " " + centre + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);
                
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }
            
        }

        // This method broadcasts the start and stop frequency to Spectrum Analyser
        public void SpecAnFreqStartStop(long start, long stop)
        {
            try
            {           
                // Start and stop go out as two separate sends, in that order. If the first send
                // throws, the stop command is never sent and the exception is logged.
                string txCommand = this.FreqStartCommand + " " + start + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

                txCommand = this.FreqStopCommand + " " + stop + "\n";
                send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }
            
        }

        // This method sets the full frequency span on the Spectrum Analyser
        public void SpecAnFreqSpanFull()
        {
            try
            {   
                // Takes no argument; the command text alone selects the full span.
                string txCommand = this.FreqSpanFullCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }
            
        }

        // This method broadcasts the frequency span to Spectrum Analyser
        public void SpecAnFreqSpan(long span)
        {
            try
            {                
                // Same format as the centre command: a space, the span in plain digits, then a
                // newline.
                string txCommand = this.FreqSpanCommand + " " + span + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }
            
        }

        // This method broadcasts the Reference Level to Spectrum Analyser
        public void SpecAnAmplitudeReference(int level)
        {
            try
            {               
                // For level -20 the text is AmpRefCommand + " -20" + DBM + "\n". The int is
                // written with its sign and no decimal part.
                string txCommand = this.AmpRefCommand + " " + level + this.DBM + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Range to Spectrum Analyser
        public void SpecAnAmplitudeRange(int level)
        {
            try
            {
                // Same layout as the reference level, with DB in place of DBM after the number.
                string txCommand = this.AmpRangeCommand + " " + level + this.DB + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Amplitude Unit to Spectrum Analyser
        public void SpecAnAmplitudeUnit(string unit)
        {
            try
            {
                // The unit string goes out exactly as given. A null unit concatenates as empty
                // text, leaving only the command and a trailing space.
                string txCommand = this.AmpUnitCommand + " " + unit + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Pre-Amplifier to Spectrum Analyser
        public void SpecAnPreAmplitude(string state)
        {
            try
            {                
                // Unlike SpecAnMarker, the state text is not mapped to On or Off here. It is sent
                // as given.
                string txCommand = this.PreAmpCommand + " " + state + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Attenuation to Spectrum Analyser
        public void SpecAnRfAttenuationOff()
        {
            try
            {                
                // The Off and On commands carry no argument. Only SpecAnRfAttenuation sends a
                // value.
                string txCommand = this.RFAttenOffCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Attenuation to Spectrum Analyser
        public void SpecAnRfAttenuation(double atten)
        {
            try
            {                
                // A double concatenated into a string uses the current culture. Where the decimal
                // separator is a comma, 10.5 is sent as "10,5".
                string txCommand = this.RFAttenCommand + " " + atten + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Attenuation to Spectrum Analyser
        public void SpecAnRfAttenuationOn()
        {
            try
            {
                string txCommand = this.RFAttenOnCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the RF Offset to Spectrum Analyser
        public void SpecAnRfOffset(double offset)
        {
            try
            {                
                // Formatted the same way as the attenuation value, using the current culture.
                string txCommand = this.RFOffsetCommand + " " + offset + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Bandwidth Resolution to Spectrum Analyser
        public void SpecAnBWResOff()
        {
            try
            {               
                // Command only, with no value appended.
                string txCommand = this.BWResOffCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Bandwidth Resolution to Spectrum Analyser
        public void SpecAnBWRes(string bw)
        {
            try
            {
                // Here the bandwidth is a string passed through unchanged, whereas SpecAnBWVid
                // takes a double.
                string txCommand = this.BWResCommand + " " + bw + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);
                
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }
        // This method broadcasts the Bandwidth Resolution to Spectrum Analyser
        public void SpecAnBWResOn()
        {
            try
            {                
                // Command only, with no value appended.
                string txCommand = this.BWResOnCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);
                
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Bandwidth Video to Spectrum Analyser
        public void SpecAnBWVidOff()
        {
            try
            {                
                // Command only, with no value appended.
                string txCommand = this.BWVidOffCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Bandwidth Video to Spectrum Analyser
        public void SpecAnBWVid(double bw)
        {
            try
            {
                // Formatted with the current culture. Very small values switch to exponent form,
                // so 0.00001 is sent as "1E-05".
                string txCommand = this.BWVidCommand + " " + bw + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);
             
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Bandwidth Video to Spectrum Analyser
        public void SpecAnBWVidOn()
        {
            try
            {                
                string txCommand = this.BWVidOnCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Sweep Time to Spectrum Analyser
        public void SpecAnSweepTimeOff()
        {
            try
            {
                // Command only, with no value appended.
                string txCommand = this.SweepTimeOffCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Sweep Time to Spectrum Analyser
        public void SpecAnSweepTime(double time)
        {
            try
            {                
                // Formatted the same way as the video bandwidth: 0.5 goes out as "0.5", and
                // 0.00001 as "1E-05".
                string txCommand = this.SweepTimeCommand + " " + time + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }        
}

        // This method broadcasts the Sweep Time to Spectrum Analyser
        public void SpecAnSweepTimeOn()
        {
            try
            {                
                // Command only, with no value appended.
                string txCommand = this.SweepTimeOnCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method broadcasts the Sweep Mode to Spectrum Analyser
        public void SpecAnSweepMode(string mode)
        {
            try
            {
                // Auto is the fallback. Any mode other than "sweep" or "fft", in any letter case,
                // sends Auto. A null mode throws at ToLower, is logged, and nothing is sent.
                string sweepMode = this.Auto;
    
                if (mode.ToLower() == "sweep")
                {
                    sweepMode = this.Sweep;
                }
                else if (mode.ToLower() == "fft")
                {
                    sweepMode = this.Fft;
                }

                string txCommand = this.SweepModeCommand + " " + sweepMode + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method Sets up the Trace
        public void SpecAnTrace(double trace, int mode)
        {
            try
            {
                // The trace number is followed at once by Mode, then a space and the mode number.
                // Trace 1 with mode 2 gives TraceCommand + " 1" + Mode + " 2\n".
                string txCommand = this.TraceCommand + " " + trace + this.Mode + " " + mode + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }     

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method configures the marker
        public void SpecAnMarker(byte marker, string mode)
        {
            try
            {
                    // Only "off", in any letter case, selects Off. Every other text turns the
                    // marker on, and a null mode throws before anything is sent.
                    string state = this.On;

                    if (mode.ToLower() == "off")
                    {
                        state = this.Off;
                    }

                    // The marker byte sits directly after MarkerCommand, so marker 2 turned off
                    // gives MarkerCommand + "2 " + Off + "\n".
                    string txCommand = this.MarkerCommand + marker + " " + state + "\n";
                    byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                    this.client.Send(send_buffer);                    
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method moves the marker to Peak value
        public void SpecAnMarkPeak(byte marker)
        {
            try
            {         
                // Takes no value; the peak suffix alone follows the marker number.
                string txCommand = this.MarkerCommand + marker + this.MarkPeakCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method queries the marker
        public string SpecAnMarkQuery(byte marker)
        {
            try
            {
                // The reply is read straight after the send. If none arrives within the 5000 ms
                // receive timeout set at connect, Receive throws, the exception is logged, and an
                // empty string is returned.
                string txCommand = this.MarkerCommand + marker + this.MarkQueryCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

                // Read back the response
                string txBackData = this.SpecAnReadBackData();
                // Returned as raw text, including any line terminator the analyser sends, so
                // callers must trim and parse it themselves.
                return txBackData;
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

            // An empty string comes back both after a logged failure and when Receive returns zero
            // bytes, so callers cannot tell the two apart.
            return string.Empty;
        }

        // This method queries the marker
        public string SpecAnMarkQueryX(byte marker)
        {
            try
            {
                // Same send-then-read flow as SpecAnMarkQuery, using the MarkQueryXCommand suffix.
                string txCommand = this.MarkerCommand + marker + this.MarkQueryXCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

                // Read back the response
                string txBackData = this.SpecAnReadBackData();
                return txBackData;               
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

            return string.Empty;
        }

        // This method places the marker at the specified frequency value
        public void SpecAnMarkFreq(byte marker, long freq)
        {
            try
            {
                // The frequency follows the suffix after a space, in plain digits.
                string txCommand = this.MarkerCommand + marker + this.MarkFreqCommand + " " + freq + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method moves the marker to the next maximum or minimum value
        public void SpecAnMarkNext(byte marker)
        {
            try
            {
                // No argument; the suffix alone moves the marker.
                string txCommand = this.MarkerCommand + marker + this.MarkNextCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method places the Marker on selected trace
        public void SpecAnMarkTrace(byte marker, double trace)
        {
            try
            {
                // Here the trace is a double, formatted with the current culture, whereas
                // SpecAnDeltaTrace takes an int.
                string txCommand = this.MarkerCommand + marker + this.MarkTraceCommand + " " + trace + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method configures the delta marker
        public void SpecAnDeltaMark(byte marker, string state)
        {
            try
            {
                // Maps state the same way as SpecAnMarker: only "off" in any letter case selects
                // Off, and null throws.
                string mode = this.On;

                if (state.ToLower() == "off")
                {
                    mode = this.Off;
                }

                string txCommand = this.DeltaMarkCommand + marker + " " + mode + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method configures the delta marker to the  specified marker
        public void SpecAnDeltaRef(int delta, byte marker)
        {
            try
            {
                // The delta number comes first and the reference marker last. Delta 2 referenced
                // to marker 1 gives DeltaMarkCommand + "2" + DeltaRefCommand + " 1\n".
                string txCommand = this.DeltaMarkCommand + delta + this.DeltaRefCommand + " " + marker + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method moves the delta marker to another peak value
        public void SpecAnDeltaPeak(byte marker)
        {
            try
            {
                // No argument; the suffix alone moves the delta marker.
                string txCommand = this.DeltaMarkCommand + marker + this.DeltaPeakCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method sets the delta marker at the specified value
        public void SpecAnDeltaFreq(byte marker, long freq)
        {
            try
            {
                // Same layout as SpecAnMarkFreq, under the delta prefix.
                string txCommand = this.DeltaMarkCommand + marker + this.DeltaFreqCommand + " " + freq + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method queries the delta marker
        public string SpecAnDeltaQuery(byte marker)
        {
            // Declared outside the try but assigned and returned only inside it.
            string txBackData;

            try
            {
                // Same send-then-read flow and timeout behaviour as SpecAnMarkQuery.
                string txCommand = this.DeltaMarkCommand + marker + this.DeltaQueryCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

                // Read back the response
                txBackData = this.SpecAnReadBackData();
                return txBackData;
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

            return string.Empty;
        }

        // This method queries the delta marker
        public string SpecAnDeltaQueryX(byte marker)
        {
            string txBackData;

            try
            {
                // Same flow as SpecAnDeltaQuery, using the DeltaQueryXCommand suffix.
                string txCommand = this.DeltaMarkCommand + marker + this.DeltaQueryXCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

                // Read back the response
                txBackData = this.SpecAnReadBackData();
                return txBackData;                
            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

            return string.Empty;
        }

        // This method moves the delta marker to the next peak value
        public void SpecAnDeltaNext(byte marker)
        {
            try
            {
                // No argument; the suffix alone moves the delta marker.
                string txCommand = this.DeltaMarkCommand + marker + this.DeltaNextCommand + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

        // This method places the Delta Marker on selected trace
        public void SpecAnDeltaTrace(byte marker, int trace)
        {
            try
            {
                // The int trace is written in plain digits after a space.
                string txCommand = this.DeltaMarkCommand + marker + this.DeltaTraceCommand + " " + trace + "\n";
                byte[] send_buffer = Encoding.ASCII.GetBytes(txCommand);
                this.client.Send(send_buffer);

            }

            catch (System.Exception e)
            {
                apiCalls.API_LogGUIException(e);
            }

        }

    
        #endregion

        #region support functions

        // This method reads the spec response into a string
        private string SpecAnReadBackData()
        {
            // Reading back the data       
            byte[] bytes = new byte[1024];
            // One Receive of at most 1024 bytes. A longer reply, or one that arrives in pieces,
            // comes back only partly, and the rest is left for the next read. The call blocks
            // until data arrives or the 5000 ms timeout expires, which throws to the calling
            // query.
            int bytesRead = this.client.Receive(bytes);
            // Only the bytesRead bytes are decoded, not the whole buffer. Bytes above 127 decode
            // as '?'.
            string tx_back_data = Encoding.ASCII.GetString(bytes, 0, bytesRead);
            return tx_back_data;
        }

        #endregion

    }
}
