// Stand-in for Crosstales Bad Word Filter (Crosstales.BWF.Manager): BadWordManager.Contains over a short built-in word list.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Crosstales.BWF.Manager {
    /// <summary>
    /// Finds bad words in a text: whole words only, ignoring case, from a short fixed list.
    /// </summary>
    public static class BadWordManager {
        private static readonly string[] Words = {
            "arse", "arsehole", "ass", "asshole", "bastard", "bitch", "bollocks", "bullshit", "cock",
            "crap", "cunt", "dick", "dickhead", "fuck", "fucker", "fucking", "motherfucker", "piss",
            "prick", "pussy", "shit", "slut", "twat", "wanker", "whore"
        };

        private static readonly HashSet<string> WordSet = new HashSet<string>(Words, StringComparer.OrdinalIgnoreCase);
        private static readonly Regex WordPattern = new Regex(@"\p{L}+", RegexOptions.CultureInvariant);

        /// <summary>True when text holds one of the bad words as a whole word (case ignored).</summary>
        public static bool Contains(string text) {
            if (string.IsNullOrEmpty(text)) {
                return false;
            }
            foreach (Match m in WordPattern.Matches(text)) {
                if (WordSet.Contains(m.Value)) {
                    return true;
                }
            }
            return false;
        }
    }
}
