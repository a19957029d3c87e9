/*
 * Contract exposing an integer data array, a mask mode character, and resizing.
 */
namespace RALDAREN.Signal.Analysis
{
	public interface IBinaryDisplayData
	{
		int[] Data
		{
			get;
		}

		MaskModeChar ModeChar
		{
			get;
			set;
		}

		void ResizeData(ulong size);
	}
}
