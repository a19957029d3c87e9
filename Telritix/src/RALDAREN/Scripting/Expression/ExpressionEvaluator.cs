using System.Text.RegularExpressions;

namespace RALDAREN.Scripting.Expression
{
	/// <summary>
	/// Expression helpers for the signal library (RALDAREN.Signal).
	/// </summary>
	public static class ExpressionEvaluator
	{
		/// <summary>
		/// True when name can stand as a variable in an expression: a letter or underscore, then
		/// letters, digits or underscores. Null and empty names are refused.
		/// </summary>
		public static bool CheckVariableName(string name)
		{
			return name != null && Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*\z");
		}
	}
}
