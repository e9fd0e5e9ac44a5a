// Stand-in for the AR SDK (Vuforia): the abstract bases of the SDK's behaviour scripts.
using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// These bases have empty bodies here, unlike the SDK's, which carry the behaviours' settings
	/// and logic, so a subclass gets nothing beyond MonoBehaviour or this stub's
	/// TrackableBehaviour.
	/// </summary>
	public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
	public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
	public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class PropAbstractBehaviour : TrackableBehaviour { }
	public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }
	public abstract class WordAbstractBehaviour : TrackableBehaviour { }
	public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
	public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour { }
	public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
	public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
	public abstract class VideoTextureRendererAbstractBehaviour : MonoBehaviour { }
	public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
	public abstract class WebCamAbstractBehaviour : MonoBehaviour { }

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour
	{
		public Material maskMaterial;
	}
}
