using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// The child nodes of an owner node, also found by name; the owner becomes each item's parent.
    /// </summary>
    [Serializable]
    public class CompilerProjectNodeCollection<T> : Collection<T> where T : CompilerProjectNode
    {
        private readonly CompilerProjectNode owner;

        public CompilerProjectNodeCollection(CompilerProjectNode owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The item of a name, or null; setting replaces the item of that name or adds one.
        /// </summary>
        public T this[string name]
        {
            get
            {
                return this.FirstOrDefault(item => item.Name == name);
            }

            set
            {
                var index = this.IndexOf(this[name]);
                if (index < 0)
                {
                    this.Add(value);
                }
                else
                {
                    this[index] = value;
                }
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, this.Own(item));
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, this.Own(item));
        }

        private T Own(T item)
        {
            return this.owner == null ? item : this.owner.Adopt(item);
        }
    }
}
