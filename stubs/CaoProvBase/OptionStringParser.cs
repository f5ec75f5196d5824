// Stand-in for the CAO provider utility library's option string parser. An option string is
// Key=Value pairs separated by commas; keys are trimmed and matched ignoring case, and a key
// written without "=" is present with an empty value.
using System;
using System.Collections.Generic;

namespace ORiN2.CAO.Provider.Utility
{
    public class OptionStringParser
    {
        private readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public OptionStringParser(string option)
        {
            foreach (string pair in (option ?? string.Empty).Split(','))
            {
                int equal = pair.IndexOf('=');
                string key = (equal < 0 ? pair : pair.Substring(0, equal)).Trim();
                if (key.Length > 0)
                {
                    this.options[key] = equal < 0 ? string.Empty : pair.Substring(equal + 1);
                }
            }
        }

        /// <summary>
        /// The key's value, or null for a key that is not there.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value;
                return this.options.TryGetValue(key, out value) ? value : null;
            }
        }

        public bool ContainsKey(string key)
        {
            return this.options.ContainsKey(key);
        }
    }
}
