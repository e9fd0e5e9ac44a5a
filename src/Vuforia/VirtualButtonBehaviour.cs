/*
 * Concrete virtual button component with only an empty public constructor.
 */
using UnityEngine;

namespace Vuforia
{
    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
    {
        public VirtualButtonBehaviour()
        {

        }
    }
}
