/*
 * Reads and writes AGC and aux DAC configuration structures on connected hardware, and loads a
 * profile text file into profile objects that it then pushes to that hardware. Each structure
 * method sends a "runapifunction" text command through hw.Query, checks the reply for "ERROR", and
 * on a read parses the comma-separated reply back into its ref parameters in a fixed field order.
 * The overloads without rw always perform the write form. Every call overwrites the shared resp
 * field. LoadProfile parses the optional companion clock-chip file, then the profile sections in
 * file order, and finally (if connected) loads clocks, profiles and FIR filters onto the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace DorreRex
{
	public sealed partial class Mykonos
	{
		/// <summary>
		/// Reads or writes the Rx peak-detector AGC structure. When rw is 1, all 20 values are sent
		/// after the leading "1". When rw is 0, only "0" is sent and the reply fills the ref
		/// parameters. Any other rw value sends "0" but decodes nothing.
		/// </summary>
		public void init_rxPeakAgcStructure(byte rw,
		ref byte apdHighThresh, 
		ref byte apdLowThresh, 
		ref byte hb2HighThresh, 
		ref byte hb2LowThresh, 
		ref byte hb2VeryLowThresh, 
		ref byte apdHighThreshExceededCnt, 
		ref byte apdLowThreshExceededCnt, 
		ref byte hb2HighThreshExceededCnt, 
		ref byte hb2LowThreshExceededCnt, 
		ref byte hb2VeryLowThreshExceededCnt, 
		ref byte apdHighGainStepAttack, 
		ref byte apdLowGainStepRecovery, 
		ref byte hb2HighGainStepAttack, 
		ref byte hb2LowGainStepRecovery, 
		ref byte hb2VeryLowGainStepRecovery, 
		ref byte apdFastAttack, 
		ref byte hb2FastAttack, 
		ref byte hb2OverloadDetectEnable, 
		ref byte hb2OverloadDurationCnt, 
		ref byte hb2OverloadThreshCnt)
		{
			// Every path without a connection throws before any command is built, so no ref
			// parameter is changed.
			if (hw.Connected)
			{
				// A lone "0" argument is the read request. Only rw == 1 replaces it with the full
				// write list.
				string args = "0";

				// The order of fields in this string must match the order used in the decode block
				// below, because the same positions are used in both directions.
				if (rw == 1)
				{
					//build the argument string
					args = rw.ToString() + "," + apdHighThresh +
						"," + apdLowThresh + "," + hb2HighThresh +
						"," + hb2LowThresh + "," + hb2VeryLowThresh +
						"," + apdHighThreshExceededCnt + "," + apdLowThreshExceededCnt +
						"," + hb2HighThreshExceededCnt + "," + hb2LowThreshExceededCnt +
						"," + hb2VeryLowThreshExceededCnt + "," + apdHighGainStepAttack +
						"," + apdLowGainStepRecovery + "," + hb2HighGainStepAttack +
						"," + hb2LowGainStepRecovery + "," + hb2VeryLowGainStepRecovery +
						"," + apdFastAttack + "," + hb2FastAttack +
						"," + hb2OverloadDetectEnable + "," + hb2OverloadDurationCnt +
						"," + hb2OverloadThreshCnt;
				}

				// resp is a class field, so after this call it holds this reply until the next
				// query overwrites it.
				resp = hw.Query("runapifunction MYKONOS_init_rxPeakAgcStruct," + args);

				// Any reply containing the substring "ERROR" anywhere is treated as failure, and
				// the raw reply is put into the message.
				if (resp.Contains("ERROR")) throw new Exception("Error in init_rxPeakAgcStructure(): " + resp);

				if (rw == 0)
				{
					int i = 0;
					// Parsing fails with FormatException on a non-numeric field. A reply with
					// fewer than 20 fields throws ArgumentOutOfRangeException partway through,
					// leaving the earlier ref parameters already updated. For example, a reply
					// "10,5,..." sets apdHighThresh to 10 and apdLowThresh to 5.
					List<uint> retVal = resp.Split(',').Select(n => uint.Parse(n)).ToList();
					//decode the result string to pointer values
					apdHighThresh = Convert.ToByte(retVal[i++]);
					// Convert.ToByte throws OverflowException for any reply value above 255 rather
					// than truncating it.
					apdLowThresh = Convert.ToByte(retVal[i++]);
					hb2HighThresh = Convert.ToByte(retVal[i++]);
					hb2LowThresh = Convert.ToByte(retVal[i++]);
					hb2VeryLowThresh = Convert.ToByte(retVal[i++]);
					apdHighThreshExceededCnt = Convert.ToByte(retVal[i++]);
					apdLowThreshExceededCnt = Convert.ToByte(retVal[i++]);
					hb2HighThreshExceededCnt = Convert.ToByte(retVal[i++]);
					hb2LowThreshExceededCnt = Convert.ToByte(retVal[i++]);
					hb2VeryLowThreshExceededCnt = Convert.ToByte(retVal[i++]);
					apdHighGainStepAttack = Convert.ToByte(retVal[i++]);
					apdLowGainStepRecovery = Convert.ToByte(retVal[i++]);
					hb2HighGainStepAttack = Convert.ToByte(retVal[i++]);
					hb2LowGainStepRecovery = Convert.ToByte(retVal[i++]);
					hb2VeryLowGainStepRecovery = Convert.ToByte(retVal[i++]);
					apdFastAttack = Convert.ToByte(retVal[i++]);
					hb2FastAttack = Convert.ToByte(retVal[i++]);
					hb2OverloadDetectEnable = Convert.ToByte(retVal[i++]);
					hb2OverloadDurationCnt = Convert.ToByte(retVal[i++]);
					hb2OverloadThreshCnt = Convert.ToByte(retVal[i++]);
				}
			}
			else
			{
				throw new InvalidOperationException("No Hardware Connection");
			}
		}

		/// <summary>
		/// Write-only convenience form: the parameters are locals passed by ref, so nothing the
		/// hardware call does to them reaches the caller.
		/// </summary>
		public void init_rxPwrAgcStructure(byte pmdUpperHighThresh,
byte pmdUpperLowThresh,
byte pmdLowerHighThresh,
byte pmdLowerLowThresh,
byte pmdUpperHighGainStepAttack,
byte pmdUpperLowGainStepAttack,
byte pmdLowerHighGainStepRecovery,
byte pmdLowerLowGainStepRecovery,
byte pmdMeasDuration,
byte pmdMeasConfig)
		{
			init_rxPwrAgcStructure(1, ref pmdUpperHighThresh,
 ref pmdUpperLowThresh,
 ref pmdLowerHighThresh,
 ref pmdLowerLowThresh,
 ref pmdUpperHighGainStepAttack,
 ref pmdUpperLowGainStepAttack,
 ref pmdLowerHighGainStepRecovery,
 ref pmdLowerLowGainStepRecovery,
 ref pmdMeasDuration,
 ref pmdMeasConfig);
		}

		/// <summary>
		/// Reads or writes the Rx power-measurement AGC structure, which has 10 fields. Its rw
		/// handling matches the peak structure: 1 writes, 0 reads into the ref parameters, and
		/// other values send a read request without decoding.
		/// </summary>
		public void init_rxPwrAgcStructure(byte rw,
		ref byte pmdUpperHighThresh,
 ref byte pmdUpperLowThresh,
 ref byte pmdLowerHighThresh,
 ref byte pmdLowerLowThresh,
 ref byte pmdUpperHighGainStepAttack,
 ref byte pmdUpperLowGainStepAttack,
 ref byte pmdLowerHighGainStepRecovery,
 ref byte pmdLowerLowGainStepRecovery,
 ref byte pmdMeasDuration,
 ref byte pmdMeasConfig)
		{
			if (hw.Connected)
			{
				string args = "0";

				if (rw == 1)
				{
					//build the argument string
					args = rw.ToString() + "," + pmdUpperHighThresh +
						 "," + pmdUpperLowThresh + "," + pmdLowerHighThresh +
						 "," + pmdLowerLowThresh + "," + pmdUpperHighGainStepAttack +
						 "," + pmdUpperLowGainStepAttack + "," + pmdLowerHighGainStepRecovery +
						 "," + pmdLowerLowGainStepRecovery + "," + pmdMeasDuration +
						 "," + pmdMeasConfig;
				}

				// The reply for a read must list the 10 values in the same order as the write
				// string above.
				resp = hw.Query("runapifunction MYKONOS_init_rxPwrAgcStruct," + args);

				if (resp.Contains("ERROR")) throw new Exception("Error in init_rxPwrAgcStructure(): " + resp);

				if (rw == 0)
				{
					int i = 0;
					// A reply shorter than 10 fields throws ArgumentOutOfRangeException after some
					// parameters have already been assigned.
					List<uint> retVal = resp.Split(',').Select(n => uint.Parse(n)).ToList();
					//decode the result string to pointer values
					pmdUpperHighThresh = Convert.ToByte(retVal[i++]);
					pmdUpperLowThresh = Convert.ToByte(retVal[i++]);
					pmdLowerHighThresh = Convert.ToByte(retVal[i++]);
					pmdLowerLowThresh = Convert.ToByte(retVal[i++]);
					pmdUpperHighGainStepAttack = Convert.ToByte(retVal[i++]);
					pmdUpperLowGainStepAttack = Convert.ToByte(retVal[i++]);
					pmdLowerHighGainStepRecovery = Convert.ToByte(retVal[i++]);
					pmdLowerLowGainStepRecovery = Convert.ToByte(retVal[i++]);
					pmdMeasDuration = Convert.ToByte(retVal[i++]);
					pmdMeasConfig = Convert.ToByte(retVal[i++]);
				}
			}
			else
			{
				throw new InvalidOperationException("No Hardware Connection");
			}
		}

		/// <summary>
		/// Write-only form of the observation-Rx AGC structure. agcGainUpdateCounter is the only
		/// 32-bit field; the rest are bytes.
		/// </summary>
		public void init_obsRxAgcStructure(
byte agcRx1MaxGainIndex,
byte agcRx1MinGainIndex,
byte agcRx2MaxGainIndex,
byte agcRx2MinGainIndex,
byte agcObsRxMaxGainIndex,
byte agcObsRxMinGainIndex,
byte agcObsRxSelect,
byte agcPeakThresholdMode,
byte agcLowThsPreventGainIncrease,
UInt32 agcGainUpdateCounter,
byte agcSlowLoopSettlingDelay,
byte agcPeakWaitTime,
byte agcResetOnRxEnable,
byte agcEnableSyncPulseForGainCounter)
		{
			// The literal 1 selects the write branch of the overload below.
			init_obsRxAgcStructure(1, ref agcRx1MaxGainIndex,
		 ref agcRx1MinGainIndex,
		 ref agcRx2MaxGainIndex,
		 ref agcRx2MinGainIndex,
		 ref agcObsRxMaxGainIndex,
		 ref agcObsRxMinGainIndex,
		 ref agcObsRxSelect,
		 ref agcPeakThresholdMode,
		 ref agcLowThsPreventGainIncrease,
		 ref agcGainUpdateCounter,
		 ref agcSlowLoopSettlingDelay,
		 ref agcPeakWaitTime,
		 ref agcResetOnRxEnable,
		 ref agcEnableSyncPulseForGainCounter);
		}

		/// <summary>
		/// Reads or writes the 14-field observation-Rx AGC structure, with the same rw rules as the
		/// other structure methods.
		/// </summary>
		public void init_obsRxAgcStructure(byte rw,
ref byte agcRx1MaxGainIndex,
 ref byte agcRx1MinGainIndex,
 ref byte agcRx2MaxGainIndex,
 ref byte agcRx2MinGainIndex,
 ref byte agcObsRxMaxGainIndex,
 ref byte agcObsRxMinGainIndex,
 ref byte agcObsRxSelect,
 ref byte agcPeakThresholdMode,
 ref byte agcLowThsPreventGainIncrease,
 ref UInt32 agcGainUpdateCounter,
 ref byte agcSlowLoopSettlingDelay,
 ref byte agcPeakWaitTime,
 ref byte agcResetOnRxEnable,
 ref byte agcEnableSyncPulseForGainCounter)
		{
			if (hw.Connected)
			{
				string args = "0";

				// agcGainUpdateCounter is written in decimal like the byte fields, so the far end
				// tells them apart only by position (the tenth value).
				if (rw == 1)
				{
					//build the argument string
					args = rw.ToString() + "," + agcRx1MaxGainIndex +
						 "," + agcRx1MinGainIndex + "," + agcRx2MaxGainIndex +
						 "," + agcRx2MinGainIndex + "," + agcObsRxMaxGainIndex +
						 "," + agcObsRxMinGainIndex + "," + agcObsRxSelect +
						 "," + agcPeakThresholdMode + "," + agcLowThsPreventGainIncrease +
						 "," + agcGainUpdateCounter + "," + agcSlowLoopSettlingDelay +
						 "," + agcPeakWaitTime + "," + agcResetOnRxEnable +
						 "," + agcEnableSyncPulseForGainCounter;
				}

				resp = hw.Query("runapifunction MYKONOS_init_obsRxAgcStruct," + args);

				if (resp.Contains("ERROR")) throw new Exception("Error in init_obsRxAgcStructure(): " + resp);

				if (rw == 0)
				{
					int i = 0;
					// Each reply field is parsed as uint, which is wide enough for the 32-bit
					// counter as well as the byte fields.
					List<uint> retVal = resp.Split(',').Select(n => uint.Parse(n)).ToList();
					//decode the result string to pointer values
					agcRx1MaxGainIndex = Convert.ToByte(retVal[i++]);
					agcRx1MinGainIndex = Convert.ToByte(retVal[i++]);
					agcRx2MaxGainIndex = Convert.ToByte(retVal[i++]);
					agcRx2MinGainIndex = Convert.ToByte(retVal[i++]);
					agcObsRxMaxGainIndex = Convert.ToByte(retVal[i++]);
					agcObsRxMinGainIndex = Convert.ToByte(retVal[i++]);
					agcObsRxSelect = Convert.ToByte(retVal[i++]);
					agcPeakThresholdMode = Convert.ToByte(retVal[i++]);
					agcLowThsPreventGainIncrease = Convert.ToByte(retVal[i++]);
					// The counter is assigned from the parsed uint without byte conversion, so a
					// value such as 100000 round-trips, whereas the same value in any byte field
					// would throw OverflowException.
					agcGainUpdateCounter = retVal[i++];
					agcSlowLoopSettlingDelay = Convert.ToByte(retVal[i++]);
					agcPeakWaitTime = Convert.ToByte(retVal[i++]);
					agcResetOnRxEnable = Convert.ToByte(retVal[i++]);
					agcEnableSyncPulseForGainCounter = Convert.ToByte(retVal[i++]);
				}
			}
			else
			{
				throw new InvalidOperationException("No Hardware Connection");
			}
		}

		/// <summary>
		/// Write-only form of the observation-Rx peak-detector AGC structure. It takes the same 20
		/// fields as the Rx peak structure.
		/// </summary>
		public void init_obsRxPeakAgcStructure(
byte apdHighThresh,
byte apdLowThresh,
byte hb2HighThresh,
byte hb2LowThresh,
byte hb2VeryLowThresh,
byte apdHighThreshExceededCnt,
byte apdLowThreshExceededCnt,
byte hb2HighThreshExceededCnt,
byte hb2LowThreshExceededCnt,
byte hb2VeryLowThreshExceededCnt,
byte apdHighGainStepAttack,
byte apdLowGainStepRecovery,
byte hb2HighGainStepAttack,
byte hb2LowGainStepRecovery,
byte hb2VeryLowGainStepRecovery,
byte apdFastAttack,
byte hb2FastAttack,
byte hb2OverloadDetectEnable,
byte hb2OverloadDurationCnt,
byte hb2OverloadThreshCnt)
		{
			init_obsRxPeakAgcStructure(1, ref apdHighThresh,
		 ref apdLowThresh,
		 ref hb2HighThresh,
		 ref hb2LowThresh,
		 ref hb2VeryLowThresh,
		 ref apdHighThreshExceededCnt,
		 ref apdLowThreshExceededCnt,
		 ref hb2HighThreshExceededCnt,
		 ref hb2LowThreshExceededCnt,
		 ref hb2VeryLowThreshExceededCnt,
		 ref apdHighGainStepAttack,
		 ref apdLowGainStepRecovery,
		 ref hb2HighGainStepAttack,
		 ref hb2LowGainStepRecovery,
		 ref hb2VeryLowGainStepRecovery,
		 ref apdFastAttack,
		 ref hb2FastAttack,
		 ref hb2OverloadDetectEnable,
		 ref hb2OverloadDurationCnt,
		 ref hb2OverloadThreshCnt);
		}

		/// <summary>
		/// Same field list and encoding as init_rxPeakAgcStructure; only the API function name in
		/// the command differs.
		/// </summary>
		public void init_obsRxPeakAgcStructure(byte rw,
		ref byte apdHighThresh,
 ref byte apdLowThresh,
 ref byte hb2HighThresh,
 ref byte hb2LowThresh,
 ref byte hb2VeryLowThresh,
 ref byte apdHighThreshExceededCnt,
 ref byte apdLowThreshExceededCnt,
 ref byte hb2HighThreshExceededCnt,
 ref byte hb2LowThreshExceededCnt,
 ref byte hb2VeryLowThreshExceededCnt,
 ref byte apdHighGainStepAttack,
 ref byte apdLowGainStepRecovery,
 ref byte hb2HighGainStepAttack,
 ref byte hb2LowGainStepRecovery,
 ref byte hb2VeryLowGainStepRecovery,
 ref byte apdFastAttack,
 ref byte hb2FastAttack,
 ref byte hb2OverloadDetectEnable,
 ref byte hb2OverloadDurationCnt,
 ref byte hb2OverloadThreshCnt)
		{
			if (hw.Connected)
			{
				string args = "0";

				if (rw == 1)
				{
					//build the argument string
					args = rw.ToString() + "," + apdHighThresh +
						"," + apdLowThresh + "," + hb2HighThresh +
						"," + hb2LowThresh + "," + hb2VeryLowThresh +
						"," + apdHighThreshExceededCnt + "," + apdLowThreshExceededCnt +
						"," + hb2HighThreshExceededCnt + "," + hb2LowThreshExceededCnt +
						"," + hb2VeryLowThreshExceededCnt + "," + apdHighGainStepAttack +
						"," + apdLowGainStepRecovery + "," + hb2HighGainStepAttack +
						"," + hb2LowGainStepRecovery + "," + hb2VeryLowGainStepRecovery +
						"," + apdFastAttack + "," + hb2FastAttack +
						"," + hb2OverloadDetectEnable + "," + hb2OverloadDurationCnt +
						"," + hb2OverloadThreshCnt;
				}

				// A read expects exactly the 20-value order used in the write string above.
				resp = hw.Query("runapifunction MYKONOS_init_obsRxPeakAgcStruct," + args);

				if (resp.Contains("ERROR")) throw new Exception("Error in init_obsRxPeakAgcStructure(): " + resp);

				if (rw == 0)
				{
					int i = 0;
					// A short reply throws ArgumentOutOfRangeException after partial assignment,
					// and a value above 255 throws OverflowException.
					List<uint> retVal = resp.Split(',').Select(n => uint.Parse(n)).ToList();
					//decode the result string to pointer values
					apdHighThresh = Convert.ToByte(retVal[i++]);
					apdLowThresh = Convert.ToByte(retVal[i++]);
					hb2HighThresh = Convert.ToByte(retVal[i++]);
					hb2LowThresh = Convert.ToByte(retVal[i++]);
					hb2VeryLowThresh = Convert.ToByte(retVal[i++]);
					apdHighThreshExceededCnt = Convert.ToByte(retVal[i++]);
					apdLowThreshExceededCnt = Convert.ToByte(retVal[i++]);
					hb2HighThreshExceededCnt = Convert.ToByte(retVal[i++]);
					hb2LowThreshExceededCnt = Convert.ToByte(retVal[i++]);
					hb2VeryLowThreshExceededCnt = Convert.ToByte(retVal[i++]);
					apdHighGainStepAttack = Convert.ToByte(retVal[i++]);
					apdLowGainStepRecovery = Convert.ToByte(retVal[i++]);
					hb2HighGainStepAttack = Convert.ToByte(retVal[i++]);
					hb2LowGainStepRecovery = Convert.ToByte(retVal[i++]);
					hb2VeryLowGainStepRecovery = Convert.ToByte(retVal[i++]);
					apdFastAttack = Convert.ToByte(retVal[i++]);
					hb2FastAttack = Convert.ToByte(retVal[i++]);
					hb2OverloadDetectEnable = Convert.ToByte(retVal[i++]);
					hb2OverloadDurationCnt = Convert.ToByte(retVal[i++]);
					hb2OverloadThreshCnt = Convert.ToByte(retVal[i++]);
				}
			}
			else
			{
				throw new InvalidOperationException("No Hardware Connection");
			}
		}

		/// <summary>
		/// Write-only form of the observation-Rx power AGC structure.
		/// </summary>
		public void init_obsRxPwrAgcStructure(byte pmdUpperHighThresh,
byte pmdUpperLowThresh,
byte pmdLowerHighThresh,
byte pmdLowerLowThresh,
byte pmdUpperHighGainStepAttack,
byte pmdUpperLowGainStepAttack,
byte pmdLowerHighGainStepRecovery,
byte pmdLowerLowGainStepRecovery,
byte pmdMeasDuration,
byte pmdMeasConfig)
		{
			init_obsRxPwrAgcStructure(1, ref pmdUpperHighThresh,
 ref pmdUpperLowThresh,
 ref pmdLowerHighThresh,
 ref pmdLowerLowThresh,
 ref pmdUpperHighGainStepAttack,
 ref pmdUpperLowGainStepAttack,
 ref pmdLowerHighGainStepRecovery,
 ref pmdLowerLowGainStepRecovery,
 ref pmdMeasDuration,
 ref pmdMeasConfig);
		}

		/// <summary>
		/// Same 10-field layout as init_rxPwrAgcStructure, sent under the observation-Rx API
		/// function name.
		/// </summary>
		public void init_obsRxPwrAgcStructure(byte rw,
ref byte pmdUpperHighThresh,
 ref byte pmdUpperLowThresh,
 ref byte pmdLowerHighThresh,
 ref byte pmdLowerLowThresh,
 ref byte pmdUpperHighGainStepAttack,
 ref byte pmdUpperLowGainStepAttack,
 ref byte pmdLowerHighGainStepRecovery,
 ref byte pmdLowerLowGainStepRecovery,
 ref byte pmdMeasDuration,
 ref byte pmdMeasConfig)
		{
			if (hw.Connected)
			{
				string args = "0";

				if (rw == 1)
				{
					//build the argument string
					args = rw.ToString() + "," + pmdUpperHighThresh +
						 "," + pmdUpperLowThresh + "," + pmdLowerHighThresh +
						 "," + pmdLowerLowThresh + "," + pmdUpperHighGainStepAttack +
						 "," + pmdUpperLowGainStepAttack + "," + pmdLowerHighGainStepRecovery +
						 "," + pmdLowerLowGainStepRecovery + "," + pmdMeasDuration +
						 "," + pmdMeasConfig;
				}

				// A read reply must hold the values in the write order above.
				resp = hw.Query("runapifunction MYKONOS_init_obsRxPwrAgcStruct," + args);

				if (resp.Contains("ERROR")) throw new Exception("Error in init_obsRxPwrAgcStructure(): " + resp);

				if (rw == 0)
				{
					int i = 0;
					List<uint> retVal = resp.Split(',').Select(n => uint.Parse(n)).ToList();
					//decode the result string to pointer values
					pmdUpperHighThresh = Convert.ToByte(retVal[i++]);
					pmdUpperLowThresh = Convert.ToByte(retVal[i++]);
					pmdLowerHighThresh = Convert.ToByte(retVal[i++]);
					pmdLowerLowThresh = Convert.ToByte(retVal[i++]);
					pmdUpperHighGainStepAttack = Convert.ToByte(retVal[i++]);
					pmdUpperLowGainStepAttack = Convert.ToByte(retVal[i++]);
					pmdLowerHighGainStepRecovery = Convert.ToByte(retVal[i++]);
					pmdLowerLowGainStepRecovery = Convert.ToByte(retVal[i++]);
					pmdMeasDuration = Convert.ToByte(retVal[i++]);
					pmdMeasConfig = Convert.ToByte(retVal[i++]);
				}
			}
			else
			{
				throw new InvalidOperationException("No Hardware Connection");
			}
		}

		/// <summary>
		/// Reads or writes the aux DAC structure: one enable mask plus three 10-element arrays. A
		/// write sends 31 values after the rw field. Every array must have at least 10 elements in
		/// both directions, or the loops throw IndexOutOfRangeException.
		/// </summary>
		public void init_auxDacStructure(byte rw, ref UInt16 auxDacEnableMask, ref UInt16[] auxDacCode,  ref byte[] auxDacSlope, ref byte[] auxDacVref)
		{
			if (hw.Connected)
			{
				string args = "0";

				// The write list is the mask, then codes 0 to 9, then slopes 0 to 9, then vrefs 0
				// to 9.
				if (rw == 1)
				{
					//build the argument string
					args = rw.ToString() + "," + auxDacEnableMask + ",";

					// index is incremented inside the element access, so the loop header has no
					// increment clause.
					for (int index = 0; index < 10;) args = args + auxDacCode[index++] + ",";
					for (int index = 0; index < 10;) args = args + auxDacSlope[index++] + ",";
					// The vref loop is split so that the last element gets no trailing comma. The
					// code and slope loops always end with a comma, which the next loop continues
					// from.
					for (int index = 0; index < 10;)
					{
						if (index < 9)
						{
							args = args + auxDacVref[index++] + ",";
						}
						else
						{
							// The final vref (index 9) closes the list. Example for rw 1, mask 3
							// and all zeros: "1,3," then thirty zeros separated by commas.
							args = args + auxDacVref[index++];
						}
					}
				}

				resp = hw.Query("runapifunction MYKONOS_init_auxDacStruct," + args);

				if (resp.Contains("ERROR")) throw new Exception("Error in init_auxDacStructure(): " + resp);

				// The read layout uses fixed offsets: field 0 is the mask, 1 to 10 are the codes,
				// 11 to 20 are the slopes, and 21 to 30 are the vrefs.
				if (rw == 0)
				{
					// decode the result string to pointer values to the profile
					List<uint> retVal = resp.Split(',').Select(n => uint.Parse(n)).ToList();

					// Convert.ToUInt16 throws OverflowException for a mask or code above 65535.
					auxDacEnableMask = Convert.ToUInt16(retVal[0]);

					// The arrays are filled in place rather than replaced, so the caller's arrays
					// must already exist. For example, retVal[1] goes to auxDacCode[0] and
					// retVal[21] goes to auxDacVref[0].
					for (int index = 0; index < 10; index++) auxDacCode[index] = Convert.ToUInt16(retVal[index + 1]);
					// Slope values must fit in a byte, or Convert.ToByte throws OverflowException.
					for (int index = 0; index < 10; index++) auxDacSlope[index] = Convert.ToByte(retVal[index + 11]);
					for (int index = 0; index < 10; index++) auxDacVref[index] = Convert.ToByte(retVal[index + 21]);
				}
			}
			else
			{
				throw new InvalidOperationException("No Hardware Connection");
			}
		}


		/// <summary>
		/// Load the filter coefficients from the file in to the control software
		/// </summary>
		/// <param name="profileFileName">The complete path to the profile file</param>
		/// <param name="rxProfile"> Rx profile data object</param>
		/// <param name="txProfile"> Tx profile data object</param>
		/// <param name="orxProfile"> ORx profile data object</param>
		/// <param name="snifferProfile"> Sniffer profile data object</param>
		public bool LoadProfile(bool clearProfiles, string profileFileName, out MykonosProfileData rxProfile, out MykonosProfileData txProfile, out MykonosProfileData orxProfile,
			out MykonosProfileData snifferProfile, out AD9528.AD9528Settings ad9528Settings)
		{
			// All out parameters start as null, so any profile section absent from the file stays
			// null for the caller. ad9528Settings is replaced a few lines below.
			rxProfile = null;
			txProfile = null;
			orxProfile = null;
			snifferProfile = null;
			ad9528Settings = null;
			// These clock values stay at zero (and VCODIV_1) for any profile section read before a
			// <clocks> section, because each section copies whatever they hold at that moment.
			Int32 clockkHz = 0;
			Int32 pllHz = 0;
			Mykonos.VCODIV vcoDiv = Mykonos.VCODIV.VCODIV_1;
			Int32 hsDiv = 0;
			int lineIndex = 0;

			// ad9528Settings is always returned non-null, even when no companion file exists.
			ad9528Settings = new AD9528.AD9528Settings();
			// The companion file sits next to the profile with "_AD9528.txt" appended to the base
			// name. For example, "dir/prof.txt" gives "dir/prof_AD9528.txt".
			string ad9528FileName = Path.Combine(Path.GetDirectoryName(profileFileName), Path.GetFileNameWithoutExtension(profileFileName) + "_AD9528.txt");
			if (File.Exists(ad9528FileName))
			{
				try
				{
					using (StreamReader streamReader = new StreamReader(ad9528FileName))
					{
						ad9528Settings.parseAd9528Profile(streamReader);
					}
				}
				catch (Exception ex)
				{
					// This failure is thrown before the main try block, so it is wrapped only once
					// and the profile file is not opened.
					throw new Exception("Loading AD9528 profile failed", ex);
				}
			}

			try
			{
				using (StreamReader streamReader = new StreamReader(profileFileName))
				{
					// The first line must be the profile header. An empty file makes line null,
					// and the resulting exception from Match is wrapped by the outer catch.
					string line = streamReader.ReadLine(); // Header
					lineIndex++;
					// The pattern is anchored only at the end with $, so text before "<profile" is
					// accepted, but anything after ">" is not.
					Regex re = new Regex(@"<profile AD9371 version=(\d+) name=(.*)>$");
					Match m7 = re.Match(line);
					if (m7.Success)
					{
						string ver = m7.Groups[1].Value.ToString();
						string name = m7.Groups[2].Value.ToString();
					}
					else
					{
						throw (new Exception("Attempt to read non Profile File"));
					}

					List<Int16> coefTemp1 = new List<Int16>();
					List<UInt16> coefTemp2 = new List<UInt16>();
					string paramAryString = string.Empty;

					// The section parsers read from the same reader and advance lineIndex, so this
					// loop resumes on the line after each section they consume.
					while ((line = streamReader.ReadLine()) != null)
					{
						lineIndex++;
						// Blank lines and lines starting with '#', '\r' or '\0' are skipped before
						// any tag matching.
						if (line.Length == 0 || line[0] == '#' || line[0] == '\r' || line[0] == '\0') continue;
						if (line.Contains("<clocks>"))
						{
							// parseClocks updates the local clock values that every later profile
							// section copies. The <clocks> section must therefore come before the
							// sections that depend on it.
							if (!parseClocks(streamReader, ref lineIndex, ref clockkHz, ref pllHz, ref vcoDiv, ref hsDiv))
							{
								throw new Exception("Error Parsing clock settings in line number " + lineIndex.ToString());
							}
						}
						else if (line.Contains("<rx>"))
						{
							// Each section allocates a fresh object, so a repeated section tag
							// replaces the earlier profile of that type.
							rxProfile = new MykonosProfileData();
							rxProfile.ProfileType = MykonosProfileData.PROFILE_TYPE.RX;
							rxProfile.validDeviceClocks_kHz = new uint[] { (uint)clockkHz };
							rxProfile.ClkPllFrequency_kHz = (uint)pllHz;
							rxProfile.ClkPllHsDiv = Convert.ToByte(hsDiv);
							// The VCO divider is copied by formatting it to its name and parsing
							// that name back, which yields the same enum value.
							rxProfile.ClkPllVcoDiv = (Mykonos.VCODIV)Enum.Parse(typeof(Mykonos.VCODIV), vcoDiv.ToString());
							if (!parseRxProfile(streamReader, ref lineIndex, rxProfile))
							{
								throw new Exception("Error Parsing Rx profile in line number " + lineIndex.ToString());
							}
						}
						else if (line.Contains("<obs>"))
						{
							// The observation receiver reuses the Rx section parser and differs
							// only in its profile type.
							orxProfile = new MykonosProfileData();
							orxProfile.ProfileType = MykonosProfileData.PROFILE_TYPE.ORX;
							orxProfile.validDeviceClocks_kHz = new uint[] { (uint)clockkHz };
							orxProfile.ClkPllFrequency_kHz = (uint)pllHz;
							orxProfile.ClkPllHsDiv = Convert.ToByte(hsDiv);
							orxProfile.ClkPllVcoDiv = (Mykonos.VCODIV)Enum.Parse(typeof(Mykonos.VCODIV), vcoDiv.ToString());
							if (!parseRxProfile(streamReader, ref lineIndex, orxProfile))
							{
								throw new Exception("Error Parsing ORx profile in line number " + lineIndex.ToString());
							}
						}
						else if (line.Contains("<sniffer>"))
						{
							// The sniffer section also goes through parseRxProfile, tagged with
							// the SNIFFER type.
							snifferProfile = new MykonosProfileData();
							snifferProfile.ProfileType = MykonosProfileData.PROFILE_TYPE.SNIFFER;
							snifferProfile.validDeviceClocks_kHz = new uint[] { (uint)clockkHz };
							snifferProfile.ClkPllFrequency_kHz = (uint)pllHz;
							snifferProfile.ClkPllHsDiv = Convert.ToByte(hsDiv);
							snifferProfile.ClkPllVcoDiv = (Mykonos.VCODIV)Enum.Parse(typeof(Mykonos.VCODIV), vcoDiv.ToString());
							if (!parseRxProfile(streamReader, ref lineIndex, snifferProfile))
							{
								throw new Exception("Error Parsing Sniffer profile in line number " + lineIndex.ToString());
							}
						}
						else if (line.Contains("<tx>"))
						{
							txProfile = new MykonosProfileData();
							txProfile.ProfileType = MykonosProfileData.PROFILE_TYPE.TX;
							// Unlike the other sections, Tx writes into element 0 of the array
							// already held by the new object instead of assigning a new
							// one-element array.
							txProfile.validDeviceClocks_kHz[0] = (uint)clockkHz;
							txProfile.ClkPllFrequency_kHz = (uint)pllHz;
							txProfile.ClkPllHsDiv = Convert.ToByte(hsDiv);
							txProfile.ClkPllVcoDiv = (Mykonos.VCODIV)Enum.Parse(typeof(Mykonos.VCODIV), vcoDiv.ToString());
							if (!parseTxProfile(streamReader, ref lineIndex, txProfile))
							{
								throw new Exception("Error Parsing Tx profile in line number " + lineIndex.ToString());
							}
						}
						else if (line.Contains("</profile>"))
						{
						}
						else
						{
							// Any non-skipped line that contains none of the known tags ends the
							// load with its line number.
							throw new Exception("Invalid entry in Profile file line " + lineIndex.ToString());
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every parse or validation failure above reaches the caller as "Loading profile
				// failed", with the specific message kept as the inner exception.
				throw new Exception("Loading profile failed", ex);
			}

			// Without a connection the parsed profiles are still returned through the out
			// parameters and the method returns true.
			if (hw.Connected)
			{
				try
				{
					// The clearing path takes its clock settings from rxProfile, so it requires an
					// <rx> section in the file. Without one, the null access ends in the catch
					// below.
					if (clearProfiles)
					{
						init_clearProfiles();
						init_clocks(rxProfile.validDeviceClocks_kHz[0], rxProfile.ClkPllFrequency_kHz, rxProfile.ClkPllVcoDiv, rxProfile.ClkPllHsDiv);
					}

					// Profiles are loaded in the order Rx, Tx, sniffer, ORx. Each profile is
					// followed by its FIR filter, written with rw 1.
					if (rxProfile != null)
					{
						init_rxProfiles(rxProfile);
						init_firfilters(1, FILTERNAME.RX, rxProfile.FirFilterGain, rxProfile.FirFilterNumbTaps, rxProfile.FirFilterData);
					}
					if (txProfile != null)
					{
						// Tx goes through a separate call that takes individual fields instead of
						// the profile object.
						init_txProfilesTest(1, txProfile.dacDiv, txProfile.FirDecimation, txProfile.Hb1Decimation, txProfile.Hb2Decimation,
							txProfile.TxDpdHalfbandInterpolation,txProfile.IqRate_kHz, txProfile.PrimarySigBw_Hz, txProfile.RfBw_Hz, txProfile.TxDacFilter3dB_kHz, txProfile.BasebandFilter3dB_kHz);
						init_firfilters(1, FILTERNAME.TX, txProfile.FirFilterGain, txProfile.FirFilterNumbTaps, txProfile.FirFilterData);
					}
					if (snifferProfile != null)
					{
						init_rxProfiles(snifferProfile);
						init_firfilters(1, FILTERNAME.SNIFFER, snifferProfile.FirFilterGain, snifferProfile.FirFilterNumbTaps, snifferProfile.FirFilterData);
					}
					if (orxProfile != null)
					{
						init_rxProfiles(orxProfile);
						init_firfilters(1, FILTERNAME.ORX, orxProfile.FirFilterGain, orxProfile.FirFilterNumbTaps, orxProfile.FirFilterData);
					}
				}
				catch
				{
					// Any failure while loading to hardware surfaces only as this message. The
					// original exception is not attached as the inner exception.
					throw new InvalidOperationException("Loading profiles");
				}
			}

			// Every path that does not throw returns true, so the return value never reports a
			// failure.
			return true;
		}
	}
}
