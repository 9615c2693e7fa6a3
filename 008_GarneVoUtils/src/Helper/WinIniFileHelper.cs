/*
 * Every call reads the whole file into a list of lines and finds the key by scanning section
 * headers; a change then writes all the lines back, so nothing is cached between calls. Section
 * and key names match ignoring case and surrounding spaces, and lines before the first header
 * belong to no section.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GarneVo.Utils.Helper
{
    /// <summary>
    /// Reads and writes "key=value" lines of one [section] in an INI file. A missing file or key
    /// reads as the default; a write creates the file and the section.
    /// </summary>
    public class WinIniFileHelper
    {
        private readonly string fileName;

        public WinIniFileHelper(string fileName, string section)
        {
            this.fileName = fileName;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            // The value is everything after the first '=', untrimmed: "x = 1" reads as " 1" and
            // "a=b=c" as "b=c".
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1);
        }

        public void WriteString(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                // A new key goes at the end of its section, before the next header line: [a], x=1,
                // [b] with y=2 becomes [a], x=1, y=2, [b]. A missing section is appended at the
                // end of the file.
                int start = lines.FindIndex(l => IsSection(l, section));
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = start + 1;
                while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                {
                    end++;
                }
                lines.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(fileName, lines);
        }

        public void DeleteKey(string section, string key)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            // Only the first matching line is removed, and nothing is written when the key is
            // absent, so a missing file stays missing.
            if (index >= 0)
            {
                lines.RemoveAt(index);
                File.WriteAllLines(fileName, lines);
            }
        }

        private List<string> ReadLines()
        {
            return File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName)) : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // Every header line resets the state, so a key under any later section never
                // matches.
                if (line.StartsWith("["))
                {
                    inSection = IsSection(line, section);
                }
                else if (inSection && line.Contains("=")
                    && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
