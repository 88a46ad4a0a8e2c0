/*
 * Callback shape taking a sender and ThrEventArgs and returning nothing.
 */
namespace IxlaZo
{
    public delegate void ThrEventHandle(object sender, ThrEventArgs e);
}
