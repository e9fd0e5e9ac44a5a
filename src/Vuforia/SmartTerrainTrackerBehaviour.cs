/*
 * Concrete smart terrain tracker component with only an empty constructor.
 */
using UnityEngine;

namespace Vuforia
{
    public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
    {
        public SmartTerrainTrackerBehaviour()
        {

        }
    }
}
