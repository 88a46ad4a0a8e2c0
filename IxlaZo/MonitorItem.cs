using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// 計測パネルの監視項目(名称・値・単位の表示行)
    /// </summary>
    public class MonitorItem
    {
        /// <summary>チャンネル情報</summary>
        public ChStatic chInfo;
        /// <summary>アラーム中か</summary>
        public bool alarm;

        /// <summary>表示値</summary>
        public object Value { get; set; }
        /// <summary>名称</summary>
        public string Name => chInfo.Name;
        /// <summary>単位</summary>
        public string Unit => chInfo.Unit;
    }
}
