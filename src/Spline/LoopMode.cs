/*
 * Serializable choice of whether a spline is open or looped.
 */
namespace Spline
{
    [System.Serializable]
    public enum LoopMode
    {
        Open,
        Looped
    }
}
