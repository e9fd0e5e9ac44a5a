/*
 * Sits at the top of the layout tree. Start creates the Layer, builds a context that points at
 * this root, runs onInit so callers can build children, and then lays out the whole tree over the
 * layer's size. Each Update lays out everything again if the camera aspect has changed. Otherwise
 * it lays out only the layouts that marked themselves dirty since the last frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Root of the layout engine.
/// </summary>
[ExecuteInEditMode]
public class ALRootLayout : ALLayout
{
    protected Camera mainCam;
    private float aspect;
    private List<ALLayout> dirtyList;
    public Layer layer;

    public Action<ALRootLayout> onInit;
    void Start ()
    {
        // Created before init and onInit, because children marked dirty while being built register
        // here.
        dirtyList = new List<ALLayout>();
        layer = gameObject.AddComponent<Layer>();
        layer.Z = 5f;

        mainCam = Camera.main;

        aspect = mainCam.aspect;

        init( layer, getContext() );

        if ( this.onInit != null )
        {
            this.onInit( this );
            // Cleared so the callback runs only once.
            this.onInit = null;
        }

        layout( getLayoutParams() );
    }
    
    public float Aspect
    {
        get{
            return aspect;
        }
    }

    protected virtual ALContext getContext()
    {
        return new ALContext(){ root = this };
    }

    protected virtual ALLayoutArgs getLayoutParams()
    {
        return new ALLayoutArgs()
        {
            scale = 1,
            frame = new Rect( 0,0,layer.size.x,layer.size.y )
        };
    }

    void Update ()
    {
        var aspect = Layer.aspect( mainCam );

        if ( Mathf.Abs( this.aspect - aspect ) > 0.0001f )
        {
            layer.Z = layer.Z;

            this.aspect = aspect;

            layout( getLayoutParams() );

            // The full layout already covered every dirty layout, so the list is dropped.
            dirtyList.Clear();
        }
        else if ( dirtyList.Count > 0 )
        {
            // Count is read on each pass, so entries added during the loop are also visited.
            for ( int i = 0; i < dirtyList.Count; i ++ )
            {
                dirtyList[i].layoutIfNeeded();
            }
            dirtyList.Clear();
        }
    }

    internal void becomeDirty (ALLayout aLLayout)
    {
        dirtyList.Add( aLLayout );
    }
    
}
