/*
 * Builds drop-down choice menus. Each created item shows a text, keeps the value it stands for in
 * its Tag, and calls the caller's click handler. That handler is shared by all items of a parent,
 * so it must read the sender's Tag to learn which choice was made. Decimal-place items carry the
 * integer place count as their Tag. Enum items carry the enum value itself.
 */
using System;
using System.Windows.Forms;
using ZalviVo;

namespace IxlaZo
{
    /// <summary>
    /// 設定値を選ぶサブメニューを作成する
    /// 各サブメニューのTagに設定値を持たせ、クリックで親メニュー名の列に設定する
    /// </summary>
    public static class MenuAdd
    {
        /// <summary>小数点以下桁数 (0～CountPoint-1)</summary>
        public static void Format(ToolStripMenuItem parent, EventHandler click)
        {
            for (int point = 0; point < Program.CountPoint; point++)
            {
                // Each item shows zero in that many decimals in the current culture. For example,
                // point 2 shows "0.00" with the local separator, and its Tag holds the integer 2.
                Add(parent, 0d.ToString("F" + point), point, click);
            }
        }

        /// <summary>スイッチボックスの種類</summary>
        public static void SwitchBox(ToolStripMenuItem parent, EventHandler click)
        {
            AddEnum(parent, typeof(ZalviVo.StaticMeter.SwitchBox), click);
        }

        /// <summary>センサータイプ</summary>
        public static void StaticSensor(ToolStripMenuItem parent, EventHandler click)
        {
            AddEnum(parent, typeof(ZalviVo.StaticMeter.StaticSensor), click);
        }

        /// <summary>メジャーダイレクトタイプ</summary>
        public static void MajorMode(ToolStripMenuItem parent, EventHandler click)
        {
            AddEnum(parent, typeof(ZalviVo.StaticMeter.MajorMode), click);
        }

        /// <summary>インターバルの移行手段</summary>
        public static void IntervalType(ToolStripMenuItem parent, EventHandler click)
        {
            AddEnum(parent, typeof(ZalviVo.IntervalType), click);
        }

        /// <summary>表示文字を持つ列挙値をすべて追加する</summary>
        private static void AddEnum(ToolStripMenuItem parent, Type type, EventHandler click)
        {
            foreach (Enum value in Enum.GetValues(type))
            {
                string text = value.GetStringValue();
                // An enum member whose GetStringValue gives null or empty gets no item, so the
                // menu can hold fewer entries than the enum has members.
                if (!string.IsNullOrEmpty(text))
                {
                    Add(parent, text, value, click);
                }
            }
        }

        private static void Add(ToolStripMenuItem parent, string text, object tag, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Tag = tag;
            item.Click += click;
            parent.DropDownItems.Add(item);
        }
    }
}
