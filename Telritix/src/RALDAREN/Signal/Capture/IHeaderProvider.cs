using System;
using System.Collections;

namespace RALDAREN.Signal.Capture
{
	/// <summary>
	/// Represents a class that can supply header data from Capture 2 type assemblies, and objects that
	/// derive from SignalAnalyzer.
	/// </summary>
	public interface IHeaderProvider
	{
		/// <summary>
		/// Gets the list of Headers supplied by the implementing signal source's header provider.
		/// </summary>
		IList Headers 
		{ 
			get; 
		}

		/// <summary>
		/// Sets or gets the IFormatProvider used to format keys.
		/// </summary>
		IFormatProvider KeyFormatter 
		{ 
			get; 
			set; 
		}
		
		int[] GetKeys();

		/// <summary>
		/// Key must be one of the values returned by GetKeys.
		/// </summary>
		SignalHeader GetHeader(int key);
		
		/// <summary>
		/// Returns lengths for the given key, one of the values from GetKeys.
		/// </summary>
		int[] GetLengths(int key);

	}
}
