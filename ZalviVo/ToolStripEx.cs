/*
 * Extends ToolStrip so that an item's click runs from the mouse activation message itself. As a
 * result, clicking an item on an inactive window triggers the item and leaves the window
 * unactivated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZalviVo
{
    /// <summary>
    /// ToolStripクラスを拡張したプログラムです。
    /// </summary>
    public class ToolStripEx : ToolStrip
    {
        #region 定数

        public const int WM_MOUSEACTIVATE = 0x0021;	// マウスアクティブ化メッセージ

        #endregion

        #region 関数

        /// <summary>
        /// メッセージを処理します。
        /// </summary>
        /// <param name="m">Windowsメッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // マウスアクティブ化メッセージ
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                // Item bounds are in client coordinates, so each one is moved to screen
                // coordinates before being tested against Cursor.Position. The first item that
                // contains the cursor wins.
                foreach (ToolStripItem item in this.Items)
                {
                    Rectangle rct = item.Bounds;
                    rct.Location = this.PointToScreen(item.Bounds.Location);
                    if (rct.Contains(Cursor.Position))
                    {
                        item.PerformClick();
                        m.Result = (IntPtr)3;	// MA_NOACTIVATE
                        return;
                    }
                }
            }
            // Other messages, and activation clicks outside every item, get the normal ToolStrip
            // handling.
            base.WndProc(ref m);
        }

        #endregion
    }
}
