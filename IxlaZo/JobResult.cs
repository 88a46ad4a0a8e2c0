/*
 * Three job outcomes, implicitly numbered: Normal zero, Continue one, Destroy two.
 */
namespace IxlaZo
{
    public enum JobResult
    {
        Normal,
        Continue,
        Destroy,
    }
}
