namespace RALDAREN.Signal.Capture
{
	/// <summary>
	/// Specifies the mode of capturing operation in the BitHog. 
	/// </summary>
	public enum OperationModeID
	{
		Normal = 0,
		Histogram = 1,
		Debug = 2
	}
}
