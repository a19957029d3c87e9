using System;

namespace RALDAREN.Signal
{	
	/// <summary>
	/// Provides a way to retrieve settings that are based on the IDataSettings interface.
	/// </summary>
	public interface ISettingsProvider
	{
		/// <summary>
		/// Callers pass the settings interface type and cast the returned object to it.
		/// </summary>
		object GetSettings(Type settings_type);
	}
}
