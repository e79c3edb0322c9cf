// Stand-in for Keyoti RapidSpell's RapidSpellChecker, the checker engine: it walks a text word by
// word and reports the words that are neither in the Hunspell dictionary (WeCantSpell.Hunspell
// over Debian's hunspell-en-us, path set by the appSettings key "SpellCheckDictionary") nor in
// the user dictionary file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WeCantSpell.Hunspell;

namespace Keyoti.RapidSpell
{
    public class RapidSpellChecker : ICheckerEngine
    {
        #region Members

        /// <summary>appSettings key naming the .dic file; its .aff file lies beside it.</summary>
        private const string DictionarySettingKey = "SpellCheckDictionary";
        private const string DefaultDictionaryFile = "/usr/share/hunspell/en_US.dic";

        // A word: letters, marks and digits, with apostrophes inside ("don't", "Mary’s").
        private static readonly Regex sm_wordPattern =
            new Regex(@"(?<![\p{L}\p{M}\p{Nd}])[\p{L}\p{M}\p{Nd}]+(?:['’][\p{L}\p{M}\p{Nd}]+)*");

        // Loaded once per dictionary file and user dictionary file, and shared by every checker.
        private static readonly Dictionary<string, WordList> sm_wordLists = new Dictionary<string, WordList>();
        private static readonly Dictionary<string, HashSet<string>> sm_userDictionaries = new Dictionary<string, HashSet<string>>();

        private string m_text = string.Empty;
        private int m_position;

        #endregion

        #region Properties

        /// <summary>
        /// File of the user's own words, one a line. Words in it are never reported, and AddWord
        /// appends to it.
        /// </summary>
        public string UserDictionaryFile { get; set; }

        #endregion

        #region ICheckerEngine

        public void Check(string text)
        {
            Check(text, 0);
        }

        public void Check(string text, int startPosition)
        {
            m_text = text ?? string.Empty;
            m_position = startPosition;
        }

        public virtual BadWord NextBadWord()
        {
            while (m_position < m_text.Length)
            {
                Match match = sm_wordPattern.Match(m_text, m_position);
                if (!match.Success)
                {
                    m_position = m_text.Length;
                    break;
                }

                m_position = match.Index + match.Length;
                if (!IsWordCorrect(match.Value))
                    return new BadWord(match.Value, match.Index, BadWord.REASON_SPELLING);
            }

            return null;
        }

        public List<string> FindSuggestions(string word)
        {
            return GetWordList().Suggest(word).ToList();
        }

        public void AddWord(string word)
        {
            HashSet<string> userWords = GetUserWords();
            lock (userWords)
            {
                if (!userWords.Add(word))
                    return;

                if (!string.IsNullOrEmpty(UserDictionaryFile))
                    File.AppendAllText(UserDictionaryFile, word + Environment.NewLine);
            }
        }

        #endregion

        #region Methods

        private bool IsWordCorrect(string word)
        {
            HashSet<string> userWords = GetUserWords();
            lock (userWords)
            {
                if (userWords.Contains(word))
                    return true;
            }

            return GetWordList().Check(word);
        }

        private static WordList GetWordList()
        {
            string dictionaryFile = ConfigurationManager.AppSettings[DictionarySettingKey];
            if (string.IsNullOrEmpty(dictionaryFile))
                dictionaryFile = DefaultDictionaryFile;

            lock (sm_wordLists)
            {
                WordList wordList;
                if (!sm_wordLists.TryGetValue(dictionaryFile, out wordList))
                {
                    wordList = WordList.CreateFromFiles(dictionaryFile, Path.ChangeExtension(dictionaryFile, ".aff"));
                    sm_wordLists.Add(dictionaryFile, wordList);
                }

                return wordList;
            }
        }

        private HashSet<string> GetUserWords()
        {
            string key = string.IsNullOrEmpty(UserDictionaryFile) ? string.Empty : Path.GetFullPath(UserDictionaryFile);

            lock (sm_userDictionaries)
            {
                HashSet<string> userWords;
                if (!sm_userDictionaries.TryGetValue(key, out userWords))
                {
                    userWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    if (key.Length > 0 && File.Exists(key))
                    {
                        foreach (string line in File.ReadAllLines(key))
                        {
                            if (line.Trim().Length > 0)
                                userWords.Add(line.Trim());
                        }
                    }
                    sm_userDictionaries.Add(key, userWords);
                }

                return userWords;
            }
        }

        #endregion
    }
}
