/*
 * Serializable choice of spline interpolation: linear, Bezier or soft.
 */
namespace Spline
{
    [System.Serializable]
    public enum InterpolationMode
    {
        Linear,


        Bezier,


        Soft
    }
}
