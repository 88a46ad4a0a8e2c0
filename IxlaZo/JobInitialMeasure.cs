/*
 * Measures each run of consecutive channels in UseChArray as its own channel area, then merges all
 * the replies into one Initial-tagged entry in the owner's shared buffer. Recording is switched
 * off meanwhile, and the prior scan area and switch state are restored afterwards. countMeasDoing
 * stays raised from construction to Dispose, which makes JobMonitor return early.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo {
	/// <summary>
	/// ジョブ 初期測定。
	/// m_ownerはThreadMeter。
	/// </summary>
	public class JobInitialMeasure : JobBase {
		/// <summary>
		/// 利用Ch配列
		/// </summary>
		public int[] UseChArray;

		public JobInitialMeasure(ThreadBase owner) : base(owner) {
			(owner as ThreadMeter).countMeasDoing++;
		}

		public override void Dispose() {
			if (IsDispose == false) {
				(m_owner as ThreadMeter).countMeasDoing--;
			}
			base.Dispose();
		}

		/// <summary>
		/// ジョブ処理
		/// </summary>
		/// <returns>結果コード</returns>
		public override JobResult DoJob() {
			ThreadMeter thrmeter = m_owner as ThreadMeter;
			if (thrmeter.Meter.IsEnableInterface == false) {
				return JobResult.Destroy;
			}
			try {
				DateTime dateTime = DateTime.Now;
				bool isForeRecodeSwitch = thrmeter.IsRecodeSwitch;
				if (isForeRecodeSwitch == true) {
					thrmeter.Meter.DoRecodeSwitch(false);
					thrmeter.IsRecodeSwitch = false;
				}

				// すべてのチェック済みチャンネルとそれに挟まれたチャンネルを求める。
				int[] scanArea = thrmeter.Meter.NowChArea;
				int areaFirst = int.MinValue, areaLast = int.MinValue;
				// The extra -1 slot is a sentinel that ends the last run, so that run is measured
				// inside the loop like the others.
				int[] array = new int[UseChArray.Length + 1];
				Array.Copy(UseChArray, array, UseChArray.Length);
				array[array.Length - 1] = -1;

				List<string> mtext = new List<string>();
				string s = null;
				// Example, provided IsValid rejects int.MinValue: {1,2,3,7,8} plus -1 opens a run
				// at 1 and extends it to 1..3. The 7 measures {1,3} and starts a new run, which 8
				// extends to 7..8. The -1 then measures {7,8}. Duplicate or descending channels
				// each start a new run.
				for (int i = 0; i < array.Length; i++) {
					if (Function.IsValid(areaFirst) == false) {
						areaFirst = areaLast = array[i];
						continue;
					}
					if (array[i] == areaLast + 1) {
						areaLast = array[i];
						continue;
					}
					thrmeter.Meter.DoMeasureChArea(new int[] { areaFirst, areaLast });
					thrmeter.Meter.DoInitialMeasure(out s);
					mtext.Add(s);
					areaFirst = areaLast = array[i];
				}
				thrmeter.Meter.DoMeasureChArea(scanArea);
				if (isForeRecodeSwitch == true) {
					thrmeter.Meter.DoRecodeSwitch(true);
					thrmeter.IsRecodeSwitch = true;
				}

				lock (thrmeter.buffMeasValue) {
					// When the buffer is full the oldest entry is dropped. The slot just past the
					// newest, one of the objects ThreadMeter's constructor preallocates, is then
					// reused.
					if (thrmeter.buffMeasValue.Count >= thrmeter.buffMeasValue.Available) {
						thrmeter.buffMeasValue.EraseFirst();
					}
					MeasureValue mv = thrmeter.buffMeasValue[thrmeter.buffMeasValue.Count];
					mv.Initial();
					for (int i = 0; i < mtext.Count; i++) {
						s = mtext[i];
						thrmeter.Meter.MeasureStringToValue(mv, in s);
					}
					mv.Time = dateTime;
					mv.Torigger = ToriggerType.Initial;
					thrmeter.buffMeasValue.InsertLast(mv);
				}
			} catch (Exception ex) {
				// On any exception, including a null UseChArray, the area and switch restores are
				// skipped and the meter is closed.
				thrmeter.Meter.DoClose();
				thrmeter.PostErrEvent(ex, GetType(), MethodBase.GetCurrentMethod());
			}
			return JobResult.Destroy;
		}
	}
}
