namespace RALDAREN.Signal
{
	/// <summary>
	/// Specifies the number format of a set of values.
	/// </summary>
	public enum NumberFormat
	{
		Signed=0,
		OffsetBinary,
		TwosComplement,
		GrayCode
	};
}
