using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZalviVo
{
    /// <summary>
    /// A List&lt;T&gt; with cloning and binary stream support. Elements are cloned one by one when
    /// they can be, and the stream format is an Int32 count followed by each element written by
    /// itself. ListInt keeps the same format but writes raw Int32 values, and ListViewItemComparer
    /// sorts ListView items by the text of one column.
    /// </summary>
    public class ListEx<T> : List<T>, ICloneable, IStreamRW
    {
        public ListEx()
            : base()
        { }

        /// <summary>
        /// Fills the list with size new instances, so T needs a parameterless constructor; value
        /// types get their default value.
        /// </summary>
        public ListEx(int size)
        {
            this.Capacity = size;
            while (this.Count < size)
            {
                this.Add((T)Activator.CreateInstance(typeof(T)));
            }
        }

        public object Clone()
        {
            // Creates the runtime type, so a subclass such as ListInt clones into its own type.
            // Elements that implement ICloneable are cloned; the rest are assigned, which copies
            // value types and shares references.
            ListEx<T> list = (ListEx<T>)Activator.CreateInstance(GetType());

            foreach (T element in this)
            {
                list.Add(element is ICloneable cloneable ? (T)cloneable.Clone() : element);
            }

            return list;
        }

        public virtual void WriteStream(Stream stream)
        {
            using (var binWriter = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Count first, then each element writes itself to the same stream; the writer is
                // left open so it does not close the stream under the elements.
                binWriter.Write(Count);

                foreach (IStreamRW element in this.Cast<IStreamRW>())
                {
                    element.WriteStream(stream);
                }
            }
        }

        public virtual void ReadStream(Stream stream, Version version)
        {
            this.Clear();

            using (var binReader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                // The stored count is used as the loop bound. Each element is created with a
                // parameterless constructor and filled from the stream, so T must implement
                // IStreamRW.
                this.Capacity = binReader.ReadInt32();
                for (int i = 0; i < this.Capacity; ++i)
                {
                    IStreamRW element = Activator.CreateInstance(typeof(T)) as IStreamRW;
                    element.ReadStream(stream, version);
                    this.Add((T)element);
                }
            }
        }
    }

    public class ListInt : ListEx<int>
    {
        /// <summary>
        /// Int32 elements have no stream methods of their own, so they are written directly after
        /// the same count prefix.
        /// </summary>
        public override void WriteStream(Stream stream)
        {
            using (var binWriter = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                binWriter.Write(Count);
                for (int i = 0; i < Count; ++i)
                {
                    binWriter.Write(this[i]);
                }
            }
        }

        public override void ReadStream(Stream stream, Version version)
        {
            this.Clear();
            using (var binReader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                this.Capacity = binReader.ReadInt32();
                for (int i = 0; i < this.Capacity; ++i)
                {
                    this.Add(binReader.ReadInt32());
                }
            }
        }
    }

    /// <summary>
    /// ListViewの並び替え
    /// </summary>
    public class ListViewItemComparer : System.Collections.IComparer
    {
        private int _column;

        public ListViewItemComparer(int col)
        {
            _column = col;
        }
        public int Compare(object x, object y)
        {
            System.Windows.Forms.ListViewItem ix = (System.Windows.Forms.ListViewItem)x;
            System.Windows.Forms.ListViewItem iy = (System.Windows.Forms.ListViewItem)y;

            // The column index must exist in both items' SubItems. The comparison is
            // culture-sensitive and by text, so "10" sorts before "9".
            return string.Compare(ix.SubItems[_column].Text, iy.SubItems[_column].Text);
        }
    }
}
