/*
 * Immutable event data for a measurement update: all three values are fixed at construction and
 * read-only, so every handler sees the same document and step range.
 */
using System;

namespace IxlaZo
{
    /// <summary>
    /// 計測データ更新のイベント引数
    /// </summary>
    public class MeasureEventArgs : EventArgs
    {
        /// <summary>計測した設定ドキュメント</summary>
        public DocumentSetting Document { get; }
        /// <summary>更新した先頭ステップのインデックス</summary>
        public int DataIndex { get; }
        /// <summary>更新したステップ数</summary>
        public int DataCount { get; }

        public MeasureEventArgs(DocumentSetting document, int dataIndex, int dataCount)
        {
            Document = document;
            DataIndex = dataIndex;
            DataCount = dataCount;
        }
    }
}
