/*
 * Value type holding three integer bin indices with a frequency and power.
 */
namespace RALDAREN.Signal.Analysis
{
	public struct BinGroup
	{
		public int BinLoc;
		public int LowBin;
		public int HighBin;
		public double Frequency;
		public double Power;
	}
}
