using System;
using System.Collections;

namespace RALDAREN.Signal.Capture
{
	/// <summary>
	/// Represents a class that can supply signal data from Capture 2 type assemblies, and objects 
	/// that derive from Signal analyzer.
	/// </summary>
	public interface ISignalProvider : IHeaderProvider
	{
		/// <summary>
		/// Captures signal data; GetSignalType gives the data type for each header key.
		/// </summary>
		IList CaptureSignalData();

		Type GetSignalType(int key);
	}
}
