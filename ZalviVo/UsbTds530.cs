using System.Runtime.InteropServices;

namespace ZalviVo
{
    /// <summary>
    /// Tds530用USB通信クラスです。
    /// </summary>
    public class UsbTds530 : UsbDll
    {
        #region DLLインポート

        /// <summary>
        /// RENRENIA_DEVICE_TYPED(TCP)またはTML_DEVICE_TYPEE(USB)デバイスの台数を取得する
        /// </summary>
        /// <returns>RENRENIA_DEVICE_TYPED(TCP)またはTML_DEVICE_TYPEE(USB)デバイスの台数</returns>
        [DllImport("tds530a.dll", EntryPoint = "TmlnCountDevices")]
        private static extern int TmlnCountDevices();

        /// <summary>
        /// 接続している全てのUSBチャンネルをクローズ
        /// </summary>
        /// <returns>通常は1を返す</returns>
        [DllImport("tds530a.dll", EntryPoint = "TmlnClose")]
        private static extern int TmlnClose();

        /// <summary>
        /// 機器データバイナリ読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="lpBuffer">読込みバイナリデータバッファ</param>
        /// <param name="size">読込みサイズ</param>
        [DllImport("tds530a.dll", EntryPoint = "RenreniaReadB")]
        private static extern int RenreniaReadB(int iDev, int lpBuffer, int size);

        /// <summary>
        /// 制御命令文字列の送信(1コマンド毎)
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">送信文字列データ</param>
        /// <param name="size">送信文字列長(strlen)</param>
        /// <returns>0:負の値=エラー、正の値=書込み文字列数</returns>
        [DllImport("tds530a.dll", EntryPoint = "TmlnWriteA", CharSet = CharSet.Ansi)]
        private static extern int TmlnWriteA(int iDev, string buffer, int size);

        /// <summary>
        /// 読込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        [DllImport("tds530a.dll", EntryPoint = "TmlnSetReadTimeout")]
        private static extern int TmlnSetReadTimeout(int sec);

        /// <summary>
        /// 書込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        [DllImport("tds530a.dll", EntryPoint = "TmlnSetWriteTimeout")]
        private static extern int TmlnSetWriteTimeout(int sec);

        #endregion

        #region 通信メソッド

        /// <summary>
        /// デバイスの数をカウントします。
        /// </summary>
        /// <returns>機器の数</returns>
        public override int CountDevices()
        {
            // Passed straight to the DLL; unlike UsbTmr300 nothing is cached, so every call goes
            // to tds530a.dll.
            return TmlnCountDevices();
        }

        /// <summary>
        /// 通信路を開放します。
        /// </summary>
        /// <returns>動作結果(1=正常終了、それ以外はエラー番号)</returns>
        public override int Close()
        {
            // TmlnClose closes every open USB channel, not only this instance's, and no use count
            // guards it as in UsbTmr300.
            return TmlnClose();
        }

        /// <summary>
        /// 機器データバイナリ読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="lpBuffer">読込みバイナリデータバッファ</param>
        /// <param name="size">読込みサイズ</param>
        public override int ReadB(int iDev, int lpBuffer, int size)
        {
            // lpBuffer and size reach the DLL unchanged as 32-bit ints; the buffer must hold at
            // least size bytes.
            return RenreniaReadB(iDev, lpBuffer, size);
        }
        /// <summary>
        /// 制御命令文字列の送信(1コマンド毎)
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">送信文字列データ</param>
        /// <param name="size">送信文字列長(strlen)</param>
        /// <returns>0:負の値=エラー、正の値=書込み文字列数</returns>
        public override int WriteA(int iDev, string buffer, int size)
        {
            // buffer is marshalled as ANSI; size is passed as given and is not taken from buffer,
            // so it must match the ANSI byte length.
            return TmlnWriteA(iDev, buffer, size);
        }

        /// <summary>
        /// 読込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        public override int SetReadTimeout(int sec)
        {
            // The call takes no device number, so the read timeout is not set per device; the
            // value is in seconds.
            return TmlnSetReadTimeout(sec);
        }

        /// <summary>
        /// 書込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        public override int SetWriteTimeout(int sec)
        {
            // As with the read timeout, this is not per device; the value is in seconds.
            return TmlnSetWriteTimeout(sec);
        }
        #endregion
    }
}
