/*
 * Callback shape taking a sender and FileOpenEventArgs and returning nothing.
 */
namespace IxlaZo
{
    public delegate void FileOpenEventHandler(object sender, FileOpenEventArgs e);
}
