using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    [Collection("UI")]
    public class FormMainTests
    {
        [Fact]
        public void TheSheetInFrontIsTheActiveOne()
        {
            Function.AppAssembly = typeof(DocumentSetting).Assembly;
            using (var main = new FormMain())
            {
                // as Program.Main leaves them: no file on the command line, the main window known
                Type program = typeof(FormMain).Assembly.GetType("IxlaZo.Program");
                program.GetField("cmdArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
                program.GetField("formMain", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, main);
                main.Show();                                        // opens an empty sheet
                Ui.Field<ToolStripMenuItem>(main, "tsmiNewSheetSetting").PerformClick();
                Assert.True(Ui.WaitFor(() => main.MdiChildren.Length == 2));
                Form sheet1 = main.MdiChildren[0], sheet2 = main.MdiChildren[1];
                Assert.True(Ui.WaitFor(() => Ui.Field<Form>(main, "m_activeSheet") == sheet2));

                sheet1.Activate();                                  // as a click on it does
                Assert.True(Ui.WaitFor(() => Ui.Field<Form>(main, "m_activeSheet") == sheet1), "the sheet clicked is not active");

                sheet1.Close();                                     // the sheet left in front becomes active
                Assert.True(Ui.WaitFor(() => Ui.Field<Form>(main, "m_activeSheet") == sheet2), "the sheet left is not active");
                Assert.True(Ui.Field<ToolStripDropDownButton>(main, "toolSheetSetting").Enabled);
            }
        }
    }
}
