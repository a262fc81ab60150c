/*
 * Names the single window message value used here.
 */
namespace BiotSavart.Source.Utilities
{
    public enum WindowMessages
    {
        wmSysCommand = 274,
    }
}
