using System;
using System.Collections.Generic;
using System.Linq;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// The longest common subsequence of two sequences, found by dynamic programming.
    /// </summary>
    public class SequenceDistance<T> : ISequenceDistance<T>
    {
        public SequenceDistance(IEnumerable<T> source, IEnumerable<T> reference, Func<T, T, bool> equals)
        {
            var sourceList = source.ToList();
            var referenceList = reference.ToList();
            this.SourceSequence = sourceList;
            this.ReferenceSequence = referenceList;

            // lengths[i, j] is the length of the LCS of sourceList from i and referenceList from j.
            var lengths = new int[sourceList.Count + 1, referenceList.Count + 1];
            for (int i = sourceList.Count - 1; i >= 0; i--)
            {
                for (int j = referenceList.Count - 1; j >= 0; j--)
                {
                    lengths[i, j] = equals(sourceList[i], referenceList[j])
                        ? lengths[i + 1, j + 1] + 1
                        : Math.Max(lengths[i + 1, j], lengths[i, j + 1]);
                }
            }

            var lcs = new List<T>();
            for (int i = 0, j = 0; i < sourceList.Count && j < referenceList.Count;)
            {
                if (equals(sourceList[i], referenceList[j]))
                {
                    lcs.Add(sourceList[i]);
                    i++;
                    j++;
                }
                else if (lengths[i + 1, j] >= lengths[i, j + 1])
                {
                    i++;
                }
                else
                {
                    j++;
                }
            }

            this.Lcs = lcs;
        }

        /// <summary>
        /// The common elements as they stand in the source sequence.
        /// </summary>
        public IEnumerable<T> Lcs { get; private set; }

        public IEnumerable<T> SourceSequence { get; private set; }

        public IEnumerable<T> ReferenceSequence { get; private set; }
    }
}
