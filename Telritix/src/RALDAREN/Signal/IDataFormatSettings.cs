/*
 * Read-only contract for signal format, number format, resolution and alignment settings.
 */
namespace RALDAREN.Signal
{
	public interface IDataFormatSettings
	{
		SignalFormat SigFormat
		{
			get;
		}
		NumberFormat NumFormat
		{
			get;
		}
		int Resolution
		{
			get;
		}
		int Alignment
		{
			get;
		}
	}
}
