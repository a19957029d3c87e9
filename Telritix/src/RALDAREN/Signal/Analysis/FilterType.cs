namespace RALDAREN.Signal.Analysis
{
	/// <summary>
	/// FilterType indicates the  type of bitmask being used. OR and AND compare
	/// specific bits, MASK does either an AND or OR depending on mask_char specified,
	/// and NONE allows all bits to be displayed.
	/// </summary>
	public enum FilterType
	{
		OR,
		AND,
		MASK,
		NONE
	}
}
