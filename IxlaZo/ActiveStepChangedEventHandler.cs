/*
 * Callback shape taking a sender and ActiveStepChangedEventArgs and returning nothing.
 */
namespace IxlaZo
{
    public delegate void ActiveStepChangedEventHandler(object sender, ActiveStepChangedEventArgs e);
}
