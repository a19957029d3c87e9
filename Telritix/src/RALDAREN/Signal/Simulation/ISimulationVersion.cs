namespace RALDAREN.Signal.Simulation
{
	/// <summary>
	/// Interface for retrieving simulation version information.
	/// </summary>
	public interface ISimulationVersion : IDescriptive
	{
		string RALDARENSimVersion { get; }
		string PMFVersion { get; }
	}
}
