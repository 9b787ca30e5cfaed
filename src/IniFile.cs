/*
 * Finds one key's value in an INI-style text file by rereading every line on each Read and
 * remembering the latest bracketed section header; names match case-insensitively and the first
 * match wins.
 */
using System;
using System.IO;

class IniFile
{
     string Path;

     public IniFile(string IniPath)
     {
          Path = IniPath;
     }

     // Returns the value of Key under [Section], or "" where that section has no such key.
     public string Read(string Key, string Section)
     {
          string section = "";
          foreach (string line in File.ReadAllLines(Path))
          {
               string text = line.Trim();
               int equals = text.IndexOf('=');
               // Headers are tested first, so a bracketed line containing '=' counts as a section.
               if (text.StartsWith("[") && text.EndsWith("]"))
               {
                    section = text.Substring(1, text.Length - 2).Trim();
               }
               else if (equals > 0 && section.Equals(Section, StringComparison.OrdinalIgnoreCase)
                    && text.Substring(0, equals).Trim().Equals(Key, StringComparison.OrdinalIgnoreCase))
               {
                    // For " Port = 8=0 " the value is "8=0", split at the first '='.
                    return text.Substring(equals + 1).Trim();
               }
          }
          return "";
     }
}
