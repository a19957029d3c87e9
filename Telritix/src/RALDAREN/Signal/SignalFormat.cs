/*
 * Distinguishes real signals from complex ones; Real is the default value, zero.
 */
namespace RALDAREN.Signal
{
	public enum SignalFormat
	{
		Real,
		Complex
	}
}
