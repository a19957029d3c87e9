namespace RALDAREN.Signal.Analysis
{
	/// <summary>
	/// Contains XY coordinate information that is required to plot data accurately.
	/// </summary>
	public interface IDebugPlotData
	{
		void ResizeData(ulong size);
	}
}
