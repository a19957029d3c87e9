using System.Collections;

namespace RALDAREN.Signal.Capture
{
	/// <summary>
	/// Represents a class that converts raw signal input data into a displayable format.

	/// </summary>
	public interface ISignalFormatter
	{
		IList FormatData(ISignalProvider sp);
	}
}
