/*
 * Puts itself at the frame's center and moves the scale onto its transform, so children get an
 * unscaled frame centered on the origin. For example, 200x100 at scale 2 becomes 100x50 at
 * (-50,-25).
 */
using UnityEngine;
public class ALCenterLayout : ALLayout
{
    public override void layout ( ALLayoutArgs args )
    {
        args = getLayoutArgs(  args );

        tr.localPosition = args.frame.center;


        args.frame.width /= args.scale;
        args.frame.height /= args.scale;

        args.frame.x = args.frame.width * (-.5f);
        args.frame.y = args.frame.height * (-.5f);

        tr.localScale = new Vector3( 1f,1f,1f ) * args.scale;
        
        args.scale = 1f;

        layoutParams = args;

        layoutChildren();

        Dirty = false;
    }
}
