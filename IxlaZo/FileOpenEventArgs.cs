/*
 * Carries the path of a file to open with an event.
 */
using System;

namespace IxlaZo
{
    /// <summary>
    /// ファイルを開く要求のイベント引数
    /// </summary>
    public class FileOpenEventArgs : EventArgs
    {
        /// <summary>開くファイルのパス</summary>
        public string FilePath { get; }

        public FileOpenEventArgs(string filePath)
        {
            FilePath = filePath;
        }
    }
}
