/*
 * Concrete keep-alive component that must share its object with a QCARBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
	[RequireComponent(typeof(QCARBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {
        public KeepAliveBehaviour()
        {

        }
    }
}
