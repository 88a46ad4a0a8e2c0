/*
 * Meter with its own USB interface class; connecting checks the instrument name in the VS reply
 * and reads the firmware version after the uppercase MAIN marker. Writing settings adds a display
 * command and an interface-dependent command to the fixed list before the base sequence, and the
 * memory-card recording command is SD, while the other switch commands match MeterTds530.
 */
using System;

namespace ZalviVo.StaticMeter
{
    /// <summary>
    /// TDS540
    /// </summary>
    public class MeterTds540 : MeterStaticBase
    {
        /// <summary>
        /// 測定値器名称
        /// </summary>
        public override string Name
        {
            get { return "TDS-540"; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeterTds540()
        {
            // Set after the base constructor created IFParam; CloneInterfaceParam keeps it when
            // parameters are copied from another meter.
            IFParam.UsbClass = typeof(UsbTds540);
        }
        /// <summary>
        /// 接続する
        /// </summary>
        public override void DoConnect()
        {
            // If the base call throws, nothing is open; once it succeeds, any failure below closes
            // the connection and rethrows.
            base.DoConnect();
            try
            {
                // 本体判定
                Interface.Timeout = 10000;	// タイムアウト設定を一時的に変更するために先に設定 エラーは下の処理の内容で回収
                {// WriteReadLineだとエラーが出る
                    string cmd = "VS";
                    string ret = WriteReadEnd(in cmd);
                    if (ret.IndexOf(Name) < 0)
                    {
                        throw new Exception(string.Format(Properties.Resources.ErrUseMeter, Name));
                    }
                    // The marker is matched case-sensitively, so a reply that has only Main
                    // instead of MAIN fails with a format error.
                    int pos = ret.IndexOf("MAIN");
                    if (pos < 0)
                    {
                        throw new Exception(string.Format(Properties.Resources.ErrResFormat, "VS", ret));
                    }
                    int end = ret.IndexOf("\r\n", pos);
                    // Version text runs from the marker to the next CRLF; with no CRLF after it,
                    // Substring throws and the catch closes the connection.
                    RomVersion = Function.ComvertFWVersion(ret.Substring(pos, end - pos));
                }
            }
            catch (Exception)
            {
                DoClose();
                throw;
            }
        }

        /// <summary>
        /// Fixed SE commands run first, then the interface command, then the base sequence.
        /// </summary>
        public override void DoWriteSetting()
        {
            // SPC1-1 PC制御機能先行                  
            {
                string cmd = "SEC1-1";
                WriteReadLine(in cmd);
            }
            // SPC7-1 RENRENIA-Ver4                     
            {
                string cmd = "SEC7-1";
                WriteReadLine(in cmd);
            }
            // SPC8-1 備考欄使用可能                  
            {
                string cmd = "SEC8-1";
                WriteReadLine(in cmd);
            }
            // SPC9-1 測定値VALUE表示               
            {
                string cmd = "SEC9-1";
                WriteReadLine(in cmd);
            }
            // Only RS232C and LAN send an interface command; any other IFType sends none.
            if (IFType == InterfaceType.RS232C)
            {
                // SPC10-1 RS232C選択時               
                string cmd = "SEC10-1";
                WriteReadLine(in cmd);
            }
            else if (IFType == InterfaceType.LAN)
            {
                // SPC10-2 LAN選択時                  
                string cmd = "SEC10-2";
                WriteReadLine(in cmd);
            }

            base.DoWriteSetting();
        }
        public override void DoMeterSwitch(bool recode)
        {
            // SPA5-0 50Hz
            {
                string cmd = string.Format("SEA5-{0}", Switch.PowerFreq);
                WriteReadLine(in cmd);
            }
            // SPD1-0 有効_ECOメッセージ不要
            {
                string cmd = string.Format("SED1-{0}", Switch.Comet);
                WriteReadLine(in cmd);
            }
            // SPD4-1 保存ファイル種類 0=CSV, 1=Excel
            {
                // As in MeterTds530, FileType 0 is sent as SED4-1.
                string cmd = string.Format("SED4-{0}", Switch.FileType + 1);
                WriteReadLine(in cmd);
            }
            // SPP0-0 簡易演算機能無　1=有
            {
                string cmd = string.Format("SP{0}", Switch.SimpleMeas);
                WriteReadLine(in cmd);
            }
            // SPP0-0 Live表示の平均化機能/MON表示の精度向上機能 0=無、1=有
            {
                string cmd = string.Format("MN{0}", Switch.Monitor);
                WriteReadLine(in cmd);
            }

            // The recording switches are sent only with recode true, which the base DoWriteSetting
            // passes.
            if (recode)
            {
                // SPR0-1 記録器能OFF    
                {
                    string cmd = string.Format("DM{0}", Switch.DataMem);
                    WriteReadLine(in cmd);
                }
                // SPR0-1 記録器能OFF    
                {
                    // The memory-card setting uses SD here, where MeterTds530 uses CF.
                    string cmd = string.Format("SD{0}", Switch.MemCard);
                    WriteReadLine(in cmd);
                }
                // SPR0-1 記録器能OFF    
                {
                    string cmd = string.Format("PS{0}", Switch.Printer);
                    WriteReadLine(in cmd);
                }
            }
        }
        public override void DoRecodeSwitch(bool recode)
        {
            // Recorders disabled in Switch receive no command; enabled ones (value 1) get 1 when
            // recode is true and 0 otherwise.
            int state = (recode) ? 1 : 0;

            // SPR0-1 記録器能OFF    
            if (Switch.DataMem == 1)
            {
                string cmd = string.Format("DM{0}", state);
                WriteReadLine(in cmd);
            }
            // SPR0-1 記録器能OFF    
            if (Switch.MemCard == 1)
            {
                string cmd = string.Format("SD{0}", state);
                WriteReadLine(in cmd);
            }
            // SPR0-1 記録器能OFF    
            if (Switch.Printer == 1)
            {
                string cmd = string.Format("PS{0}", state);
                WriteReadLine(in cmd);
            }
        }
    }
}
