/*
 * Plays ranges of a frames list on a Sprite by copying one frame into it each Update. Requests
 * wait in a FIFO queue and only the head plays; time counts list positions, advanced at FRAME_RATE
 * times speed per second. OneShot, Backward and PingPong dequeue when done, letting the next entry
 * start, while Loop and PingPongLoop repeat until clearQueue or playAnimation. Animation start and
 * end index the frames list, which the static addFrames helpers fill by name from a sheet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SpriteAnimation : MonoBehaviour {
    
    /// <summary>
    /// At speed 1 time grows by 60 per second, so each list entry shows for a sixtieth of a second.
    /// </summary>
    public const float FRAME_RATE = 60;
    public Sprite sprite;
    public List<Animation> animations;
    public enum PlayMode
    {
        OneShot = 1,
        Loop = 2,
        PingPong = 3,
        PingPongLoop = 4,
        Backward = 5,

    }
    public struct Animation
    {
        public int start;
        public int end;
        /// <summary>
        /// Inclusive range: start 3 and end 7 give 5 frames.
        /// </summary>
        public int count{
            get{return 1+end-start;}
        }
        /// <summary>
        /// Seconds for one pass: 5 frames at speed 0.5 take 5/30 s.
        /// </summary>
        public float period(float speed){return count/(speed*FRAME_RATE);}
        public Animation(int start, int end, PlayMode mode)
        {
            this.start = start;
            this.end = end;
            this.mode = mode;
        }
        public PlayMode mode;
    }
    struct PlayProps
    {
        public Animation anim;
        public int frameCount{get{return anim.count;}}
        /// <summary>
        /// Held per entry, so a queued play can override anim.mode.
        /// </summary>
        public PlayMode mode;
        public float speed;

    }
    Queue<PlayProps> animQueue;
    public float time;
    public List<Frame> frames;
    /// <summary>
    /// Replaces any serialized animations and frames lists with empty ones.
    /// </summary>
    void Awake()
    {
        animations = new List<Animation>(1);
        animQueue = new Queue<PlayProps>(0);
        frames = new List<Frame>(2);

        time = 0;
    }
    public void playAnimation(float speed, Animation anim, PlayMode mode)
    {
        clearQueue();
        addToQueue(speed, anim,mode);
    }
    public void playAnimationAt(float speed,int animIndex)
    {
        Animation anim = animations[animIndex];
        playAnimation(speed,anim, anim.mode);
    }
    public void playAnimationAt(float speed,int index, PlayMode mode)
    {
        playAnimation(speed, animations[index], mode);
    }
    public void addToQueue(float speed, Animation anim, PlayMode mode)
    {
        PlayProps pp;
        pp = new PlayProps();
        pp.speed = speed;
        pp.anim = anim;
        pp.mode = mode;
        animQueue.Enqueue(pp);
    }
    public void addToQueueAt(float speed, int animIndex){
        Animation anim = animations[animIndex];
        addToQueue(speed, anim, anim.mode);
    }
    public void addToQueueAt(float speed, int index, PlayMode mode)
    {
        addToQueue(speed, animations[index], mode);
    }
    public void clearQueue()
    {
        time = 0;
        animQueue.Clear();
    }
    public static void addFrames(string str,int start, int end,ref int count, int decimalCount,SpriteAnimation anim, SpriteSheet sheet,int step = 1){
        addFrames (str, start, end, ref count, decimalCount, anim.frames, sheet,step);
    }
    /// <summary>
    /// Each name is str, then the number zero-padded to decimalCount digits, then .png. For
    /// example, str run, numbers 1 to 3 and decimalCount 3 give run001.png to run003.png. count
    /// grows by one per frame added.
    /// </summary>
    public static void addFrames(string str,int start, int end,ref int count,int decimalCount, List<Frame> frames,SpriteSheet sheet,int step = 1){
        var zeros = new string ('0', decimalCount);
        for (int i = start; i <= end; i+=step) {
            addFrame(str+i.ToString (zeros) +".png", frames,sheet);
            count++;
        }
    }
    public static void addFrame(string fname,SpriteAnimation anim,SpriteSheet sheet){
        anim.frames.Add (sheet.getFrame(fname));        
    }
    public static void addFrame(string fname,List<Frame> frames, SpriteSheet sheet){
        frames.Add (sheet.getFrame (fname));        
    }
	// Use this for initialization
	void Start () {
	    if(sprite == null)
        {
            sprite = GetComponent<Sprite>();
        }
	}
    int getIndex(PlayProps pp, int time)
    {
        return time + pp.anim.start;
    }
    /// <summary>
    /// Truncates, so time 2.7 with start 4 gives index 6.
    /// </summary>
    int getIndex(PlayProps pp, float time)
    {
        return (int)(time + pp.anim.start);
    }
    public int lastFrameIndex;
    void Update()
    {
        // Reset each frame; with an empty queue the sprite's frame is left as it is.
        lastFrameIndex = 0; 
        if(animQueue.Count > 0)
        {
            PlayProps props = animQueue.Peek();
            switch(props.mode)
            {
                // Plays start to end; once time reaches count, the entry is dequeued showing end.
                case PlayMode.OneShot:
                    if(time >= props.anim.count)
                    {
                        animQueue.Dequeue();
                        time = 0;
                        lastFrameIndex = props.anim.end;
                    }
                    else
                    {
                        lastFrameIndex = getIndex(props,time);
                    }
                break;
                // Counts down from end and dequeues one step earlier than OneShot. With count 5,
                // time 0 shows end and the entry ends once time reaches 4, showing start.
                case PlayMode.Backward:
                    if(time+1 >= props.anim.count)
                    {
                        animQueue.Dequeue();
                        time = 0;
                        lastFrameIndex = props.anim.start;
                    }
                    else
                    {
                        lastFrameIndex = getIndex(props,props.frameCount-1-time);
                    }
                break;
                case PlayMode.Loop:
                    {
                        float mod = time % props.frameCount;
                        lastFrameIndex = getIndex(props,mod);
                    }
                break;
                // Runs to end and back once. With count 5, lastC is 4: time 6 mirrors to 2, and
                // from time 8 on the entry dequeues showing start.
                case PlayMode.PingPong:
                    {
                        float lastC =  props.frameCount - 1;
                        float ftime = time;
                        if (time >= lastC * 2)
                        {
                            lastFrameIndex = props.anim.start;
                            time = 0;
                            animQueue.Dequeue();
   
                        } else
                        {
                            if (ftime > lastC)
                            {
                                ftime = 2 * lastC - ftime;
                            }    
                            lastFrameIndex = getIndex(props, ftime);
                        }
                    }
                break;
                // Same mirror as PingPong on whole times, wrapped every 2*lastC so it repeats.
                case PlayMode.PingPongLoop:
                    {
                        int lastC = props.frameCount - 1;
                        int itime = ((int)time) % (lastC * 2);
                        if (itime > lastC)
                        {
                            itime = 2 * lastC - itime;
                        }
                        lastFrameIndex = getIndex(props, itime);
                    }
                break;
            }
            // Advanced after the index is chosen, so the first Update of an entry shows its start
            // frame.
            time += Time.deltaTime * props.speed * FRAME_RATE;
            // lastFrameIndex indexes frames, so every start and end must be valid positions in
            // that list.
            sprite.Frame = frames[lastFrameIndex];
                    

        }
    }
}
