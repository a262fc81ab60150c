/*
 * Reports whether reading text succeeded (0) or failed (1).
 */
namespace BiotSavart
{
    public enum ReadTextResult
    {
        Success = 0,
        Fail = 1,
    }
}
