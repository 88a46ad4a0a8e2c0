namespace ZalviVo.DynamicMeas
{
	/// <summary>
	/// 測定器JOBのベースクラス
	/// </summary>
	public class JobBase
	{
		/// <summary>
		/// スレッド情報
		/// </summary>
		protected ThreadBase Owner;

		/// <summary>
		/// 初期設定済みフラグ
		/// </summary>
		public bool Initial { get; protected set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="owner">スレッド情報</param>
		public JobBase(ThreadBase owner)
		{
			this.Initial = false;
			this.Owner = owner;
		}

		/// <summary>
		/// JOBの初期設定
		/// </summary>
		public virtual void DoInitial()
		{
			this.Initial = true;
			// Initial is set first, so handlers of this event already see the job as initialised.
			this.Owner.PostEvent(this.GetType(), EventType.Initial);
		}

		/// <summary>
		/// JOBの実行
		/// </summary>
		/// <returns>JOBの実行結果</returns>
		public virtual JobResult DoJob()
		{
			this.Owner.PostEvent(this.GetType(), EventType.Complete);
			// By default a job runs once, reports completion and asks to be destroyed.
			return JobResult.Destroy;
		}
	}
}
