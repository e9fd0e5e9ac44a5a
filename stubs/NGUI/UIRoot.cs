// Stand-in for the NGUI UI library: UIRoot.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
