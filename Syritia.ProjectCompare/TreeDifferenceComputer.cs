using System;
using System.Collections.Generic;
using System.Linq;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Computes the edits that turn a source tree into a reference tree. The two roots are a pair.
    /// The children of a pair match by name and type first, then by similarity (a rename). Nodes
    /// left over on both sides that match by name and type under other parents are moves, the rest
    /// deletes and inserts; of an unmatched subtree only its top node is reported. A pair whose
    /// similarity has a Content below 1 is updated, a pair out of its siblings' order aligned.
    /// Parent arguments name the node's place in the reference: OnInsertNode(reference node,
    /// reference parent, index there), OnMoveNode(source node, source parent, reference parent,
    /// index there), OnAlignNode(source node, reference parent, source index, reference index).
    /// </summary>
    public class TreeDifferenceComputer<T> : ITreeDifferenceComputer<T>
    {
        public TreeDifferenceComputer(ITreeNodeAccessor<T> accessor)
        {
            this.Accessor = accessor;
        }

        public ITreeNodeAccessor<T> Accessor { get; private set; }

        public void Compute(T source, T reference, IComputationCallback<T> callback)
        {
            var deleted = new List<Unmatched>();
            var inserted = new List<Unmatched>();
            if (this.Accessor.AccessName(source) != this.Accessor.AccessName(reference))
            {
                callback.OnRenameNode(source, reference);
            }

            this.comparePair(source, reference, callback, deleted, inserted);

            // The subtree of a move can leave nodes over in turn, so moves are searched until no
            // more are found.
            bool moved = true;
            while (moved)
            {
                moved = false;
                foreach (var delete in deleted.ToList())
                {
                    var insert = inserted.FirstOrDefault(i => this.isSameNameAndType(delete.Node, i.Node));
                    if (insert != null)
                    {
                        deleted.Remove(delete);
                        inserted.Remove(insert);
                        callback.OnMoveNode(delete.Node, delete.Parent, insert.Parent, insert.Position);
                        this.comparePair(delete.Node, insert.Node, callback, deleted, inserted);
                        moved = true;
                    }
                }
            }

            deleted.ForEach(d => callback.OnDeleteNode(d.Node));
            inserted.ForEach(i => callback.OnInsertNode(i.Node, i.Parent, i.Position));
        }

        private void comparePair(T source, T reference, IComputationCallback<T> callback, List<Unmatched> deleted, List<Unmatched> inserted)
        {
            if (this.similarity(source, reference).Content < 1)
            {
                callback.OnUpdateNode(source, reference);
            }

            var sourceChildren = this.Accessor.AccessChildren(source).ToList();
            var referenceChildren = this.Accessor.AccessChildren(reference).ToList();

            // matches[i] is the index of the reference child paired with source child i, or -1.
            var taken = new bool[referenceChildren.Count];
            var matches = sourceChildren.Select(s => this.take(referenceChildren, taken, r => this.isSameNameAndType(s, r))).ToArray();
            var renamed = new bool[sourceChildren.Count];
            for (int i = 0; i < sourceChildren.Count; i++)
            {
                if (matches[i] < 0)
                {
                    matches[i] = this.takeMostSimilar(sourceChildren[i], referenceChildren, taken);
                    renamed[i] = matches[i] >= 0;
                }
            }

            // Pairs off the longest run that keeps the reference order are aligned.
            var order = matches.Where(j => j >= 0).ToList();
            var inOrder = new HashSet<int>(new SequenceDistance<int>(order, order.OrderBy(j => j), (a, b) => a == b).Lcs);
            for (int i = 0; i < sourceChildren.Count; i++)
            {
                if (matches[i] < 0)
                {
                    deleted.Add(new Unmatched(sourceChildren[i], source, i));
                    continue;
                }

                var match = referenceChildren[matches[i]];
                if (renamed[i])
                {
                    callback.OnRenameNode(sourceChildren[i], match);
                }

                if (!inOrder.Contains(matches[i]))
                {
                    callback.OnAlignNode(sourceChildren[i], reference, i, matches[i]);
                }

                this.comparePair(sourceChildren[i], match, callback, deleted, inserted);
            }

            for (int j = 0; j < referenceChildren.Count; j++)
            {
                if (!taken[j])
                {
                    inserted.Add(new Unmatched(referenceChildren[j], reference, j));
                }
            }
        }

        private int take(List<T> candidates, bool[] taken, Func<T, bool> predicate)
        {
            for (int j = 0; j < candidates.Count; j++)
            {
                if (!taken[j] && predicate(candidates[j]))
                {
                    taken[j] = true;
                    return j;
                }
            }

            return -1;
        }

        /// <summary>
        /// The free candidate of the same type whose similarity the accessor accepts and that has
        /// the highest Content plus Children, or -1.
        /// </summary>
        private int takeMostSimilar(T node, List<T> candidates, bool[] taken)
        {
            int best = -1;
            float bestRate = 0;
            for (int j = 0; j < candidates.Count; j++)
            {
                if (!taken[j] && this.Accessor.AccessType(node) == this.Accessor.AccessType(candidates[j]))
                {
                    var similarity = this.similarity(node, candidates[j]);
                    if (this.Accessor.VerifySimilarity(similarity) && (best < 0 || similarity.Content + similarity.Children > bestRate))
                    {
                        best = j;
                        bestRate = similarity.Content + similarity.Children;
                    }
                }
            }

            if (best >= 0)
            {
                taken[best] = true;
            }

            return best;
        }

        private Similarity similarity(T source, T reference)
        {
            return this.Accessor.CalculateSimilarity(source, reference, () => this.childMatchRate(source, reference));
        }

        /// <summary>
        /// Twice the number of nodes below the pair that match by name and type, level by level,
        /// over the number of nodes below both; 1 when neither has children.
        /// </summary>
        private float childMatchRate(T source, T reference)
        {
            int total = this.countDescendants(source) + this.countDescendants(reference);
            return total == 0 ? 1f : 2f * this.countMatches(source, reference) / total;
        }

        private int countMatches(T source, T reference)
        {
            var referenceChildren = this.Accessor.AccessChildren(reference).ToList();
            var taken = new bool[referenceChildren.Count];
            int count = 0;
            foreach (var child in this.Accessor.AccessChildren(source))
            {
                int match = this.take(referenceChildren, taken, r => this.isSameNameAndType(child, r));
                if (match >= 0)
                {
                    count += 1 + this.countMatches(child, referenceChildren[match]);
                }
            }

            return count;
        }

        private int countDescendants(T node)
        {
            return this.Accessor.AccessChildren(node).Sum(c => 1 + this.countDescendants(c));
        }

        private bool isSameNameAndType(T source, T reference)
        {
            return this.Accessor.AccessName(source) == this.Accessor.AccessName(reference)
                && this.Accessor.AccessType(source) == this.Accessor.AccessType(reference);
        }

        /// <summary>
        /// A node without a partner, its parent and its index there.
        /// </summary>
        private class Unmatched
        {
            public Unmatched(T node, T parent, int position)
            {
                this.Node = node;
                this.Parent = parent;
                this.Position = position;
            }

            public T Node { get; private set; }

            public T Parent { get; private set; }

            public int Position { get; private set; }
        }
    }
}
