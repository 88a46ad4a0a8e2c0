/*
 * Keeps undo steps as a stack in a private temporary file. Each PutUndo call appends one batch of
 * tag and data pairs followed by the batch's byte length, and each GetUndo call reads the last
 * batch and cuts it off the file. Values are stored as their type name and ToString text and
 * rebuilt by Parse, so only strings and the listed primitive types survive the round trip.
 * DataPool gathers several PutUndo calls in memory and writes them as one batch when switched off.
 * DataLock makes PutUndo and Clear do nothing, while GetUndo still works. Any exception while
 * writing or reading disposes the file, after which every call does nothing and IsUndo is false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ZalviVo
{
    /// <summary>
    /// アンドゥー用データを扱うクラスです。
    /// </summary>
    public class UndoData
    {
        #region プロパティ

        /// <summary>アンドゥータグ。</summary>
        public object Tag { set; get; }

        /// <summary>アンドウー用データ。</summary>
        public object Data { set; get; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しいアンドゥークラスのインスタンスを初期化します。
        /// </summary>
        public UndoData() { }

        /// <summary>
        /// 新しいアンドゥークラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="tag">アンドゥータグ</param>
        /// <param name="data">アンドゥー用のデータ</param>
        public UndoData(object tag, object data)
        {
            Tag = tag;
            Data = data;
        }

        #endregion
    }

    /// <summary>
    /// アンドゥー作業用バイナリファイルを扱うクラスです。
    /// </summary>
    public class UndoWork : IDisposable
    {
        #region プロパティ

        /// <summary>作業用バイナリファイルストリーム。</summary>
        private FileStream m_fileStream;

        /// <summary>データプールを行うかどうか。</summary>
        private bool m_pool;

        /// <summary>アンドゥー用データリスト。</summary>
        private List<UndoData> m_listPool;

        /// <summary>アンドゥー用データが存在するかどうかです。</summary>
        public bool IsUndo
        {
            get
            {
                // A null stream makes the comparison false, so a disposed or never-opened instance
                // reports no undo data.
                return m_fileStream?.Length > 0;
            }
        }

        /// <summary>データのプールおよび読み書きのロックを設定します。</summary>
        public bool DataLock { set; get; }

        /// <summary>アンドゥー用データのプール状態を設定します。</summary>
        public bool DataPool
        {
            get { return m_pool; }
            set
            {
                // m_pool is cleared before the flush so that the PutUndo call below writes to the
                // file instead of pooling again. The pooled items become one batch, which a single
                // GetUndo returns together.
                m_pool = value;
                if (!value && m_listPool.Count > 0)
                {
                    PutUndo(m_listPool.ToArray());
                    m_listPool.Clear();
                }
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しいアンドゥー作業用ファイル読み書きクラスのインスタンスを初期化します。
        /// </summary>
        public UndoWork()
        {
            DataLock = false;
            m_pool = false;
            m_listPool = new List<UndoData>();
            try
            {
                // GetTempFileName creates an empty file, which is reopened with FileShare.None so
                // no other handle can open it while this instance holds it.
                m_fileStream = File.Open(Path.GetTempFileName(), FileMode.Open,
                    FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception)
            {
                // On failure m_fileStream stays null, so every later method returns early.
                Dispose();
            }
        }

        #endregion

        #region 関数

        /// <summary>
        /// 使用したリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Because the field is set to null at the end, a second Dispose returns here.
            if (m_fileStream == null) return;
            m_fileStream.Close();
            File.Delete(m_fileStream.Name);
            m_fileStream = null;
        }

        /// <summary>
        /// アンドゥー用データのひとつをバイナリファイルに書き込みます。
        /// </summary>
        /// <param name="data">書き込むアンドゥーデータ</param>
        public void PutUndo(UndoData data)
        {
            PutUndo(new UndoData[] { data });
        }

        /// <summary>
        /// アンドゥー用データの配列をバイナリファイルに状態を維持して書き込みます。
        /// </summary>
        /// <param name="arData">アンドゥー用データの配列</param>
        public void PutUndo(UndoData[] arData)
        {
            // The lock is checked before pooling, so data passed while DataLock is set is dropped
            // even in pool mode.
            if (m_fileStream == null || DataLock) return;
            if (m_pool)                          // 各ステージがプールを要求した場合
            {
                m_listPool.AddRange(arData);  // データを保持して、プールを抜ける
                return;
            }
            try
            {
                using (BinaryWriter writer = new BinaryWriter(m_fileStream, Encoding.Unicode, true))
                {
                    // top marks where this batch starts. The length written after the records lets
                    // GetUndo find that start by counting back from the end of the file.
                    long top = m_fileStream.Position;
                    Type type;
                    foreach (var data in arData)
                    {
                        // Tag and Data must not be null. GetType on null throws, and the catch
                        // then disposes the whole file.
                        type = data.Tag.GetType();
                        writer.Write(type.FullName);
                        writer.Write(data.Tag.ToString());
                        type = data.Data.GetType();
                        writer.Write(type.FullName);
                        writer.Write(data.Data.ToString());
                    }
                    // Example: records taking 40 bytes written from position 0 are followed by the
                    // long 40 in bytes 40 to 47, giving a 48-byte file.
                    writer.Write(m_fileStream.Position - top);
                }
            }
            catch (Exception) { Dispose(); }
        }

        /// <summary>
        /// アンドゥー用データをストリームから取り出します。 
        /// </summary>
        /// <returns>状態を維持したアンドゥー用データの配列</returns>
        public UndoData[] GetUndo()
        {
            if (m_fileStream == null) return null;
            try
            {
                List<UndoData> arReturn = new List<UndoData>();
                using (BinaryReader reader = new BinaryReader(m_fileStream, Encoding.Unicode, true))
                {
                    // Continuing the example, the 48-byte file has its length read at 40, its
                    // records start at 40 - 40 = 0, and the loop reads until position 40. On an
                    // empty file this position would be -8, which throws and disposes the file, so
                    // callers should check IsUndo first.
                    long nNextPosition = m_fileStream.Length - 8;
                    m_fileStream.Position = nNextPosition;
                    long top = reader.ReadInt64();
                    m_fileStream.Position = nNextPosition - top;
                    while (m_fileStream.Position < nNextPosition)
                    {
                        UndoData data = new UndoData();
                        string name, text;
                        name = reader.ReadString();
                        text = reader.ReadString();
                        // Type.GetType resolves the stored full name, and Parse returns null for
                        // any type it does not list.
                        data.Tag = Parse(Type.GetType(name), text);
                        name = reader.ReadString();
                        text = reader.ReadString();
                        data.Data = Parse(Type.GetType(name), text);
                        arReturn.Add(data);
                    }
                    // Truncating to the batch start removes both the records and their length, so
                    // the next GetUndo returns the batch before this one.
                    m_fileStream.SetLength(nNextPosition - top);
                }
                return arReturn.ToArray();
            }
            catch (Exception)
            {
                Dispose();
                return null;
            }
        }

        /// <summary>
        /// アンドゥー用ファイルの内容をクリアーします。
        /// </summary>
        public void Clear()
        {
            // Items pooled but not yet written stay in the list; only the file is emptied.
            if (DataLock) return;
            m_fileStream?.SetLength(0);
        }

        /// <summary>
        /// Turns stored ToString text back into a value of the given type with the matching Parse
        /// method. A string type returns the text itself, char needs exactly one character, and an
        /// unlisted or unresolved type returns null. Both ToString and these Parse calls use the
        /// current culture.
        /// </summary>
        private object Parse(Type type, string text)
        {
            if (type == typeof(string))
                return text;
            else if (type == typeof(short))
                return short.Parse(text);
            else if (type == typeof(int))
                return int.Parse(text);
            else if (type == typeof(long))
                return long.Parse(text);
            else if (type == typeof(ushort))
                return ushort.Parse(text);
            else if (type == typeof(uint))
                return uint.Parse(text);
            else if (type == typeof(ulong))
                return ulong.Parse(text);
            else if (type == typeof(float))
                return float.Parse(text);
            else if (type == typeof(double))
                return double.Parse(text);
            else if (type == typeof(decimal))
                return decimal.Parse(text);
            else if (type == typeof(byte))
                return byte.Parse(text);
            else if (type == typeof(char))
                return char.Parse(text);
            else if (type == typeof(bool))
                return bool.Parse(text);
            return null;
        }

        #endregion
    }
}
