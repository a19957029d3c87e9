namespace RALDAREN.Signal.Analysis
{
	/// <summary>
	/// The mask character of a binary display (IBinaryDisplayData.ModeChar), used with FilterType.MASK.
	/// </summary>
	public enum MaskModeChar
	{
	}
}
