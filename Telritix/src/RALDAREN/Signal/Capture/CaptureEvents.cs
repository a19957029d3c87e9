namespace RALDAREN.Signal.Capture
{
	/// <summary>
	/// Represents a method that will handle a Captured Data event.
	/// </summary>
	public delegate void CaptureEventHandler(object obj, CaptureEventArgs e);

	/// <summary>
	/// Represents a method that will handle a list of Captured Data events.
	/// </summary>
	public delegate void CaptureListEventHandler(object obj, CaptureListEventArgs e);
}
