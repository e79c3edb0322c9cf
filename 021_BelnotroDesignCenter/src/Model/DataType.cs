/*
 * Value kinds for the model; Default is zero and the rest count up from one.
 */
namespace Belnotro.DesignCenter.Model
{
    public enum DataType
    {
        Default = 0,
        Text,
        Font,
        File,
        Number,
        Boolean,
        Color,
        Variable,
        Direction,
        DataSet
    }
}
