/*
 * Lists which revolved segments are included: all, only the last ones, or none.
 */
namespace Zenrerix
{
    public enum RevolvedSegments
    {
        All = 0,
        LastSegmentsOnly = 1,
        None = 2,
    }
}
