/*
 * Parses dash-prefixed arguments into a map from option name to a list of values, and builds a
 * command-line string back from such a map. An instance is filled either by the args constructor
 * or by AddParam calls; HasParam, GetValueList and GetValue read the map, and CreateCommandLine
 * renders every stored pair. Values keep their insertion order per key, and a null value stands
 * for a bare flag when rendering.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Common
{
    public class CommandLine
    {
        /// <summary>
        /// Keyed by option name without its dash; the empty key collects arguments that come before
        /// any option.
        /// </summary>
        private Dictionary<string, List<String>> _ParamMap = null;

        public CommandLine()
        {
            _ParamMap = new Dictionary<string, List<string>>();
        }

        public CommandLine(string[] args):this()
        {
            ParseCommandLine(args);
        }

        /// <summary>
        /// Repeated names append rather than replace, so GetValueList returns every value in call
        /// order. A null value is stored as is and later rendered as a bare -name flag.
        /// </summary>
        public void AddParam(string paramName, string value)
        {
            if (!_ParamMap.ContainsKey(paramName))
            {
                _ParamMap.Add(paramName, new List<string>());
            }

            _ParamMap[paramName].Add(value);
        }

        public void AddParam(string paramName, int value)
        {
            AddParam(paramName, value.ToString());
        }

        public bool HasParam(string paramName)
        {
            return _ParamMap.ContainsKey(paramName);
        }

        /// <summary>
        /// Returns the stored list itself, so changes the caller makes show up in later reads; null
        /// when the name was never added.
        /// </summary>
        public List<string> GetValueList(string paramName)
        {
            if (HasParam(paramName))
            {
                return _ParamMap[paramName];
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Joins all values with single spaces, e.g. values a and b give "a b"; an absent name
        /// gives an empty string.
        /// </summary>
        public string GetValue(string paramName)
        {
            StringBuilder value = new StringBuilder();
            var lv = GetValueList(paramName);
            if (lv == null) { return value.ToString(); }
            foreach (string v in lv)
            {
                value.Append(v);
                value.Append(" ");
            }
            // Drops the trailing space left by the loop; skipped for an empty list so Remove never
            // runs on an empty builder.
            if (lv.Count > 0) { value.Remove(value.Length - 1, 1); }

            return value.ToString();
        }


        /// <summary>
        /// Writes each value as -key:value, separated by spaces. A value containing a space or
        /// double quote is wrapped in quotes with inner quotes backslash-escaped, e.g. key out and
        /// value a b give "-out:a b" in quotes. An empty key writes the bare value, and a null
        /// value writes -key alone.
        /// </summary>
        public string CreateCommandLine()
        {
            StringBuilder cmd = new StringBuilder();
            foreach (var pm in _ParamMap)
            {
                string key = pm.Key;
                foreach (string value in pm.Value)
                {
                    if (cmd.Length > 0) cmd.Append(" ");

                    if (value != null)
                    {
                        if (value.Contains(" ") | value.Contains("\""))
                        {
                            cmd.Append(key.Length > 0 ? "\"-" + key + ":" : "\"");
                            cmd.Append(value.Replace("\"", "\\\""));
                            cmd.Append("\"");
                        }
                        else
                        {
                            cmd.Append(key.Length > 0 ? "-" + key + ":" : "");
                            cmd.Append(value);
                        }
                    }
                    else
                    {
                        cmd.Append("-");
                        cmd.Append(key);
                    }
                }
            }

            return cmd.ToString();
        }

        /// <summary>
        /// A non-dash argument is filed under the most recent option, or under the empty key if
        /// none came yet; e.g. {"-frx:a.frx", "b.frx"} gives frx with a.frx and b.frx. A lone -s
        /// gives key s with an empty value.
        /// </summary>
        private void ParseCommandLine(string[] args) 
        {
            // Group 1 is the key after a leading dash up to the first space or colon; group 2 is
            // everything after the optional colon, e.g. "-frx:a:b.frx" gives key "frx" and value "a:b.frx".
            Regex r = new Regex(@"^-([^ :]+)(?::)?(.*)");

            string key = "";
            foreach (string v in args) 
            {
                string value = "";
                Match m = r.Match(v);
                if (m.Success)
                {
                    key = m.Groups[1].Value;
                    value = m.Groups[2].Value;
                }
                else {
                    value = v;
                }

                if (!_ParamMap.ContainsKey(key))
                {
                    _ParamMap.Add(key, new List<string>());
                }

                _ParamMap[key].Add(value);
            }
        }
        
    }
}
