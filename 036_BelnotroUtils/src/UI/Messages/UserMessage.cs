namespace Belnotro.Utils.UI.Messages
{
	/// <summary>
	/// A message for the user: its text and the title of the box that shows it.
	/// </summary>
	public class UserMessage
	{
		public UserMessage(string text, string title)
		{
			Text = text;
			Title = title;
		}

		public string Text { get; private set; }

		public string Title { get; private set; }
	}
}
