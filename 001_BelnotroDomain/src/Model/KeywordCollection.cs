using System;
using System.Collections.Generic;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// The keywords of a story, held as a comma separated list in the same way as a model's
    /// KeywordsAsString: loading splits on commas and trims, writing joins with ", ". Keywords
    /// are unique, ignoring case.
    /// </summary>
    public class KeywordCollection : List<string>
    {
        /// <summary>
        /// Replaces the keywords with those in the comma separated text.
        /// </summary>
        public void Load(string keywords)
        {
            this.Clear();
            foreach (string keyword in keywords.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                string trimmed = keyword.Trim();
                if (trimmed.Length > 0 && !this.Exists(v => v.Equals(trimmed, StringComparison.CurrentCultureIgnoreCase)))
                {
                    this.Add(trimmed);
                }
            }
        }

        public override string ToString()
        {
            return string.Join(", ", this.ToArray());
        }
    }
}
