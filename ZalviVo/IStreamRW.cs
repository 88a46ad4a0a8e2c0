using System;
using System.IO;

namespace ZalviVo
{
    /// <summary>
    /// シリアライズ拡張機能用
    /// </summary>
    public interface IStreamRW
    {
        /// <summary>
        /// インスタンスのシリアライズ出力
        /// </summary>
        void WriteStream(Stream stream);
        /// <summary>
        /// インスタンスのシリアライズ入力
        /// </summary>
        void ReadStream(Stream stream, Version version);
    }
}
