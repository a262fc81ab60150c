/*
 * Lists two torus orientations, default and solenoid.
 */
namespace Zenrerix
{
    public enum TorusOrientation
    {
        Default = 0,
        Solenoid = 1,
    }
}
