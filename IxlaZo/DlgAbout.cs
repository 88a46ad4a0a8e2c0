using System.Windows.Forms;
using ZalviVo;

namespace IxlaZo
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public class DlgAbout : DlgBase
    {
        public DlgAbout()
        {
            Text = "バージョン情報";
            Icon = Function.AssemblyIcon();
            Body.Controls.Add(new Label { Text = Function.AssemblyProduct(), AutoSize = true });
            Body.Controls.Add(new Label { Text = "Version " + Function.AssemblyVersion(), AutoSize = true });
            Body.Controls.Add(new Label { Text = Function.AssemblyCopyright(), AutoSize = true });
            // This version is taken from the ZalviVo assembly, not from this one.
            Body.Controls.Add(new Label { Text = "ZalviVo " + Function.AssemblyVersion(Function.AssemblyZalviVo()), AutoSize = true });
        }
    }
}
