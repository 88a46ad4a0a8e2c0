using System;
using System.Reflection;
using System.Windows.Forms;

using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo {
	/// <summary>
	/// ThreadBaseから派生。
	/// ジョブを処理するバックグランド専用スレッド。
	/// ジョブは順番に実行される。
	/// </summary>
	public class ThreadMeter : ThreadBase {
		/*
		monitorValue, buffMeasValueのlock等は外部より実施する。
		*/

		/// <summary>
		/// Meterオブジェクト
		/// </summary>
		public MeterStaticBase Meter;
		/// <summary>
		/// モニタ測定データ
		/// </summary>
		public MeasureValue monitorValue;
		/// <summary>
		/// 測定データ バッファ
		/// </summary>
		public CircularBuffer<MeasureValue> buffMeasValue;
		/// <summary>
		/// 計測スイッチ 切り替え済みか
		/// </summary>
		public bool IsRecodeSwitch;
		/// <summary>
		/// 測定ロジック ジョブ実行中カウント
		/// </summary>
		public int countMeasDoing;

		/// <summary>
		/// True only while countMeasDoing is positive. Zero or a negative count reads as false.
		/// </summary>
		public bool IsMeasureDoing {
			get {
				return (countMeasDoing > 0);
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="main">メインウィンドウ</param>
		public ThreadMeter(Control main) : base(main) {
			Meter = null;
			monitorValue = new MeasureValue(Define.CountMainCh, Define.CountSubCh, Define.CountExtCh);
			buffMeasValue = new CircularBuffer<MeasureValue>(128);
			// Each slot is pre-filled with a MeasureValue sized by the fixed channel counts.
			for (int i = 0; i <= buffMeasValue.Available; i++) {
				buffMeasValue[i] = new MeasureValue(Define.CountMainCh, Define.CountSubCh, Define.CountExtCh);
			}
			// Starts true, which is the same state JobMonitorStop sets after monitoring ends.
			IsRecodeSwitch = true;
			countMeasDoing = 0;
		}

		/// <summary>
		/// エラーイベントをポストする
		/// </summary>
		/// <param name="ex">例外</param>
		/// <param name="job">クラス</param>
		/// <param name="method">メソッド</param>
		public void PostErrEvent(Exception ex, Type job, MethodBase method) {
			// ErrSystem is formatted with the job type's full name and then the method name.
			string msg = string.Format(Properties.Resources.ErrSystem, job.FullName, method.Name);
			PostEvent(new ThrEventArgs(job, ex, msg));
		}

		// メンバ メソッド

		/// <summary>
		/// スレッド終了処理
		/// </summary>
		protected override void ThreadEnding() {
			// Meter stays null until a connection assigns it. In that case there is nothing to
			// close.
			if (Meter == null) {
				return;
			}
			Meter.DoClose();
		}

		#region ジョブ投入

		/// <summary>
		/// ジョブ投入(接続)
		/// </summary>
		/// <param name="meter">測定器</param>
		public void ConnectJob(MeterStaticBase meter) {
			JobConnect job = new JobConnect(this);
			job.Meter = meter;
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(切断)
		/// </summary>
		public void CloseJob() {
			JobClose job = new JobClose(this);
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(スイッチ設定)
		/// </summary>
		/// <param name="meterSwitch">スイッチ設定</param>
		public void SwitchJob(MeterSwitch meterSwitch) {
			JobSwitch job = new JobSwitch(this);
			job.meterSwitch = meterSwitch;
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(モニタ データ収集 開始)
		/// </summary>
		/// <param name="arMainCh">モニタ対象メインCh列挙</param>
		/// <param name="arSubCh">モニタ対象サブCh列挙</param>
		/// <param name="arExtCh">モニタ対象拡張Ch列挙</param>
		public void MonitorJob(int[] arMainCh, int[] arSubCh, int[] arExtCh) {
			JobMonitor job = new JobMonitor(this);
			// Slot 0 holds the lowest main or sub channel and slot 1 the highest, since main and
			// sub share one range. Slots 2 and 3 hold the lowest and highest extended channel.
			// Example: main {3,5}, sub {1}, ext {} gives {1, 5, int.MaxValue, int.MinValue}, so an
			// empty group keeps its sentinel values.
			int[] area = new int[] { int.MaxValue, int.MinValue, int.MaxValue, int.MinValue };
			for (int i = 0; i < arMainCh.Length; i++) {
				area[0] = Math.Min(area[0], arMainCh[i]);
				area[1] = Math.Max(area[1], arMainCh[i]);
			}
			for (int i = 0; i < arSubCh.Length; i++) {
				area[0] = Math.Min(area[0], arSubCh[i]);
				area[1] = Math.Max(area[1], arSubCh[i]);
			}
			for (int i = 0; i < arExtCh.Length; i++) {
				area[2] = Math.Min(area[2], arExtCh[i]);
				area[3] = Math.Max(area[3], arExtCh[i]);
			}
			job.MonitorChArea = area;
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(モニタ データ収集 開始)
		/// </summary>
		public void MonitorJob() {
			JobMonitor job = new JobMonitor(this);
			// Requires Meter to be set. RecodeChArea is read when the job is queued, not when it
			// runs.
			job.MonitorChArea = Meter.RecodeChArea;
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(モニタ データ収集 終了)
		/// </summary>
		public void MonitorStopJob() {
			JobMonitorStop job = new JobMonitorStop(this);
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(単発 測定 データ収集 開始)
		/// </summary>
		/// <param name="torigger">測定トリガ種別</param>
		public void MeasureJob(ToriggerType torigger) {
			JobMeasure job = new JobMeasure(this);
			job.Torigger = torigger;
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(受信測定 データ収集 開始)
		/// </summary>
		public void ReceiveMeasureJob() {
			JobReceiveMeasure job = new JobReceiveMeasure(this);
			AddJob(job);
		}
		/// <summary>
		/// ジョブ投入(初期測定 データ収集 開始)
		/// </summary>
		/// <param name="useChArray">使用Ch配列</param>
		public void InitialMeasureJob(int[] useChArray) {
			JobInitialMeasure job = new JobInitialMeasure(this);
			job.UseChArray = useChArray;
			AddJob(job);
		}

		#endregion

		#region 共有

		/// <summary>
		/// モニタ計測の有無
		/// </summary>
		/// <param name="timeCompare">比較する時刻</param>
		/// <returns>
		///		true=引数の時刻より新しい較正の計測データが存在する。
		///		false=存在しない。
		/// </returns>
		public bool IsMonitorUpdate(DateTime timeCompare) {
			lock (monitorValue) {
				// Returns true only when monitorValue.Time is strictly later than timeCompare.
				// Equal times give false.
				return (DateTime.Compare(timeCompare, monitorValue.Time) < 0);
			}
		}
		/// <summary>
		/// モニタ計測の取得
		/// </summary>
		/// <returns>計測データ</returns>
		public MeasureValue GetMonitorValue() {
			lock (monitorValue) {
				// Returns a clone taken under the lock instead of the shared monitorValue object.
				return (monitorValue.Clone() as MeasureValue);
			}
		}

		/// <summary>
		/// 測定データ 件数の取得
		/// </summary>
		/// <returns>件数</returns>
		public int GetMeasureCount() {
			lock (buffMeasValue) {
				return buffMeasValue.Count;
			}
		}

		/// <summary>
		/// 測定データ 先頭取得＋削除
		/// </summary>
		/// <returns>計測データ</returns>
		public MeasureValue GetMeasureValue() {
			lock (buffMeasValue) {
				// An empty buffer returns null rather than throwing.
				if (buffMeasValue.Count <= 0) {
					return null;
				}
				// The oldest entry is read before EraseFirst drops it, and both steps happen under
				// one lock so no other caller can take the same entry.
				MeasureValue mv = buffMeasValue[0];
				buffMeasValue.EraseFirst();
				return mv;
			}
		}

		/// <summary>
		/// 測定データ クリア
		/// </summary>
		public void ClearMeasureValues() {
			lock (buffMeasValue) {
				while (buffMeasValue.Count > 0) {
					buffMeasValue.EraseFirst();
				}
			}
		}
		#endregion
	}
}
