using System;
using System.Globalization;
using System.Resources;

namespace Belnotro.Utils.UI.Messages
{
	/// <summary>
	/// Reads messages from a resource set where message X has its text under "MessageText.X" and
	/// its title under "MessageTitle.X".
	/// </summary>
	public static class BaseMessageHelper
	{
		/// <summary>
		/// Marks a line break in a message text resource.
		/// </summary>
		public const string NewLineTag = "<br>";

		public static UserMessage GetMessage(string resource, ResourceManager resources)
		{
			return new UserMessage(GetText(resource, resources), GetTitle(resource, resources));
		}

		/// <summary>
		/// The text is a format string: the parameters fill its {0}, {1}, ... after the new-line
		/// tags are expanded, so the parameters are never scanned for tags.
		/// </summary>
		public static UserMessage GetCompositeMessage(string resource, ResourceManager resources, params object[] parameters)
		{
			string text = String.Format(CultureInfo.CurrentCulture, GetText(resource, resources), parameters);
			return new UserMessage(text, GetTitle(resource, resources));
		}

		public static string GetTitle(string resource, ResourceManager resources)
		{
			return resources.GetString("MessageTitle." + resource);
		}

		/// <summary>
		/// Replaces each new-line tag with a line break.
		/// </summary>
		public static string ReplaceNewLineTaggedData(string text)
		{
			return text == null ? null : text.Replace(NewLineTag, Environment.NewLine);
		}

		private static string GetText(string resource, ResourceManager resources)
		{
			return ReplaceNewLineTaggedData(resources.GetString("MessageText." + resource));
		}
	}
}
