/*
 * Drives the MDI main window while it is shown. Start sets the static state that Program keeps and
 * waits for the empty sheet the window opens. The tests then check which sheet is active, which
 * files FileOpen accepts, that a cancelled save keeps a modified sheet open, and that Morikae on a
 * filtered measured-data view shifts the later steps. The UI collection keeps these tests from
 * running in parallel with the other UI tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo.Tests
{
    [Collection("UI")]
    public class FormMainTests
    {
        /// <summary>The main window as Program.Main leaves it: no file on the command line, the main window known, an empty sheet open.</summary>
        private static FormMain Start()
        {
            // AppAssembly is set before FormMain is built. Program keeps cmdArgs and formMain in
            // private static fields, so reflection fills them with no arguments and this window
            // before it is shown. A wrong field name makes GetField return null, and SetValue then
            // throws.
            Function.AppAssembly = typeof(DocumentSetting).Assembly;
            var main = new FormMain();
            Type program = typeof(FormMain).Assembly.GetType("IxlaZo.Program");
            program.GetField("cmdArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
            program.GetField("formMain", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, main);
            main.Show();
            Assert.True(Ui.WaitFor(() => main.MdiChildren.Length == 1));
            return main;
        }

        [Fact]
        public void TheSheetInFrontIsTheActiveOne()
        {
            using (var main = Start())
            {
                // The new-sheet menu item adds a second child, which becomes m_activeSheet once it
                // opens.
                Ui.Field<ToolStripMenuItem>(main, "tsmiNewSheetSetting").PerformClick();
                Assert.True(Ui.WaitFor(() => main.MdiChildren.Length == 2));
                Form sheet1 = main.MdiChildren[0], sheet2 = main.MdiChildren[1];
                Assert.True(Ui.WaitFor(() => Ui.Field<Form>(main, "m_activeSheet") == sheet2));

                sheet1.Activate();                                  // as a click on it does
                Assert.True(Ui.WaitFor(() => Ui.Field<Form>(main, "m_activeSheet") == sheet1), "the sheet clicked is not active");

                // Closing sheet1 leaves sheet2 in front, so m_activeSheet must move to it and the
                // sheet tool button must stay enabled.
                sheet1.Close();                                     // the sheet left in front becomes active
                Assert.True(Ui.WaitFor(() => Ui.Field<Form>(main, "m_activeSheet") == sheet2), "the sheet left is not active");
                Assert.True(Ui.Field<ToolStripDropDownButton>(main, "toolSheetSetting").Enabled);
            }
        }

        [Fact]
        public void OnlyASheetFileAlreadyOpenIsRefused()
        {
            string[] dirs = { Path.Combine(Path.GetTempPath(), "IxlaZoA"), Path.Combine(Path.GetTempPath(), "IxlaZoB") };
            // Both files are named sheet.Sdf but sit in different folders, so only the full path
            // tells them apart.
            string[] paths = dirs.Select(dir => Path.Combine(Directory.CreateDirectory(dir).FullName, "sheet.Sdf")).ToArray();
            try
            {
                // Each file holds an empty sheet written by WriteFile, which FileOpen accepts.
                foreach (string path in paths) new DocumentSetting().WriteFile(path);
                using (var main = Start())
                {
                    Assert.True(main.FileOpen(paths[0]));
                    Ui.Answer(DialogResult.OK);
                    Assert.True(main.FileOpen(paths[1]), "a sheet of the same name in another folder is refused");
                    Assert.False(main.FileOpen(paths[0]));                                  // refused with the message
                    Assert.False(main.FileOpen(Path.ChangeExtension(paths[0], ".txt")));     // not a setting sheet: nothing opened
                    // The three children are the empty sheet from Start plus the two files opened;
                    // neither refused call added a child.
                    Assert.Equal(3, main.MdiChildren.Length);
                }
            }
            finally
            {
                // Recursive deletion removes each folder together with its sheet file, even when
                // an assertion has failed.
                foreach (string dir in dirs) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AModifiedSheetThatIsNotSavedOnClosingStaysOpen()
        {
            using (var main = Start())
            {
                var sheet = (MdiSheetSetting)main.MdiChildren[0];
                // ModifyEnd leaves the document marked modified, so closing the sheet leads to the
                // save question.
                sheet.Document.ModifyEnd();
                Ui.Answer(DialogResult.Yes, DialogResult.Cancel);   // save it, then cancel the file dialog
                sheet.Close();
                // Cancelling the save cancels the close: the sheet is not disposed, is still the
                // first child and is still modified.
                Assert.False(sheet.IsDisposed, "the sheet closed unsaved");
                Assert.Same(sheet, main.MdiChildren[0]);
                Assert.True(sheet.Document.Modify);
            }
        }

        [Fact]
        public void MorikaeOnTheRowsTheFilterShowsMovesTheLaterSteps()
        {
            using (var main = Start())
            {
                var sheet = (MdiSheetSetting)main.MdiChildren[0];
                DocumentSetting doc = sheet.Document;
                doc.SubChs[0].Use = true;
                doc.MeasData.UpdateColumns(doc);
                // Rows 0 and 2 are Manual and rows 1 and 3 are Interval, so the filter shows steps
                // 1 and 3, with Sub0 values 10 and 110, as grid rows 0 and 1.
                double[] values = { 10, 20, 110, 120 };             // the sensor was re-mounted before step 3
                for (int step = 0; step < values.Length; step++)
                {
                    doc.MeasData.Rows[step]["Torigger"] = step % 2 == 0 ? ToriggerType.Manual : ToriggerType.Interval;
                    doc.MeasData.Rows[step]["Sub0"] = values[step];
                    doc.MeasData.Rows[step]["Time"] = DateTime.Now;
                }
                doc.MeasData.Rows[4]["Torigger"] = ToriggerType.Interval;   // a fifth step measured without Sub0
                doc.MeasData.Rows[4]["Time"] = DateTime.Now;
                doc.IsRowFilter = true;                             // only the manual steps 1 and 3 are shown
                doc.DataRowFilter = ToriggerType.Manual;
                Ui.Field<ToolStripButton>(sheet, "toolMeasData").PerformClick();
                var view = Ui.Field<ViewMeasData>(sheet, "viewMeasData");
                DataGridView grid = Ui.Field<DataGridView>(view, "dataGridView");
                Assert.True(Ui.WaitFor(() => grid.RowCount >= 2));
                grid["Sub0", 0].Value = 10.0;                        // an edit that leaves the value as it is
                // Writing a cell's own value back must not leave an undo step.
                Assert.False(view.IsUndo, "an unchanged value is recorded as an edit");
                grid.ClearSelection();
                // Selecting the Sub0 cells of both shown rows makes Morikae available.
                grid["Sub0", 0].Selected = grid["Sub0", 1].Selected = true;
                Assert.True(view.IsMorikae);

                Ui.Answer(DialogResult.Yes);
                // The menu handler is called directly with its menu item as sender.
                view.tsmiMorikae_Click(Ui.Field<ToolStripMenuItem>(view, "tsmiMorikae"), EventArgs.Empty);
                // The two selected cells differ by 110 - 10 = 100, so steps 3 and 4 drop by 100 to
                // 10 and 20 while steps 1 and 2 stay as they were. Step 4 moves even though the
                // filter hides it, step 5 stays empty because it has no Sub0, and the channel's
                // Offset records 100.
                Assert.Equal(new[] { 10.0, 20, 10, 20 }, new[] { 0, 1, 2, 3 }.Select(step => (double)doc.MeasData.Rows[step]["Sub0"]));
                Assert.Equal(DBNull.Value, doc.MeasData.Rows[4]["Sub0"]);
                Assert.Equal(100, doc.SubChs[0].Offset);
            }
        }
    }
}
