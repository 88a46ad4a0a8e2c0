namespace IxlaZo
{
	using System.ComponentModel;
	using System.Windows.Forms;

	using ZalviVo;

	/// <summary>外部記録Chを表示する</summary>
	public partial class ViewExtCh : ViewChBase
	{
		/// <summary>リソース</summary>
		private System.ComponentModel.IContainer components;

		#region プロパティ

		/// <summary>使用していた資源をクリーンアップする</summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
