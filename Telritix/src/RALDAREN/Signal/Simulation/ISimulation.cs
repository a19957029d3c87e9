using System;
using System.Collections;

namespace RALDAREN.Signal.Simulation
{
	/// <summary>
	/// Interface used to retrieve information about a simulation assembly or DLL.
	/// </summary>
	public interface ISimulation : IDescriptive
	{
		ISimulationVersion VersionInfo
		{ get; }

		IList Run(IList input_data);

		Type GetInputSignalType(int key);
	}
}
