using System;
using System.Globalization;
using System.Text;

namespace Belnotro.Utils
{
	public static class StringUtils
	{
		/// <summary>
		/// Number format for text that is always written and read US style ("1234.5"), whatever the
		/// user's culture.
		/// </summary>
		public static readonly NumberFormatInfo USNumberFormatInfo = CultureInfo.GetCultureInfo("en-US").NumberFormat;

		/// <summary>
		/// A valid string has at least one character that is not white space.
		/// </summary>
		public static bool isValidString(string value)
		{
			return value != null && value.Trim().Length > 0;
		}

		/// <summary>
		/// True when the text parses as a decimal in the current culture, as Convert.ToDecimal reads
		/// it.
		/// </summary>
		public static bool isNumericString(string value)
		{
			decimal result;
			return decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out result);
		}

		public static bool IsEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Makes a name safe for a published resource file: letters, digits, '.', '_' and '-' are
		/// kept, every other character becomes '_'. Example: "My Photo (1).png" gives
		/// "My_Photo__1_.png".
		/// </summary>
		public static string ConvertToCompliancy(string name)
		{
			StringBuilder compliant = new StringBuilder(name.Length);
			foreach (char c in name)
			{
				compliant.Append(IsCompliantChar(c) ? c : '_');
			}
			return compliant.ToString();
		}

		/// <summary>
		/// True when ConvertToCompliancy would leave the name unchanged.
		/// </summary>
		public static bool IsCompliantFileName(string name)
		{
			foreach (char c in name)
			{
				if (!IsCompliantChar(c))
					return false;
			}
			return true;
		}

		private static bool IsCompliantChar(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '_' || c == '-';
		}

		/// <summary>
		/// Upper-case Roman numerals with subtractive pairs, for example 4 gives "IV" and 1994 gives
		/// "MCMXCIV". Zero and negative numbers give an empty string.
		/// </summary>
		public static string ConvertToRoman(int number)
		{
			int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
			string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
			StringBuilder roman = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				while (number >= values[i])
				{
					roman.Append(numerals[i]);
					number -= values[i];
				}
			}
			return roman.ToString();
		}

		/// <summary>
		/// Splits an enum member's name into words, for example PageTransition gives "Page
		/// Transition".
		/// </summary>
		public static string FormatToHumanReadable(Enum value)
		{
			string name = value.ToString();
			StringBuilder readable = new StringBuilder(name.Length + 4);
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
					readable.Append(' ');
				readable.Append(name[i]);
			}
			return readable.ToString();
		}

		/// <summary>
		/// The exception's type, message and stack trace, followed by those of each inner exception.
		/// </summary>
		public static string AssembleException(Exception ex)
		{
			StringBuilder text = new StringBuilder();
			for (Exception e = ex; e != null; e = e.InnerException)
			{
				if (e != ex)
					text.AppendLine("Inner exception:");
				text.AppendLine(e.GetType().FullName + ": " + e.Message);
				text.AppendLine(e.StackTrace);
			}
			return text.ToString();
		}

		/// <summary>
		/// Writes AssembleException's text to the console, which the program shows in its console
		/// window.
		/// </summary>
		public static void PrintStackTrace(this Exception ex)
		{
			Console.WriteLine(AssembleException(ex));
		}
	}
}
