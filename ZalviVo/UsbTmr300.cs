/*
 * Wraps the native USB library for one device kind behind UsbDll's overrides, most of them as
 * direct forwards. Two static counters are shared by every instance: DeviceCount caches the number
 * of devices the library reported, and UseCount counts instances currently marked as in use.
 * CountDevices queries the library only when no count is cached and marks the calling instance as
 * in use. Close unmarks the instance and shuts down the library's channels only when the last user
 * closes, and the finalizer calls Close for instances never closed. GetDeviceNo needs CountDevices
 * to have filled DeviceCount first.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ZalviVo
{
    /// <summary>
    /// Tmr300用USB通信クラスです。
    /// </summary>
    public class UsbTmr300 : UsbDll
    {
        #region プロパティ

        /// <summary>有効なデバイス数。(プロジェクト内の数)</summary>
        private static int DeviceCount;

        /// <summary>削除されていないデバイス数。</summary>
        private static int UseCount;

        /// <summary>このデバイスは使用可能か。</summary>
        private bool use_device;
        /// <summary>
        /// このデバイスは使用可能か。
        /// </summary>
        private bool UseDevice
        {
            get { return use_device; }
            set
            {
                // UseCount changes only when the flag actually flips. Setting the same value
                // twice, or calling Close twice, therefore does not count the instance twice.
                if (use_device != value)
                {
                    if (value) UseCount++; else UseCount--;
                }
                use_device = value;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しいUSB通信クラスのインスタンスを初期化します。
        /// </summary>
        public UsbTmr300()
        {
            // The backing field is set directly so that a new instance does not change UseCount;
            // it is counted only after CountDevices finds devices.
            use_device = false;
        }

        /// <summary>
        /// デストラクタです。
        /// </summary>
        ~UsbTmr300()
        {
            // An instance dropped without Close still releases its share of UseCount when the
            // garbage collector finalizes it, which can be well after its last use.
            Close();
        }

        #endregion

        #region 通信メソッド

        /// <summary>
        /// デバイスの数をカウントします。
        /// </summary>
        /// <returns>機器の数</returns>
        public override int CountDevices()
        {
            // Only the first caller, or the first one after the last Close reset the cache,
            // reaches the library. Later instances reuse the cached count.
            if (DeviceCount <= 0)
                DeviceCount = TmlnCountDevices();
            // A count of zero or less leaves the instance unmarked, so its Close does not lower
            // UseCount.
            if (DeviceCount > 0)
                UseDevice = true;
            return DeviceCount;
        }

        /// <summary>
        /// 通信路を開放します。
        /// </summary>
        /// <returns>動作結果(1=正常終了、それ以外はエラー番号)</returns>
        public override int Close()
        {
            // Example: two instances that both called CountDevices give UseCount 2. The first
            // Close returns 1 without calling the library; the second brings UseCount to 0, clears
            // the cached count and closes all channels.
            UseDevice = false;
            if (UseCount == 0)
            {
                // Clearing the cache makes the next CountDevices query the library again.
                DeviceCount = 0;
                return TmlnClose();
            }
            else
            {
                // While other instances are in use the library stays open, and the number of
                // remaining users is returned instead of a library result.
                return UseCount;
            }
        }

        /// <summary>
        /// 機器データ文字列の読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">読込み文字列データバッファ(1行分、256bytes以上)</param>
        /// <returns>0:負の値=エラー、正の値=読込み文字列数</returns>
        public override int ReadA(int iDev, StringBuilder buffer)
        {
            // The StringBuilder is marshaled as an ANSI buffer that the native side fills. Its
            // capacity must be at least the size the summary gives for each read function.
            return RenreniaReadA(iDev, buffer);
        }

        /// <summary>
        /// 機器データ(ステータス用)文字列の読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">読込み文字列データバッファ(1行分、128bytes以上)</param>
        /// <returns>0:負の値=エラー、正の値=読込み文字列数</returns>
        public override int ReadAs(int iDev, StringBuilder buffer)
        {
            return RenreniaReadAs(iDev, buffer);
        }

        /// <summary>
        /// CIO機器データ文字列の読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">読込み文字列データバッファ(1行分、128bytes以上)</param>
        /// <returns>0:負の値=エラー、正の値=読込み文字列数</returns>
        public override int ReadA0(int iDev, StringBuilder buffer)
        {
            return RenreniaReadA0(iDev, buffer);
        }

        /// <summary>
        /// 機器データバイナリ読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="lpBuffer">読込みバイナリデータバッファ</param>
        /// <param name="size">読込みサイズ</param>
        public override int ReadB(int iDev,int lpBuffer, int size)
        {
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
            // size is passed through unchanged, so callers supply the string length, as
            // GetDeviceNo does with command.Length.
            return TmlnWriteA(iDev, buffer, size);
        }

        /// <summary>
        /// 制御命令バイナリの送信
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="lpBuffer">送信バイナリデータ</param>
        /// <param name="size">送信バイナリ長</param>
        /// <returns>0:負の値=エラー、正の値=書込みサイズ</returns>
        public override int WriteB(int iDev, int lpBuffer,int size)
        {
            return TmlnWriteB(iDev, lpBuffer, size);
        }

        /// <summary>
        /// 機器リセット＆計測取消し
        /// </summary>
        /// <param name="iDev">対象とする機器番号</param>
        /// <returns>通常は１を返す</returns>
        public override int ResetDevice(int iDev)
        {
            return TmlnResetDevice(iDev);
        }

        /// <summary>
        /// 読込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        public override int SetReadTimeout(int sec)
        {
            return TmlnSetReadTimeout(sec);
        }

        /// <summary>
        /// 読込みタイム・アウト時間設定値を読む
        /// </summary>
        /// <returns>タイムアウト時間[Sec]</returns>
        public override int GetReadTimeout()
        {
            return TmlnGetReadTimeout();
        }

        /// <summary>
        /// 書込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        public override int SetWriteTimeout(int sec)
        {
            return TmlnSetWriteTimeout(sec);
        }

        /// <summary>
        /// 書込みタイム・アウト時間設定値を読む
        /// </summary>
        /// <returns>タイムアウト時間[Sec]</returns>
        public override int GetWriteTimeout()
        {
            return TmlnGetWriteTimeout();
        }

        /// <summary>
        /// 通信状態を返す
        /// </summary>
        /// <returns>通信中：1、待機中：0、エラー：負数値</returns>
        public override int Status()
        {
            return TmlnStatus();
        }

        /// <summary>
        /// TmlnCountDevicesコマンドで認識させた識別番号(COM4等のコネクタに割り振られた番号)から
        /// 実際に使われている機器(識別番号)を探し割り当てた値を返す
        /// </summary>
        /// <param name="serial">機器のシリアル番号</param>
        /// <returns>見つかった機器デバイス番号(見つからない場合は0)</returns>
        public override int GetDeviceNo(int serial)
        {
            // Every device is sent the same STA3 command, and its reply is searched for the serial
            // number.
            string command = "STA3\r\n";
            // Capacity 256 meets the minimum buffer size stated for ReadA.
            StringBuilder buffer = new StringBuilder(256);
            // The serial is padded to at least four digits: 42 becomes 0042, while 12345 stays
            // 12345.
            string identifyno_ClassOfDevice = serial.ToString( "0000");
            // Device numbers run from 1 to DeviceCount. With no cached count the loop is skipped
            // and 0 is returned.
            for (int i = 1; i <= DeviceCount; i++)
            {
                WriteA(i, command, command.Length);
                int result = ReadA(i, buffer);
                // A negative read result aborts the whole search with an exception instead of
                // moving on to the next device.
                if (result < 0) throw Function.ErrUsbResult(command, result);
                // The serial text must first appear at index 3 of the reply. For serial 42, a
                // reply whose characters from index 3 begin with 0042 matches. A reply where 0042
                // also occurs earlier does not match, because IndexOf returns the first
                // occurrence.
                if (buffer.ToString().IndexOf(identifyno_ClassOfDevice) == 3)
                {
                    return i;
                }
            }
            // 0 means no device reported the serial, since valid device numbers start at 1.
            return 0;
        }
        #endregion

        #region DLLインポート

        /// <summary>
        /// RENRENIA_DEVICE_TYPED(TCP)またはTML_DEVICE_TYPEE(USB)デバイスの台数を取得する
        /// </summary>
        /// <returns>RENRENIA_DEVICE_TYPED(TCP)またはTML_DEVICE_TYPEE(USB)デバイスの台数</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnCountDevices")]
        private static extern int TmlnCountDevices();

        /// <summary>
        /// 接続している全てのUSBチャンネルをクローズ
        /// </summary>
        /// <returns>通常は1を返す</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnClose")]
        private static extern int TmlnClose();

        /// <summary>
        /// 機器データ文字列の読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">読込み文字列データバッファ(1行分、256bytes以上)</param>
        /// <returns>0:負の値=エラー、正の値=読込み文字列数</returns>
        [DllImport("tmr311.dll", EntryPoint = "RenreniaReadA", CharSet = CharSet.Ansi)]
        private static extern int RenreniaReadA(int iDev, StringBuilder buffer);

        /// <summary>
        /// 機器データ(ステータス用)文字列の読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">読込み文字列データバッファ(1行分、128bytes以上)</param>
        /// <returns>0:負の値=エラー、正の値=読込み文字列数</returns>
        [DllImport("tmr311.dll", EntryPoint = "RenreniaReadAs", CharSet = CharSet.Ansi)]
        private static extern int RenreniaReadAs(int iDev, StringBuilder buffer);

        /// <summary>
        /// CIO機器データ文字列の読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">読込み文字列データバッファ(1行分、128bytes以上)</param>
        /// <returns>0:負の値=エラー、正の値=読込み文字列数</returns>
        [DllImport("tmr311.dll", EntryPoint = "RenreniaReadA0", CharSet = CharSet.Ansi)]
        private static extern int RenreniaReadA0(int iDev, StringBuilder buffer);

        /// <summary>
        /// 機器データバイナリ読込み
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="lpBuffer">読込みバイナリデータバッファ</param>
        /// <param name="size">読込みサイズ</param>
        [DllImport("tmr311.dll", EntryPoint = "RenreniaReadB")]
        private static extern int RenreniaReadB(int iDev, int lpBuffer, int size);

        /// <summary>
        /// 制御命令文字列の送信(1コマンド毎)
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="buffer">送信文字列データ</param>
        /// <param name="size">送信文字列長(strlen)</param>
        /// <returns>0:負の値=エラー、正の値=書込み文字列数</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnWriteA", CharSet = CharSet.Ansi)]
        private static extern int TmlnWriteA(int iDev, string buffer, int size);

        /// <summary>
        /// 制御命令バイナリの送信
        /// </summary>
        /// <param name="iDev">対象とする機器デバイス番号</param>
        /// <param name="lpBuffer">送信バイナリデータ</param>
        /// <param name="size">送信バイナリ長</param>
        /// <returns>0:負の値=エラー、正の値=書込みサイズ</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnWriteB")]
        private static extern int TmlnWriteB(int iDev,int lpBuffer, int size);

        /// <summary>
        /// 機器リセット＆計測取消し
        /// </summary>
        /// <param name="iDev">対象とする機器番号</param>
        /// <returns>通常は１を返す</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnResetDevice")]
        private static extern int TmlnResetDevice(int iDev);

        /// <summary>
        /// 読込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnSetReadTimeout")]
        private static extern int TmlnSetReadTimeout(int sec);

        /// <summary>
        /// 読込みタイム・アウト時間設定値を読む
        /// </summary>
        /// <returns>タイムアウト時間[Sec]</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnGetReadTimeout")]
        private static extern int TmlnGetReadTimeout();

        /// <summary>
        /// 書込みタイム・アウト時間を秒単位で定義
        /// </summary>
        /// <param name="sec">タイムアウト時間[Sec]</param>
        /// <returns>タイムアウトに設定した値（入力値と同値）</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnSetWriteTimeout")]
        private static extern int TmlnSetWriteTimeout(int sec);

        /// <summary>
        /// 書込みタイム・アウト時間設定値を読む
        /// </summary>
        /// <returns>タイムアウト時間[Sec]</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnGetWriteTimeout")]
        private static extern int TmlnGetWriteTimeout();

        /// <summary>
        /// 通信状態を返す
        /// </summary>
        /// <returns>通信中：1、待機中：0、エラー：負数値</returns>
        [DllImport("tmr311.dll", EntryPoint = "TmlnStatus")]
        private static extern int TmlnStatus();

        #endregion
    }
}
