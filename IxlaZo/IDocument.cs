/*
 * Contract for a document that exposes its file path, offers three save operations that report
 * success as bool, and accepts measurement updates and measure-panel display requests.
 */
namespace IxlaZo
{
    public interface IDocument
    {
        string FilePath { get; }

        bool SaveAs();
        bool SaveOver();
        bool SaveFile(string path);

        void MeasureUpdate(MeasureEventArgs args);

        void OnShowMeasurePanel(bool show, DocumentSetting docMeasure);
    }
}
