/*
 * Fades a sprite's color to a target color as an action runs, stopping once the sprite is gone.
 */
using UnityEngine;

public class ChangeSpriteColor : AbstractAction
{
	public Color dif;
    public Color targetColor;

    public Sprite sprite;

    public ChangeSpriteColor(float time, Sprite sprite, Color target)
        : base(time)
    {
        this.sprite = sprite;
        this.targetColor = target;
    }

    public override void fire()
    {
        dif = targetColor - sprite.color;
        base.fire();
    }

    public override void Update(float deltaTime, float progress)
    {

        if (sprite)
        {
			// Progress 0 gives the start color and progress 1 gives the target.
			sprite.color = targetColor + ( progress-1 )*dif;
        }
        else
            stop();


    }
}
