using Xunit;
using ZalviVo;

namespace IxlaZo.Tests
{
    public class UndoWorkTests
    {
        [Fact]
        public void AFailedUndoLeavesNothingToUndo()
        {
            using (var undo = new UndoWork())
            {
                // When nothing has been put, GetUndo returns null.
                Assert.Null(undo.GetUndo());        // nothing put: the read fails and the work file is released
                Assert.False(undo.IsUndo);
                // Clear after a failed read must not throw.
                undo.Clear();
            }
        }
    }
}
