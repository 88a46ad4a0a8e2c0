using System.ComponentModel;
using System.Windows.Forms;

using ZalviVo;

namespace IxlaZo
{
	/// <summary>スタティック計測演算Chを表示する</summary>
	public partial class ViewSubCh
	{
		/// <summary>リソース</summary>
		private System.ComponentModel.IContainer components;

		#region プロパティ

		/// <summary>使用していた資源をクリーンアップする</summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

	}	// ViewSubCh
}	// IxlaZo
