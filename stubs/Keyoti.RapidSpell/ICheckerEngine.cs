// Stand-in for Keyoti RapidSpell's ICheckerEngine: what the spelling dialog and the program ask of
// a checker (RapidSpellChecker implements it).
using System.Collections.Generic;

namespace Keyoti.RapidSpell
{
    public interface ICheckerEngine
    {
        /// <summary>Sets the text to check; NextBadWord then walks it from the start.</summary>
        void Check(string text);

        /// <summary>Sets the text to check; NextBadWord then walks it from startPosition.</summary>
        void Check(string text, int startPosition);

        /// <summary>The next bad word in the text, or null at the end of the text.</summary>
        BadWord NextBadWord();

        /// <summary>Words to offer in place of the given one, best first.</summary>
        List<string> FindSuggestions(string word);

        /// <summary>Adds the word to the user dictionary, so it is no longer reported.</summary>
        void AddWord(string word);
    }
}
