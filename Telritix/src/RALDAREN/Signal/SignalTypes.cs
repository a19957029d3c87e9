using System;

namespace RALDAREN.Signal
{
	/// <summary>
	/// Header of one signal, as handed out by IHeaderProvider and ISignalData.
	/// </summary>
	public class SignalHeader
	{
	}

	/// <summary>
	/// One group of bits of a debug list column (IDbgListSettings.BitGroups).
	/// </summary>
	public struct BitGroup
	{
	}

	/// <summary>
	/// One X/Y stage setting of the debug plot (IDebugPlotSettings.XYStageSettings).
	/// </summary>
	public struct XYStage
	{
	}

	/// <summary>
	/// Represents errors raised by the signal library; SimulationException derives from it.
	/// </summary>
	public class SignalException : Exception
	{
		public SignalException(string message) : base(message)
		{
		}

		public SignalException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
