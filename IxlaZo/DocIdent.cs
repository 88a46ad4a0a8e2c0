/*
 * Marks a settings sheet stream with this assembly's GUID on write and, on read, rejects a stream
 * whose GUID differs.
 */
using System;
using System.IO;
using System.Text;
using ZalviVo;

namespace IxlaZo
{
    /// <summary>
    /// 設定シートファイルの識別情報 (アプリケーションのGuid)
    /// </summary>
    public class DocIdent : ICloneable, IStreamRW
    {
        public object Clone()
        {
            return MemberwiseClone();
        }

        public void WriteStream(Stream stream)
        {
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode, true))
            {
                // Written as a length-prefixed UTF-16 string; the writer leaves the stream open so
                // the caller can continue writing.
                writer.Write(Function.AssemblyGuid().ToString());
            }
        }

        /// <summary>
        /// 他のアプリケーションのファイルは読み込まない
        /// </summary>
        public void ReadStream(Stream stream, Version version)
        {
            using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                // A malformed GUID string makes the Guid constructor throw a FormatException
                // instead.
                if (new Guid(reader.ReadString()) != Function.AssemblyGuid())
                {
                    throw new InvalidDataException(Properties.Resources.ErrFileOpen);
                }
            }
        }
    }
}
