/*
 * Percent-escapes "+" and "&" in a string with one regex that matches either key and a dictionary
 * lookup for each match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class FastEscaper
{
    private readonly IDictionary<string, string> m_characterDictionary;
    private Regex m_regex;
    private MatchEvaluator m_eval;

    public FastEscaper()
    {
        m_characterDictionary = new Dictionary<string, string> { { "+", "%2b" }, { "&", "%26" } };
        // Keys are escaped because "+" is a regex quantifier; for example, "a+b&c" becomes
        // "a%2bb%26c".
        m_regex = new Regex(string.Join("|", m_characterDictionary.Keys.Select(k => Regex.Escape(k)).ToArray()));
        m_eval = match => m_characterDictionary[match.Value];
    }

    public string Escape(string input)
    {
        return m_regex.Replace(input, m_eval);
    }
}
