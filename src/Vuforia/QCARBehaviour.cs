using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Behaviour which controls the instantiation and configure the IUnityPlayer
    /// associated with its gameObject.
    /// </summary>
    public class QCARBehaviour : QCARAbstractBehaviour
    {
        #region PROTECTED_METHODS

        /// <summary>
        /// The checks run in order: Android, then iOS, then play mode; if none matches, the null
        /// player stays.
        /// </summary>
        protected void Awake()
        {
            // Determine and instantiate the appropriate type of UnityPlayer
            IUnityPlayer unityPlayer = new NullUnityPlayer();
            if (Application.platform == RuntimePlatform.Android)
            {
                unityPlayer = new AndroidUnityPlayer();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                unityPlayer = new IOSUnityPlayer();
            }
            else if (QCARRuntimeUtilities.IsPlayMode())
            {
                unityPlayer = new PlayModeUnityPlayer();
            }

            // The player is set before the factory starter is added, because adding a component to
            // an active object runs its Awake at once.
            SetUnityPlayerImplementation(unityPlayer);

            // HACK: Put the ComponentFactoryStarterBehaviour on the game object to trigger
            // the init step for the internal component factory
            gameObject.AddComponent<ComponentFactoryStarterBehaviour>();
        }
        
        #endregion // PROTECTED_METHODS
    }
}
