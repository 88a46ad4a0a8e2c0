/*
 * Callback shape taking a sender and MeasureEventArgs and returning nothing.
 */
namespace IxlaZo
{
    public delegate void MeasureEventHandler(object sender, MeasureEventArgs e);
}
