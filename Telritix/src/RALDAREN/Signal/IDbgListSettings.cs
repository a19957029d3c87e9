/*
 * Adds to the format settings a clock-cycle limit, a mode, jagged bit groups, display names and
 * designators.
 */
namespace RALDAREN.Signal
{
	public interface IDbgListSettings : IDataFormatSettings
	{
		uint MaxClkCycles
		{
			get;
		}

		uint CurrentMode
		{
			get;
		}

		BitGroup[][] BitGroups
		{
			get;
		}

		string[] DisplayNames
		{
			get;
		}
		string[] Designators
		{
			get;
		}
	}
}
