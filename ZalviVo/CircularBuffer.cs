/*
 * A fixed-capacity ring buffer. Items are addressed relative to a moving head index. Adding past
 * capacity silently drops the oldest item. Removing only advances the head, leaving the old item
 * in its slot until it is overwritten.
 */
namespace ZalviVo
{
    /// <summary>
    /// 固定長のリングバッファ
    /// 要素の格納先は再利用されるため、EraseFirstは要素を破棄しない
    /// </summary>
    public class CircularBuffer<T>
    {
        private readonly T[] m_items;
        private int m_head;

        /// <summary>格納数</summary>
        public int Count { get; private set; }

        /// <summary>格納できる最大数</summary>
        public int Available { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="capacity">格納できる最大数</param>
        public CircularBuffer(int capacity)
        {
            Available = capacity;
            m_items = new T[capacity + 1];   // 次に格納する位置[Count]も参照できる
            m_head = 0;
            Count = 0;
        }

        /// <summary>先頭からindex番目の要素</summary>
        public T this[int index]
        {
            // The index is taken modulo the slot count. With 4 slots and head 3, index 2 maps to
            // slot (3+2)%4 = 1.
            get { return m_items[(m_head + index) % m_items.Length]; }
            set { m_items[(m_head + index) % m_items.Length] = value; }
        }

        /// <summary>末尾に追加する 満杯の時は先頭を捨てる</summary>
        public void InsertLast(T item)
        {
            // When full, the oldest item is dropped first, so Count stays at Available after the
            // insert.
            if (Count >= Available) { EraseFirst(); }
            this[Count] = item;
            Count++;
        }

        /// <summary>先頭を取り除く</summary>
        public void EraseFirst()
        {
            if (Count <= 0) { return; }
            // The slot is not cleared, so references held there stay reachable until they are
            // overwritten.
            m_head = (m_head + 1) % m_items.Length;
            Count--;
        }
    }
}
