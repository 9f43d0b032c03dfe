using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the host's own entry as a user would, with a fresh prefs file and a fixed seed.
    public sealed class Session
    {
        /// <summary>
        /// A new temp file per session keeps tests from sharing saved state.
        /// </summary>
        public readonly string prefs = Path.Combine(Path.GetTempPath(), "spacedefence-" + Path.GetRandomFileName());

        // A started game whose saved state then gets these KEY=VALUE entries.
        public Session(params string[] saved)
        {
            if (saved.Length > 0)
            {
                // A first run writes the defaults; the given entries then replace matching keys.
                Run("quit");
                List<string> lines = new List<string>(File.ReadAllLines(prefs));
                foreach (string entry in saved)
                {
                    // Matching on "KEY=" keeps HangarState_1 from removing HangarState_10.
                    lines.RemoveAll(l => l.StartsWith(entry.Split('=')[0] + "="));
                    lines.Add(entry);
                }
                File.WriteAllLines(prefs, lines);
            }
        }

        public string Run(string commands, params string[] options)
        {
            StringWriter output = new StringWriter();
            // Seed 1 makes random spawn offsets repeat, so exact positions can be asserted.
            List<string> args = new List<string> { "--prefs", prefs, "--seed", "1" };
            args.AddRange(options);
            Host.Program.Run(args.ToArray(), new StringReader(commands), output);
            return output.ToString();
        }

        public string Prefs()
        {
            // Throws until a Run has written the file.
            return File.ReadAllText(prefs);
        }
    }
}
