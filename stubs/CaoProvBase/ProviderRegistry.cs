// Stand-in for the CAO engine's provider registration (COM local-server entries in the Windows
// registry). Here a provider's registration is one line of a plain text file:
// ProgId<TAB>assembly-qualified type name<TAB>description. The file is named by the environment
// variable CAO_PROVIDERS, else it is CaoProviders.txt in the user's application-data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ORiN2.ManagedCaoProvBase
{
    internal static class ProviderRegistry
    {
        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("CAO_PROVIDERS");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CaoProviders.txt");
                }
                return path;
            }
        }

        /// <summary>
        /// Writes the ProgId's line, replacing an earlier line of that ProgId.
        /// </summary>
        public static void Register(string progId, string typeName, string description)
        {
            string[] kept = ReadLines().Where(line => Field(line, 0) != progId).ToArray();
            Write(kept.Concat(new[] { string.Join("\t", progId, typeName, description) }));
        }

        /// <summary>
        /// Removes every line of that type.
        /// </summary>
        public static void Unregister(string typeName)
        {
            Write(ReadLines().Where(line => Field(line, 1) != typeName).ToArray());
        }

        private static string[] ReadLines()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0];
        }

        private static void Write(IEnumerable<string> lines)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllLines(FilePath, lines);
        }

        private static string Field(string line, int index)
        {
            string[] fields = line.Split('\t');
            return fields.Length > index ? fields[index] : null;
        }
    }
}
