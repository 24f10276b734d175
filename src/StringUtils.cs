using System.Text.RegularExpressions;

namespace devm
{
	public static class StringUtils
	{
		/// <summary>
		/// "PaymentDeclined" gives "Payment Declined".
		/// </summary>
		public static string SplitCamelCase(string str)
		{
			return Regex.Replace(str, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
		}
	}
}
