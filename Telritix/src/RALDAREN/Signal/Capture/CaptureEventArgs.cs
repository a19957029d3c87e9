using System;

namespace RALDAREN.Signal.Capture
{
	/// <summary>
	/// Data of a Captured Data event (CaptureEventHandler).
	/// </summary>
	public class CaptureEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Data of a list of Captured Data events (CaptureListEventHandler).
	/// </summary>
	public class CaptureListEventArgs : EventArgs
	{
	}
}
