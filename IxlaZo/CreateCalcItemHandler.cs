/*
 * Factory callback that builds a CalcItem from text passed as a read-only reference.
 */
namespace IxlaZo
{
    public delegate CalcItem CreateCalcItemHandler(in string text);
}
