/*
 * Contract for a Toon Boom animation player whose states are addressed by integer index. It can
 * play, cross-fade or queue states, and it reads back the state count, the current state, the
 * frame rate and the color. It also raises integer animation events. ITBAnimationOwner pairs such
 * a player with its Transform.
 */
using UnityEngine;
using System;

public interface ITBAnimation
{
	event System.Action<int> onAnimEvent;
	
	
	/// <summary>
	/// The fade time defaults to 0.3 when it is omitted.
	/// </summary>
	ToonBoomAnimation.State crossFade(int index, float time = 0.3f);
	ToonBoomAnimation.State crossFade(int index, ToonBoomAnimation.Mode mode, float time);
	ToonBoomAnimation.State playAmination(int index);
	ToonBoomAnimation.State playAmination(int index, ToonBoomAnimation.Mode mode);
	void clearQueue();
	ToonBoomAnimation.State addToQueue(int index);
	ToonBoomAnimation.State addToQueue(int index, ToonBoomAnimation.Mode mode);
	
	int StateCount{get;}
	ToonBoomAnimation.State animAt(int index);
	TBData.AnimationInfo animInfo{get;}
	ToonBoomAnimation.State currentState{get;}
	float FrameRate{get;}
	Color Color{get;set;}
	
	bool isVisible ();
}

public interface ITBAnimationOwner
{
	Transform tr{get;}
	ITBAnimation anim{get;}
}
