using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using EvveNex.AnalyzeService;

namespace GarneVo.Utils.Profile
{
    /// <summary>
    /// Reads switches "/Name", "-Name", "/Name:value" from a command line into the properties of
    /// an object that carry CommandLineSwitchAttribute (name) or CommandLineAliasAttribute (alias);
    /// names are matched before aliases, without regard to case.
    /// </summary>
    public class Parser
    {
        private string _commandLine;
        private object _target;

        public Parser(string commandLine, object classForAutoAttributes)
        {
            _commandLine = commandLine;
            _target = classForAutoAttributes;
        }

        public void Parse()
        {
            foreach (Match m in Regex.Matches(_commandLine, "(?:^|\\s)[/-](?<name>[^\\s:\"]+)(?::(?:\"(?<value>[^\"]*)\"|(?<value>\\S*)))?"))
            {
                PropertyInfo property = find(m.Groups["name"].Value, false) ?? find(m.Groups["name"].Value, true);
                if (property == null)
                {
                    continue;
                }
                string value = m.Groups["value"].Success ? m.Groups["value"].Value : null;
                if (property.PropertyType == typeof(bool))
                {
                    property.SetValue(_target, true, null);
                }
                else if (value != null)
                {
                    property.SetValue(_target, Convert.ChangeType(value, property.PropertyType), null);
                }
            }
        }

        private PropertyInfo find(string name, bool byAlias)
        {
            foreach (PropertyInfo property in _target.GetType().GetProperties())
            {
                foreach (object attribute in property.GetCustomAttributes(false))
                {
                    string key = byAlias ? (attribute as CommandLineAliasAttribute)?.Alias : (attribute as CommandLineSwitchAttribute)?.Name;
                    if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return property;
                    }
                }
            }
            return null;
        }
    }
}
