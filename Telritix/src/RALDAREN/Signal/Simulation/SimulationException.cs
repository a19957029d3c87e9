using System;

namespace RALDAREN.Signal.Simulation
{
	/// <summary>
	/// Represents errors that occur during a simulation.
	/// </summary>
	public class SimulationException : SignalException
	{
		/// <summary>
		/// Gives a default message so callers never see an empty one.
		/// </summary>
		public SimulationException() : base("Unknown simulation error.")
		{
		}

		public SimulationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying cause, such as an XmlException from parsing the reply.
		/// </summary>
		public SimulationException(string message, Exception innerException) 
			: base (message, innerException)
		{
		}
	}
}
