/*
 * Contract with a single member that shows or hides the measure panel by a boolean.
 */
namespace IxlaZo
{
    public interface IView
    {
        void OnShowMeasurePanel(bool show);
    }
}
