/*
 * Six edit commands (undo, redo, down-copy, delete, paste, copy), each pairing a read-only Is
 * property with a void Do method.
 */
namespace IxlaZo
{
    public interface IEdit
    {
        bool IsUndo { get; }
        void DoUndo();

        bool IsRedo { get; }
        void DoRedo();

        bool IsDownCopy { get; }
        void DoDownCopy();

        bool IsDelete { get; }
        void DoDelete();

        bool IsPaste { get; }
        void DoPaste();

        bool IsCopy { get; }
        void DoCopy();
    }
}
