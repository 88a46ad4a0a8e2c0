/*
 * Provides the settings page where the user picks the measuring instrument's connection interface
 * and edits its LAN or serial parameters, writing each change straight into the shared settings
 * document. Load fills the drop-down lists and then calls UpdateDocument, which copies document
 * values into the controls and calls LayoutIFParam to show only the rows for the chosen interface.
 * Each edit handler first compares the new value with the document and returns if it is unchanged.
 * Otherwise it saves the old value in m_undo under a string tag, clears m_redo, stores the new
 * value and calls Document.ModifyEnd. DoUndo and DoRedo pass tagged entries through _DoUndo, which
 * applies them and returns the values they replaced, so the two stacks feed each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using ZalviVo;
using IxlaZo.Properties;

namespace IxlaZo
{
    /// <summary>
    /// インターフェース設定画面クラス
    /// </summary>
    public class ViewInterface : UserControl, IView, IEdit
    {
        /// <summary>設定ドキュメント</summary>
        public DocumentSetting Document = null;
        /// <summary>アンドゥ用データ</summary>
        private UndoWork m_undo = null;
        /// <summary>リドゥ用データ</summary>
        private UndoWork m_redo = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        public ViewInterface(MdiSheetSetting parent)
        {
            // The designer controls must exist before Load or UpdateDocument touch them. The two
            // undo stacks are created here and released in ViewInterface_Disposed.
            InitializeComponent();

            // 画面クローズ時の処理
            this.Disposed += new EventHandler(this.ViewInterface_Disposed);
            // ドキュメント
            Document = parent.Document;
            // アンドゥワークを生成
            m_undo = new UndoWork();
            // リドゥワークを生成
            m_redo = new UndoWork();
        }
        /// <summary>
        /// 画面クローズ時前処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        void ViewInterface_Disposed(object sender, EventArgs e)
        {   
            // アンドゥワーク
            if (m_undo != null) m_undo.Dispose(); 
            // リドゥワーク
            if (m_redo != null) m_redo.Dispose();
        }
        /// <summary>
        /// インターフェース設定画面ロードイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void ViewInterface_Load(object sender, EventArgs e)
        {
            // *** 測定器 ***
            foreach (ZalviVo.StaticMeter.MeterType type in Enum.GetValues(typeof(ZalviVo.StaticMeter.MeterType)))
            {
                // The instrument list is display only: it is disabled right after filling, and
                // UpdateDocument always selects the Static entry.
                cmbUseMeter.Items.Add(type.GetStringValue());
            }
            cmbUseMeter.Enabled = false;

            // *** インターフェース ***
            foreach (InterfaceType type in Enum.GetValues(typeof(InterfaceType)))
            {
                cmbInterface.Items.Add(type.GetStringValue());
            }
            // The RS232C text is removed from the choices, so the user can only commit LAN or USB
            // here. UpdateDocument sets SelectedItem from the same GetStringValue texts, so the
            // list texts and the enum texts must stay identical.
            cmbInterface.Items.Remove(InterfaceType.RS232C.GetStringValue());

            // *** シリアルポート ***
            for (int loop = 1; loop <= 8; loop++)
            {
                // This fills COM1 to COM8 in order, so item index i is port COM(i+1).
                // cmbRsPort_SelectionChangeCommitted relies on that order to rebuild the name.
                cmbRsPort.Items.Add($"COM{loop}");
            }

            // *** ボーレート ***
            object[] arBaudRate = { 4800, 9600, 19200, 38400, 115200, 230400, 460800, 921600 };
            // Rates are added as boxed ints, so selection works by int equality with RsBaudRate. A
            // stored rate missing from this list, such as 57600, matches no item and leaves the
            // box blank.
            cmbBaudRate.Items.AddRange(arBaudRate);

            // *** パリティ ***
            object[] arParity =
            {
                Parity.None, Parity.Odd, Parity.Even
            };
            // The items are Parity enum values, so UpdateDocument can select RsParity directly and
            // the handler can cast SelectedItem back to Parity.
            cmbParity.Items.AddRange(arParity);

            // *** データビット ***
            object[] arDataBits = { 7, 8 };
            // Data bits are boxed ints, so only a stored value of 7 or 8 finds a matching item.
            cmbDataBits.Items.AddRange(arDataBits);

            // *** ストップビット ***
            object[] arStopBits = { 1, 2 };
            // The boxed ints 1 and 2 equal the numeric values of StopBits.One and StopBits.Two.
            // UpdateDocument selects by (int)RsStopBits, and the handler casts the item back to
            // StopBits.
            cmbStopBits.Items.AddRange(arStopBits);

            // *** ハンドシェイク ***
            object[] arHandshake =
            {
                "XON/XOFF", Resources.StrHardware
            };
            // Item order encodes the Handshake value as index + 1: index 0 is XOnXOff (1) and
            // index 1 is RequestToSend (2). A stored Handshake.None (0) gives index -1, which
            // leaves the box with no selection.
            cmbHandshake.Items.AddRange(arHandshake);

            // This must run after every list is filled, because it selects existing items by
            // value. It also lays out the parameter rows for the first time.
            UpdateDocument();
        }
        /// <summary>
        /// 画面を更新
        /// </summary>
        public void UpdateDocument()
        {
            // *** 測定器 ***
            cmbUseMeter.SelectedItem = ZalviVo.StaticMeter.MeterType.Static.GetStringValue();

            // *** インターフェース ***
            cmbInterface.SelectedItem = Document.Meter.IFType.GetStringValue();
            // The layout reads cmbInterface.SelectedItem, so it has to come after the interface
            // selection above. For USB, or when no list item matches, only the first two rows stay
            // visible.
            LayoutIFParam();

            // *** 接続デバイス ***
            // IPアドレス
            txtIPAddress.Text = Document.Meter.IFParam.LanHost;
            // ポート番号
            txtLanPort.Text = Document.Meter.IFParam.LanPort.ToString();

            // ポート番号名称
            cmbRsPort.SelectedItem = Document.Meter.IFParam.RsPortName;
            // ボーレート
            cmbBaudRate.SelectedItem = Document.Meter.IFParam.RsBaudRate;
            // パリティ
            cmbParity.SelectedItem = Document.Meter.IFParam.RsParity;
            // データビット
            cmbDataBits.SelectedItem = Document.Meter.IFParam.RsDataBits;
            // ストップビット
            cmbStopBits.SelectedItem = (int)Document.Meter.IFParam.RsStopBits;
            // ハンドシェイク
            cmbHandshake.SelectedIndex = ((int)Document.Meter.IFParam.RsHandshake - 1);
        }
        /// <summary>
        /// 接続デバイスパラメータの画面配置
        /// </summary>
        private void LayoutIFParam()
        {
            // 全パネルを非表示にする

            // LANポート
            Control[] arLabelLan =
            {
                labIPAddress, labLanPort
            };
            // Labels and inputs are paired by array index: arLabelLan[i] sits in column 0 and
            // arInputLan[i] in column 1 of the same row.
            Control[] arInputLan =
            {
                txtIPAddress, txtLanPort
            };
            // シリアルポート
            Control[] arLabelRs =
            {
                labRsPort, labBaudRate, labParity, labDataBits, labStopBits, labHandshake
            };
            // The six serial rows follow the same index pairing as the LAN arrays and fill table
            // rows 2 to 7. That uses every one of the eight rows layoutMeter defines.
            Control[] arInputRs =
            {
                cmbRsPort, cmbBaudRate, cmbParity, cmbDataBits, cmbStopBits, cmbHandshake
            };

            // All four groups are taken out of the table and hidden before one group is added
            // back. That way a row left over from the previous interface never stays on screen.
            foreach (Control control in arLabelLan)
            {
                layoutMeter.Controls.Remove(control);
                control.Visible = false;
            }
            foreach (Control control in arInputLan)
            {
                layoutMeter.Controls.Remove(control);
                control.Visible = false;
            }
            foreach (Control control in arLabelRs)
            {
                layoutMeter.Controls.Remove(control);
                control.Visible = false;
            }
            foreach (Control control in arInputRs)
            {
                layoutMeter.Controls.Remove(control);
                control.Visible = false;
            }

            // Rows 0 and 1 hold the instrument and interface selectors, so parameter rows start at
            // row 2. With LAN chosen, the IP address goes in row 2 and the port in row 3.
            if ((string)cmbInterface.SelectedItem == InterfaceType.LAN.GetStringValue())
            {
                for (int loop = 0; loop < arLabelLan.Length; loop++)
                {
                    layoutMeter.Controls.Add(arLabelLan[loop], 0, 2 + loop);
                    layoutMeter.Controls.Add(arInputLan[loop], 1, 2 + loop);
                    arLabelLan[loop].Visible = true;
                    arInputLan[loop].Visible = true;
                }
            }
            else if ((string)cmbInterface.SelectedItem == InterfaceType.RS232C.GetStringValue())
            {
                // With the RS232C text selected, port, baud rate, parity, data bits, stop bits and
                // handshake fill rows 2 to 7 in that order.
                for (int loop = 0; loop < arLabelRs.Length; loop++)
                {
                    layoutMeter.Controls.Add(arLabelRs[loop], 0, 2 + loop);
                    layoutMeter.Controls.Add(arInputRs[loop], 1, 2 + loop);
                    arLabelRs[loop].Visible = true;
                    arInputRs[loop].Visible = true;
                }
            }
        }

        /// <summary>
        /// [インターフェース]にて、選択項目が変更された時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbInterface_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // *** インターフェース ***
            InterfaceType ifType = InterfaceType.LAN;
            // Any text other than the RS232C or USB texts, including the LAN text, maps to LAN
            // through the default above.
            if ((string)cmbInterface.SelectedItem == InterfaceType.RS232C.GetStringValue()) ifType = InterfaceType.RS232C;
            else if ((string)cmbInterface.SelectedItem == InterfaceType.USB.GetStringValue()) ifType = InterfaceType.USB;

            // 設定値に変更があるか
            if (ifType == Document.Meter.IFType) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("IFType", (short)Document.Meter.IFType));
            // Any new edit makes the redo history invalid, so it is discarded after the undo entry
            // is pushed. Every edit handler below follows this order.
            m_redo.Clear();   // リドゥ情報を廃棄

            // *** 更新 ***
            Document.Meter.IFType = ifType;
            // *** 編集終了処理 ***
            Document.ModifyEnd();

            // *** 画面の再配置 ***
            LayoutIFParam();
        }

        /// <summary>
        /// [IPアドレス にて入力後にフォーカスが失われた時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void txtIPAddress_Leave(object sender, EventArgs e)
        {
            // テキストに変化がない場合は終了
            if (txtIPAddress.Text == Document.Meter.IFParam.LanHost) return;
            // IPアドレスチェック
            if (Function.IsSafeIPText(txtIPAddress.Text))
            {
                // *** データを保存 ***
                m_undo.PutUndo(new UndoData("LanHost", Document.Meter.IFParam.LanHost));
                // The undo entry holds the previous host, so undoing restores it. The new value
                // only reaches the document if IsSafeIPText accepts the text. Rejected text is
                // replaced by the stored host.
                m_redo.Clear();   // リドゥ情報を廃棄

                // *** 値設定 ***
                Document.Meter.IFParam.LanHost = txtIPAddress.Text;
                // *** 編集終了処理 ***
                Document.ModifyEnd();
            }
            else txtIPAddress.Text = Document.Meter.IFParam.LanHost;
        }

        /// <summary>
        /// [ポート番号] にて入力後にフォーカスが失われた時に発生するイベント
        ///    (LANポート)
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void txtLanPort_Leave(object sender, EventArgs e)
        {
            // The try wraps the whole update, so any exception, not only a parse failure, ends in
            // the catch and restores the text box.
            try
            {
                // Text that int.Parse rejects (empty, non-numeric, or beyond the Int32 range)
                // throws before anything is recorded.
                int port = int.Parse(txtLanPort.Text);
                // Returning from inside the try skips the undo entry and ModifyEnd when the number
                // equals the stored port. Text such as " 80" with the stored port 80 also returns
                // here.
                if (port == Document.Meter.IFParam.LanPort) return;

                // *** データを保存 ***
                m_undo.PutUndo(new UndoData("LanPort", Document.Meter.IFParam.LanPort));
                m_redo.Clear();   // リドゥ情報を廃棄

                // *** 値を更新 ***
                Document.Meter.IFParam.LanPort = port;
                // *** 編集終了処理 ***
                Document.ModifyEnd();
            }
            catch (Exception)
            {
                // This puts back the stored port, so the box never keeps text that was not saved.
                txtLanPort.Text = Document.Meter.IFParam.LanPort.ToString();
                return;
            }
        }

        /// <summary>
        /// [ポート番号]にて、選択項目が変更された時に発生するイベント
        ///    (RSポート)
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbRsPort_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The name comes from the index instead of the item text. Choosing the third entry
            // gives SelectedIndex 2 and the name COM3.
            string port = $"COM{cmbRsPort.SelectedIndex + 1}";

            // 設定値に変更があるか
            if (port == Document.Meter.IFParam.RsPortName) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("RsPortName", Document.Meter.IFParam.RsPortName));
            m_redo.Clear();   // リドゥ情報を廃棄

            // The undo entry above keeps the old name as a string, which _DoUndo casts back with
            // (string).
            Document.Meter.IFParam.RsPortName = port;
            // *** 編集終了処理 ***
            Document.ModifyEnd();
        }

        /// <summary>
        /// [ボーレート]にて、選択項目が変更された時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbBaudRate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // 設定値に変更があるか
            if ((int)cmbBaudRate.SelectedItem == Document.Meter.IFParam.RsBaudRate) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("RsBaudRate", Document.Meter.IFParam.RsBaudRate));
            // SelectionChangeCommitted fires on a user choice, so SelectedItem holds one of the
            // boxed rates and the int casts here are valid.
            m_redo.Clear();   // リドゥ情報を廃棄

            // The undo entry stores the previous rate as an int, matching the (int) cast in the
            // RsBaudRate branch of _DoUndo.
            Document.Meter.IFParam.RsBaudRate = (int)cmbBaudRate.SelectedItem;
            // *** 編集終了処理 ***
            Document.ModifyEnd();
        }

        /// <summary>
        /// [パリティ]にて、選択項目が変更された時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbParity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // 設定値に変更があるか
            if ((Parity)cmbParity.SelectedItem == Document.Meter.IFParam.RsParity) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("RsParity", (int)Document.Meter.IFParam.RsParity));
            // Parity is stored in the undo entry as an int. _DoUndo casts that int back to Parity.
            m_redo.Clear();   // リドゥ情報を廃棄

            // The selected item is already a Parity value, so no conversion is needed.
            Document.Meter.IFParam.RsParity = (Parity)cmbParity.SelectedItem;
            // *** 編集終了処理 ***
            Document.ModifyEnd();
        }

        /// <summary>
        /// [データビット]にて、選択項目が変更された時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbDataBits_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // 設定値に変更があるか
            if ((int)cmbDataBits.SelectedItem == Document.Meter.IFParam.RsDataBits) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("RsDataBits", Document.Meter.IFParam.RsDataBits));
            // The old data bit count goes in the undo entry unchanged, as an int.
            m_redo.Clear();   // リドゥ情報を廃棄

            // The document only receives 7 or 8 from this box, because only those items exist.
            Document.Meter.IFParam.RsDataBits = (int)cmbDataBits.SelectedItem;
            // *** 編集終了処理 ***
            Document.ModifyEnd();
        }

        /// <summary>
        /// [ストップビット]にて、選択項目が変更された時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbStopBits_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // 設定値に変更があるか
            if ((StopBits)cmbStopBits.SelectedItem == Document.Meter.IFParam.RsStopBits) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("RsStopBits", (int)Document.Meter.IFParam.RsStopBits));
            // Stop bits are recorded as an int, such as 2 for StopBits.Two, and _DoUndo casts that
            // int back to StopBits.
            m_redo.Clear();   // リドゥ情報を廃棄

            // Selecting the item 1 stores StopBits.One, and selecting 2 stores StopBits.Two.
            Document.Meter.IFParam.RsStopBits = (StopBits)cmbStopBits.SelectedItem;
            // *** 編集終了処理 ***
            Document.ModifyEnd();
        }

        /// <summary>
        /// [ハンドシェイク]にて、選択項目が変更された時に発生するイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント発生引数</param>
        private void cmbHandshake_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // 設定値に変更があるか
            if (cmbHandshake.SelectedIndex + 1 == (int)Document.Meter.IFParam.RsHandshake) return;

            // *** データを保存 ***
            m_undo.PutUndo(new UndoData("RsHandshake", (int)Document.Meter.IFParam.RsHandshake));
            // The comparison above uses the same index + 1 mapping as UpdateDocument. Choosing
            // index 1 while RequestToSend (2) is stored therefore changes nothing.
            m_redo.Clear();   // リドゥ情報を廃棄

            // Index 0 stores Handshake.XOnXOff, and index 1 stores Handshake.RequestToSend.
            Document.Meter.IFParam.RsHandshake = (Handshake)(cmbHandshake.SelectedIndex + 1);
            // *** 編集終了処理 ***
            Document.ModifyEnd();
        }
        /// <summary>
        /// メジャーパネル表示時の画面状態を変更
        /// </summary>
        /// <param name="show">メジャーパネル表示</param>
        public void OnShowMeasurePanel(bool show)
        {
            // While the measure panel is shown, every editable connection control is locked. The
            // instrument selector is not listed because Load already disabled it for good.
            cmbInterface.Enabled = !show;
            txtIPAddress.Enabled = !show;
            txtLanPort.Enabled = !show;
            cmbRsPort.Enabled = !show;
            cmbBaudRate.Enabled = !show;
            cmbParity.Enabled = !show;
            cmbDataBits.Enabled = !show;
            cmbStopBits.Enabled = !show;
            cmbHandshake.Enabled = !show;
        }
        /// <summary>
        /// アンドゥ処理が可能であるか
        /// </summary>
        public bool IsUndo
        {
            // This only reports whether the undo stack has entries, and DoUndo relies on the
            // caller checking it first.
            get { return m_undo.IsUndo; }
        }

        /// <summary>
        /// アンドゥ処理を実行
        /// </summary>
        public void DoUndo()
        {
            // The entries taken from the undo stack are applied. _DoUndo returns the values they
            // overwrote, which become the matching redo entry.
            UndoData[] arData = m_undo.GetUndo();
            UndoData[] arRedo = _DoUndo(arData);
            // リドゥワークに追加
            m_redo.PutUndo(arRedo);
        }
        /// <summary>
        /// リドゥ処理が可能であるか
        /// </summary>
        public bool IsRedo
        {
            // The redo stack is a second UndoWork, so its IsUndo property reports whether a redo
            // is possible.
            get { return m_redo.IsUndo; }
        }
        /// <summary>
        /// リドゥ処理を実行
        /// </summary>
        public void DoRedo()
        {
            // This mirrors DoUndo: applying redo entries returns the values they replaced, and
            // those go back on the undo stack.
            UndoData[] arData = m_redo.GetUndo();
            UndoData[] arUndo = _DoUndo(arData);
            m_undo.PutUndo(arUndo); // アンドゥワークに追加
        }
        /// <summary>
        /// アンドゥ・リドゥ処理
        /// </summary>
        /// <param name="arData">処理データ</param>
        /// <returns>アンドゥ用UndoData</returns>
        UndoData[] _DoUndo(UndoData[] arData)
        {
            // The list collects one reverse entry per tagged input entry, in the same order, for
            // the opposite stack.
            List<UndoData> undo = new List<UndoData>();
            foreach (var data in arData)
            {
                // Entries whose Tag is not a non-empty string are skipped and get no reverse
                // entry.
                string tag = data.Tag as string;
                // The reverse entry starts with null data. A non-empty tag that matches no branch
                // below is still added with that null data.
                UndoData undoData = new UndoData(tag, null);
                if (!string.IsNullOrEmpty(tag))
                {
                    // Every branch reads the current document value into undoData before
                    // overwriting it, so the returned entries undo exactly what this call did.
                    if (tag == "IFType")
                    {
                        // IFType is recorded as a short here and in
                        // cmbInterface_SelectionChangeCommitted, so every IFType entry holds the
                        // same boxed type.
                        undoData.Data = (short)Document.Meter.IFType;
                        Document.Meter.IFType = (InterfaceType)data.Data;
                    }
                    else if (tag == "LanHost")
                    {
                        undoData.Data = Document.Meter.IFParam.LanHost;
                        Document.Meter.IFParam.LanHost = (string)data.Data;
                    }
                    else if (tag == "LanPort")
                    {
                        undoData.Data = Document.Meter.IFParam.LanPort;
                        Document.Meter.IFParam.LanPort = (int)data.Data;
                    }
                    else if (tag == "RsPortName")
                    {
                        undoData.Data = Document.Meter.IFParam.RsPortName;
                        Document.Meter.IFParam.RsPortName = (string)data.Data;
                    }
                    else if (tag == "RsBaudRate")
                    {
                        undoData.Data = Document.Meter.IFParam.RsBaudRate;
                        Document.Meter.IFParam.RsBaudRate = (int)data.Data;
                    }
                    else if (tag == "RsParity")
                    {
                        undoData.Data = (int)Document.Meter.IFParam.RsParity;
                        Document.Meter.IFParam.RsParity = (Parity)data.Data;
                    }
                    else if (tag == "RsDataBits")
                    {
                        undoData.Data = Document.Meter.IFParam.RsDataBits;
                        Document.Meter.IFParam.RsDataBits = (int)data.Data;
                    }
                    else if (tag == "RsStopBits")
                    {
                        undoData.Data = (int)Document.Meter.IFParam.RsStopBits;
                        Document.Meter.IFParam.RsStopBits = (StopBits)data.Data;
                    }
                    else if (tag == "RsHandshake")
                    {
                        undoData.Data = (int)Document.Meter.IFParam.RsHandshake;
                        Document.Meter.IFParam.RsHandshake = (Handshake)data.Data;
                    }
                    // This line sits inside the tag check, so only entries with a tag produce a
                    // reverse entry.
                    undo.Add(undoData);
                }
            }
            // ModifyEnd and the screen refresh run once after all entries are applied, even if the
            // array is empty.
            Document.ModifyEnd();  // 編集終了
            // Redisplaying also re-runs LayoutIFParam, so undoing an interface change restores the
            // matching parameter rows.
            UpdateDocument();  // 更新

            // The caller pushes this array onto the opposite stack.
            return undo.ToArray();
        }

        #region ***** IEdit メンバ *****
        /// <summary>
        /// 下コピー処理実行が可能であるか
        /// </summary>
        public bool IsDownCopy
        {
            // This page has no row-based editing, so down copy, delete, paste and copy always
            // report false, and their Do methods do nothing.
            get { return false; }
        }
        /// <summary>
        /// 下コピー処理実行
        /// </summary>
        public void DoDownCopy()
        {
        }
        /// <summary>
        /// 削除処理実行が可能であるか
        /// </summary>
        public bool IsDelete
        {
            get { return false; }
        }
        /// <summary>
        /// 削除処理実行
        /// </summary>
        public void DoDelete()
        {
        }
        /// <summary>
        /// 貼り付け処理実行が可能であるか
        /// </summary>
        public bool IsPaste
        {
            get { return false; }
        }
        /// <summary>
        /// 貼り付け処理実行
        /// </summary>
        public void DoPaste()
        {
        }
        /// <summary>
        /// コピー処理が可能であるか
        /// </summary>
        public bool IsCopy
        {
            get { return false; }
        }
        /// <summary>
        /// コピー処理実行
        /// </summary>
        public void DoCopy()
        {
        }
        #endregion

        #region [Windows Form Designer generated code]
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true。それ以外の場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose call. The undo
            // stacks are released separately by the Disposed event handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.layoutMeter = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbUseMeter = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbInterface = new System.Windows.Forms.ComboBox();
            this.txtLanPort = new System.Windows.Forms.TextBox();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.labLanPort = new System.Windows.Forms.Label();
            this.labIPAddress = new System.Windows.Forms.Label();
            this.labRsPort = new System.Windows.Forms.Label();
            this.cmbRsPort = new System.Windows.Forms.ComboBox();
            this.labBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.labParity = new System.Windows.Forms.Label();
            this.cmbParity = new System.Windows.Forms.ComboBox();
            this.labDataBits = new System.Windows.Forms.Label();
            this.cmbDataBits = new System.Windows.Forms.ComboBox();
            this.labStopBits = new System.Windows.Forms.Label();
            this.cmbStopBits = new System.Windows.Forms.ComboBox();
            this.labHandshake = new System.Windows.Forms.Label();
            this.cmbHandshake = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.layoutMeter.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.layoutMeter);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10);
            this.groupBox1.Size = new System.Drawing.Size(384, 344);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "測定器";
            // 
            // layoutMeter
            // 
            this.layoutMeter.ColumnCount = 2;
            this.layoutMeter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutMeter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutMeter.Controls.Add(this.label1, 0, 0);
            this.layoutMeter.Controls.Add(this.cmbUseMeter, 1, 0);
            this.layoutMeter.Controls.Add(this.label2, 0, 1);
            this.layoutMeter.Controls.Add(this.cmbInterface, 1, 1);
            this.layoutMeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMeter.Location = new System.Drawing.Point(10, 28);
            this.layoutMeter.Name = "layoutMeter";
            this.layoutMeter.RowCount = 8;
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.layoutMeter.Size = new System.Drawing.Size(364, 306);
            this.layoutMeter.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "測定器";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbUseMeter
            // 
            this.cmbUseMeter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUseMeter.FormattingEnabled = true;
            this.cmbUseMeter.Location = new System.Drawing.Point(185, 3);
            this.cmbUseMeter.Name = "cmbUseMeter";
            this.cmbUseMeter.Size = new System.Drawing.Size(144, 26);
            this.cmbUseMeter.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 26);
            this.label2.TabIndex = 0;
            this.label2.Text = "インターフェース";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbInterface
            // 
            this.cmbInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInterface.FormattingEnabled = true;
            this.cmbInterface.Location = new System.Drawing.Point(185, 41);
            this.cmbInterface.Name = "cmbInterface";
            this.cmbInterface.Size = new System.Drawing.Size(144, 26);
            this.cmbInterface.TabIndex = 2;
            this.cmbInterface.SelectionChangeCommitted += new System.EventHandler(this.cmbInterface_SelectionChangeCommitted);
            // 
            // txtLanPort
            // 
            this.txtLanPort.Location = new System.Drawing.Point(168, 408);
            this.txtLanPort.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.txtLanPort.Name = "txtLanPort";
            this.txtLanPort.Size = new System.Drawing.Size(144, 25);
            this.txtLanPort.TabIndex = 4;
            this.txtLanPort.Leave += new System.EventHandler(this.txtLanPort_Leave);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(168, 376);
            this.txtIPAddress.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(144, 25);
            this.txtIPAddress.TabIndex = 3;
            this.txtIPAddress.Leave += new System.EventHandler(this.txtIPAddress_Leave);
            // 
            // labLanPort
            // 
            this.labLanPort.Location = new System.Drawing.Point(32, 408);
            this.labLanPort.Name = "labLanPort";
            this.labLanPort.Size = new System.Drawing.Size(128, 26);
            this.labLanPort.TabIndex = 0;
            this.labLanPort.Text = "ポート番号";
            this.labLanPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labIPAddress
            // 
            this.labIPAddress.Location = new System.Drawing.Point(32, 376);
            this.labIPAddress.Name = "labIPAddress";
            this.labIPAddress.Size = new System.Drawing.Size(128, 26);
            this.labIPAddress.TabIndex = 0;
            this.labIPAddress.Text = "IPアドレス";
            this.labIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labRsPort
            // 
            this.labRsPort.Location = new System.Drawing.Point(32, 456);
            this.labRsPort.Name = "labRsPort";
            this.labRsPort.Size = new System.Drawing.Size(128, 26);
            this.labRsPort.TabIndex = 0;
            this.labRsPort.Text = "ポート番号";
            this.labRsPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbRsPort
            // 
            this.cmbRsPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRsPort.FormattingEnabled = true;
            this.cmbRsPort.Location = new System.Drawing.Point(168, 456);
            this.cmbRsPort.Name = "cmbRsPort";
            this.cmbRsPort.Size = new System.Drawing.Size(144, 26);
            this.cmbRsPort.TabIndex = 5;
            this.cmbRsPort.SelectionChangeCommitted += new System.EventHandler(this.cmbRsPort_SelectionChangeCommitted);
            // 
            // labBaudRate
            // 
            this.labBaudRate.Location = new System.Drawing.Point(30, 484);
            this.labBaudRate.Name = "labBaudRate";
            this.labBaudRate.Size = new System.Drawing.Size(128, 26);
            this.labBaudRate.TabIndex = 0;
            this.labBaudRate.Text = "ボーレート";
            this.labBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Location = new System.Drawing.Point(168, 480);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(144, 26);
            this.cmbBaudRate.TabIndex = 6;
            this.cmbBaudRate.SelectionChangeCommitted += new System.EventHandler(this.cmbBaudRate_SelectionChangeCommitted);
            // 
            // labParity
            // 
            this.labParity.Location = new System.Drawing.Point(30, 508);
            this.labParity.Name = "labParity";
            this.labParity.Size = new System.Drawing.Size(128, 26);
            this.labParity.TabIndex = 0;
            this.labParity.Text = "パリティ";
            this.labParity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbParity
            // 
            this.cmbParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParity.FormattingEnabled = true;
            this.cmbParity.Location = new System.Drawing.Point(168, 504);
            this.cmbParity.Name = "cmbParity";
            this.cmbParity.Size = new System.Drawing.Size(144, 26);
            this.cmbParity.TabIndex = 7;
            this.cmbParity.SelectionChangeCommitted += new System.EventHandler(this.cmbParity_SelectionChangeCommitted);
            // 
            // labDataBits
            // 
            this.labDataBits.Location = new System.Drawing.Point(30, 532);
            this.labDataBits.Name = "labDataBits";
            this.labDataBits.Size = new System.Drawing.Size(128, 26);
            this.labDataBits.TabIndex = 0;
            this.labDataBits.Text = "データビット";
            this.labDataBits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbDataBits
            // 
            this.cmbDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataBits.FormattingEnabled = true;
            this.cmbDataBits.Location = new System.Drawing.Point(168, 528);
            this.cmbDataBits.Name = "cmbDataBits";
            this.cmbDataBits.Size = new System.Drawing.Size(144, 26);
            this.cmbDataBits.TabIndex = 8;
            this.cmbDataBits.SelectionChangeCommitted += new System.EventHandler(this.cmbDataBits_SelectionChangeCommitted);
            // 
            // labStopBits
            // 
            this.labStopBits.Location = new System.Drawing.Point(30, 556);
            this.labStopBits.Name = "labStopBits";
            this.labStopBits.Size = new System.Drawing.Size(128, 26);
            this.labStopBits.TabIndex = 0;
            this.labStopBits.Text = "ストップビット";
            this.labStopBits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbStopBits
            // 
            this.cmbStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStopBits.FormattingEnabled = true;
            this.cmbStopBits.Location = new System.Drawing.Point(168, 552);
            this.cmbStopBits.Name = "cmbStopBits";
            this.cmbStopBits.Size = new System.Drawing.Size(144, 26);
            this.cmbStopBits.TabIndex = 9;
            this.cmbStopBits.SelectionChangeCommitted += new System.EventHandler(this.cmbStopBits_SelectionChangeCommitted);
            // 
            // labHandshake
            // 
            this.labHandshake.Location = new System.Drawing.Point(30, 580);
            this.labHandshake.Name = "labHandshake";
            this.labHandshake.Size = new System.Drawing.Size(128, 26);
            this.labHandshake.TabIndex = 0;
            this.labHandshake.Text = "ハンドシェイク";
            this.labHandshake.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbHandshake
            // 
            this.cmbHandshake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHandshake.FormattingEnabled = true;
            this.cmbHandshake.Location = new System.Drawing.Point(168, 576);
            this.cmbHandshake.Name = "cmbHandshake";
            this.cmbHandshake.Size = new System.Drawing.Size(144, 26);
            this.cmbHandshake.TabIndex = 10;
            this.cmbHandshake.SelectionChangeCommitted += new System.EventHandler(this.cmbHandshake_SelectionChangeCommitted);
            // 
            // ViewInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtLanPort);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.cmbHandshake);
            this.Controls.Add(this.cmbStopBits);
            this.Controls.Add(this.labHandshake);
            this.Controls.Add(this.cmbDataBits);
            this.Controls.Add(this.labStopBits);
            this.Controls.Add(this.cmbParity);
            this.Controls.Add(this.labDataBits);
            this.Controls.Add(this.cmbBaudRate);
            this.Controls.Add(this.labParity);
            this.Controls.Add(this.cmbRsPort);
            this.Controls.Add(this.labBaudRate);
            this.Controls.Add(this.labLanPort);
            this.Controls.Add(this.labRsPort);
            this.Controls.Add(this.labIPAddress);
            this.Name = "ViewInterface";
            this.Size = new System.Drawing.Size(883, 632);
            this.Load += new System.EventHandler(this.ViewInterface_Load);
            this.groupBox1.ResumeLayout(false);
            this.layoutMeter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The parameter labels and inputs start as children of the user control. When
        /// LayoutIFParam adds them to layoutMeter they are moved into its grid.
        /// </summary>
        private GroupBox groupBox1;
        private ComboBox cmbUseMeter;
        private Label label1;
        private TextBox txtLanPort;
        private TextBox txtIPAddress;
        private ComboBox cmbInterface;
        private Label labLanPort;
        private Label labIPAddress;
        private Label label2;
        /// <summary>
        /// This table has two equal columns and eight equal rows. Row 0 holds the instrument
        /// selector, row 1 the interface selector, and rows 2 to 7 the interface parameters.
        /// </summary>
        private TableLayoutPanel layoutMeter;
        private Label labRsPort;
        private ComboBox cmbRsPort;
        private Label labBaudRate;
        private ComboBox cmbBaudRate;
        private Label labParity;
        private ComboBox cmbParity;
        private Label labDataBits;
        private ComboBox cmbDataBits;
        private Label labStopBits;
        private ComboBox cmbStopBits;
        private Label labHandshake;
        private ComboBox cmbHandshake;
        #endregion
    }
}
