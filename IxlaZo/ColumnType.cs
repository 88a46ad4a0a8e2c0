/*
 * Column kinds, implicitly numbered from Step as zero through DataNo as seven.
 */
namespace IxlaZo
{
    public enum ColumnType
    {
        Step,
        Time,
        Torigger,
        Comment,

        Main,
        Sub,
        Extend,

        DataNo,
    }
}
