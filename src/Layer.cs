using UnityEngine;

/// <summary>
/// Plane facing the main camera at distance Z; its origin is the camera's left-bottom corner and
/// size is what the camera sees there.
/// </summary>
public class Layer : MonoBehaviour
{
    float z;
    public Vector2 size;

    /// <summary>
    /// Setting it moves the layer and recomputes size, so it is set again when the aspect changes.
    /// </summary>
    public float Z
    {
        get{
            return z;
        }
        set{
            z = value;
            var cam = Camera.main;
            var tr = transform;
            tr.position = getLeftBottomCornerPos( z, cam, Vector2.zero );
            tr.rotation = cam.transform.rotation;
            size = visibleSize( z, cam );
        }
    }

    public static float aspect( Camera cam )
    {
        return cam.aspect;
    }

    static Vector2 visibleSize( float distance, Camera cam )
    {
        float height;
        if ( cam.orthographic )
            height = cam.orthographicSize * 2;
        else
            height = 2 * distance * Mathf.Tan( cam.fieldOfView * .5f * Mathf.Deg2Rad );
        return new Vector2( height * aspect( cam ), height );
    }

    /// <summary>
    /// World position of the camera's left-bottom corner at distance, moved by offset in the
    /// camera's x and y.
    /// </summary>
    public static Vector3 getLeftBottomCornerPos( float distance, Camera cam, Vector2 offset )
    {
        var ctr = cam.transform;
        var s = visibleSize( distance, cam );
        var corner = new Vector3( offset.x - s.x * .5f, offset.y - s.y * .5f, distance );
        return ctr.position + ctr.rotation * corner;
    }

    /// <summary>
    /// Where the screen position's ray meets the layer, in the layer's units.
    /// </summary>
    public Vector2 convertMousePos( Vector3 mousePosition )
    {
        return transform.localZPanelOffset( Camera.main.ScreenPointToRay( mousePosition ) );
    }
}
