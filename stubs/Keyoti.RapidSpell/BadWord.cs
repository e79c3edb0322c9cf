// Stand-in for Keyoti RapidSpell's BadWord: one word the checker found wrong, with where it lies
// in the checked text.
namespace Keyoti.RapidSpell
{
    /// <summary>
    /// A word the checker engine reports, with its place in the checked text.
    /// </summary>
    public class BadWord
    {
        /// <summary>The word is not in the dictionary nor in the user dictionary.</summary>
        public const int REASON_SPELLING = 0;

        public BadWord(string word, int startPosition, int reason)
        {
            Word = word;
            StartPosition = startPosition;
            Reason = reason;
        }

        /// <summary>The word as it stands in the text.</summary>
        public string Word { get; private set; }

        /// <summary>Index of the word's first character in the checked text.</summary>
        public int StartPosition { get; private set; }

        /// <summary>Index just past the word's last character.</summary>
        public int EndPosition { get { return StartPosition + Word.Length; } }

        public int Reason { get; private set; }
    }
}
