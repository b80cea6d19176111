namespace ProjectComparerTool
{
    using System;
    using System.Collections.Generic;
    using Syritia.ProjectCompare;

    /// <summary>
    /// Reads the additional hardware compare results another tool writes to
    /// "Hardware\AdditionalCompareResults.txc": plain text, one difference per non-empty line.
    /// A line starting with n tabs is an entry of the nearest line above it with n-1 tabs, e.g.
    /// "Module 2 changed" followed by "\tChannel 4: filter time changed".
    /// </summary>
    public static class AdditionalResultsParser
    {
        /// <summary>
        /// Returns a root without description holding the entries, or null when the text has no
        /// entries.
        /// </summary>
        public static EditScript Parse(string text)
        {
            var root = new EditScript { EditType = EditType.Update };
            // parents[n] is the last entry of depth n; the root has depth 0.
            var parents = new List<EditScript> { root };
            foreach (var line in text.Split('\n'))
            {
                var description = line.TrimStart('\t').TrimEnd();
                if (description.Length > 0)
                {
                    int depth = Math.Min(line.Length - line.TrimStart('\t').Length, parents.Count - 1);
                    var entry = new EditScript { EditType = EditType.Update, Description = description };
                    parents[depth].Add(entry);
                    parents.RemoveRange(depth + 1, parents.Count - depth - 1);
                    parents.Add(entry);
                }
            }

            return root.Count == 0 ? null : root;
        }
    }
}
