/*
 * Abstract Unity component base that exposes its layout data through one abstract read-write
 * property.
 */
using UnityEngine;

public abstract class ALayoutBehaviour : MonoBehaviour, ILayoutItem {

    #region ILayoutItem Members

    public abstract LayoutItemData Data { get; set; }

    #endregion
}
