/*
 * Three outcomes, implicitly numbered: Complete zero, Cancel one, Error two.
 */
namespace IxlaZo
{
    public enum EventType
    {
        Complete,
        Cancel,
        Error,
    }
}
