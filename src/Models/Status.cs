/*
 * Enum with values Blank, In and Out, numbered 0 to 2.
 */
namespace ClockInOut.Models
{
    public enum Status
    {
        Blank,
        In,
        Out
    }
}
