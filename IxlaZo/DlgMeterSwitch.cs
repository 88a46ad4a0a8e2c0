/*
 * Edits the meter switch settings in Settings.Default. Each setting is stored as the selected item
 * position, such as 0 for 50Hz and 1 for 60Hz, or 0 for 無 and 1 for 有.
 */
using System.Windows.Forms;
using IxlaZo.Properties;

namespace IxlaZo
{
    /// <summary>
    /// 測定器のスイッチ設定 (計測パネルが測定器に送る)
    /// </summary>
    public class DlgMeterSwitch : DlgBase
    {
        private readonly ComboBox cmbPowerFreq, cmbComet, cmbFileType, cmbSimpleMeas, cmbDataMem, cmbMemCard, cmbMonitor, cmbPrinter;

        /// <param name="meterName">接続中の測定器名 (TDS-540だけが出力ファイル形式を3つ持つ)</param>
        public DlgMeterSwitch(string meterName)
        {
            Text = "測定器スイッチ";
            Settings s = Settings.Default;
            string[] onOff = { "無", "有" };
            // One meter name gets a third file type; with the two-item list, a stored 2 falls back
            // to 0 through AddChoice.
            string[] fileTypes = meterName == "TDS-540" ? new[] { "CSV", "Excel", "形式3" } : new[] { "CSV", "Excel" };
            cmbPowerFreq = AddChoice("商用周波数区分", s.swPowerFreq, "50Hz", "60Hz");
            cmbComet = AddChoice("通信種別", s.swComet, onOff);
            cmbFileType = AddChoice("出力ファイル形式", s.swFileType, fileTypes);
            cmbSimpleMeas = AddChoice("簡易計測", s.swSimpleMeas, onOff);
            cmbDataMem = AddChoice("計測データメモリ", s.swDataMem, onOff);
            cmbMemCard = AddChoice("メモリカード自動記録設定", s.swMemCard, onOff);
            cmbMonitor = AddChoice("計測中モニタ機能", s.swMonitor, onOff);
            cmbPrinter = AddChoice("計測中プリンタ機能", s.swPrinter, onOff);
        }

        /// <summary>
        /// Values are written only on OK; Cancel leaves every switch setting as it was.
        /// </summary>
        protected override bool OnOK()
        {
            Settings s = Settings.Default;
            s.swPowerFreq = cmbPowerFreq.SelectedIndex;
            s.swComet = cmbComet.SelectedIndex;
            s.swFileType = cmbFileType.SelectedIndex;
            s.swSimpleMeas = cmbSimpleMeas.SelectedIndex;
            s.swDataMem = cmbDataMem.SelectedIndex;
            s.swMemCard = cmbMemCard.SelectedIndex;
            s.swMonitor = cmbMonitor.SelectedIndex;
            s.swPrinter = cmbPrinter.SelectedIndex;
            return true;
        }
    }
}
