/*
 * Extends the format settings with mode, stage count, XY stages, bit weights, requested samples,
 * clock limit and data source.
 */
namespace RALDAREN.Signal
{
	public interface IDebugPlotSettings : IDataFormatSettings
	{
		uint CurrentMode
		{
			get;
		}
		int StagesQty
		{
			get;
		}
		XYStage[] XYStageSettings
		{
			get;
		}

		int[] BitWeights
		{
			get;
		}
		uint RequestedSamples
		{
			get;
		}
		uint MaxClkCycles
		{
			get;
		}
		DbgDataSource DataSource
		{
			get;
		}
	}
}
