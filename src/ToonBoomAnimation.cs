using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the animations of its TBData: the first state is the current one, the others wait in
/// the queue; time counts frames and advances by deltaTime * speed * FrameRate each frame.
/// </summary>
public class ToonBoomAnimation : MonoBehaviour, ITBAnimation
{
	public enum Mode
	{
		Once,
		Loop,
	}

	public class State
	{
		public int index;
		public float time;
		public float speed = 1;
		public Mode mode;
		/// <summary>
		/// Share of the state during a cross-fade, 1 when alone.
		/// </summary>
		public float weight = 1;

		public State(int index, Mode mode)
		{
			this.index = index;
			this.mode = mode;
		}
	}

	public TBData data;

	public event System.Action<int> onAnimEvent;

	List<State> states = new List<State>();
	State fadingState;
	float fadeTime;
	float fadeDuration;

	public State playAmination(int index)
	{
		return playAmination(index, Mode.Once);
	}

	public State playAmination(int index, Mode mode)
	{
		states.Clear();
		fadingState = null;
		return addToQueue(index, mode);
	}

	public State addToQueue(int index)
	{
		return addToQueue(index, Mode.Once);
	}

	public State addToQueue(int index, Mode mode)
	{
		var state = new State(index, mode);
		states.Add(state);
		return state;
	}

	public State crossFade(int index, float time = 0.3f)
	{
		return crossFade(index, Mode.Once, time);
	}

	/// <summary>
	/// The current state keeps playing while its weight falls to 0 over time and the new one's
	/// rises to 1; the queue is dropped.
	/// </summary>
	public State crossFade(int index, Mode mode, float time)
	{
		var old = currentState;
		var state = playAmination(index, mode);
		if(old != null)
		{
			fadingState = old;
			fadeTime = 0;
			fadeDuration = time;
			state.weight = 0;
		}
		return state;
	}

	public void clearQueue()
	{
		if(states.Count > 1)
			states.RemoveRange(1, states.Count - 1);
	}

	public int StateCount
	{
		get{
			return states.Count;
		}
	}

	public State animAt(int index)
	{
		return states[index];
	}

	public TBData.AnimationInfo animInfo
	{
		get{
			return data.animationInfo;
		}
	}

	/// <summary>
	/// Null once a play-once state has ended with nothing queued.
	/// </summary>
	public State currentState
	{
		get{
			if(states.Count == 0)
				return null;
			return states[0];
		}
	}

	public float FrameRate
	{
		get{
			return animInfo.frameRate;
		}
	}

	public Color Color
	{
		get{
			return GetComponent<Renderer>().material.color;
		}
		set{
			GetComponent<Renderer>().material.color = value;
		}
	}

	public bool isVisible()
	{
		return GetComponent<Renderer>().isVisible;
	}

	void Update()
	{
		float frames = Time.deltaTime * FrameRate;
		if(fadingState != null)
		{
			fadeTime += Time.deltaTime;
			float w = Mathf.Clamp01(fadeTime / fadeDuration);
			fadingState.time += frames * fadingState.speed;
			fadingState.weight = 1 - w;
			if(currentState != null)
				currentState.weight = w;
			if(w >= 1)
				fadingState = null;
		}

		var state = currentState;
		if(state == null)
			return;

		var clip = animInfo.animations[state.index];
		float from = state.time;
		state.time += frames * state.speed;
		if(state.time < clip.frameCount)
		{
			raiseEvents(clip, from, state.time);
			return;
		}
		raiseEvents(clip, from, clip.frameCount);

		// At the end of a pass the queued state follows; with nothing queued a loop wraps and a
		// play-once state ends.
		if(states.Count > 1)
		{
			states.RemoveAt(0);
		}
		else if(state.mode == Mode.Loop)
		{
			state.time %= clip.frameCount;
			raiseEvents(clip, 0, state.time);
		}
		else
		{
			states.Clear();
		}
	}

	void raiseEvents(TBData.AnimationInfo.Clip clip, float from, float to)
	{
		for(int i = 0; i < clip.eventFrames.Length; i++)
		{
			int f = clip.eventFrames[i];
			if(f >= from && f < to && onAnimEvent != null)
				onAnimEvent(i);
		}
	}
}
