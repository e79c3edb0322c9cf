using System.IO;
using Belnotro.UIComponents.View.CustomControls;
using Keyoti.RapidSpell;
using Xunit;

namespace Belnotro.UIComponents.Tests
{
    public class SpellCheckTests
    {
        [Fact]
        public void DialogChecker_ReportsMisspellingWithSuggestionsUntilAddedToUserDictionary()
        {
            string userDictionary = Path.GetTempFileName();
            try
            {
                // A fresh temporary user dictionary keeps words added here from lasting past the
                // test.
                RapidSpellCheckManager.Instance.UserDictionaryFile = userDictionary;
                CustomRapidSpellChecker checker = (CustomRapidSpellChecker)RapidSpellCheckManager.Instance.RapidSpellDialog.CheckerEngine;

                checker.Check("The fox jumpd over the dog.");
                BadWord badWord = checker.NextBadWord();
                Assert.Equal("jumpd", badWord.Word);
                Assert.Contains("jumped", checker.FindSuggestions(badWord.Word));
                // The sentence holds one misspelling, so the second call returns null.
                Assert.Null(checker.NextBadWord());

                // AddWord writes the word to the user dictionary, and the next check accepts it.
                checker.AddWord("jumpd");
                checker.Check("The fox jumpd over the dog.");
                Assert.Null(checker.NextBadWord());
                Assert.Contains("jumpd", File.ReadAllText(userDictionary));
            }
            finally
            {
                File.Delete(userDictionary);
            }
        }

        [Fact]
        public void NextBadWord_SkipsWordsWhoseBadWordFoundIsCancelled()
        {
            CustomRapidSpellChecker checker = new CustomRapidSpellChecker();
            int found = 0;
            // Only the first BadWordFound is cancelled, so "quikc" is skipped and "jumpd" is
            // returned.
            checker.BadWordFound += (sender, e) => e.Cancel = found++ == 0;

            checker.Check("The quikc fox jumpd.");

            Assert.Equal("jumpd", checker.NextBadWord().Word);
            Assert.Null(checker.NextBadWord());
        }
    }
}
