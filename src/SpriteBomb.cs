/*
 * Breaks a sprite frame into a grid of pieces kept as particles, each with the frame rectangle it
 * shows. Awake adds legacy emitter, animator and renderer components with emission off, and the
 * public properties read and write their settings. destroyg fills the parallel particles and
 * frames lists. Update ages, accelerates and moves each particle and removes spent ones together
 * with their rectangles, so the two lists stay aligned. The Sprite overload of destroy passes the
 * sprite's position, z angle, frame and anchor to the six-argument destroy, which zeroes the
 * animator force.
 */
using UnityEngine;
using System.Collections.Generic;



public class SpriteBomb : MonoBehaviour {

	public string objectName;
	
	public bool randomShape;
	
	protected List<UnityEngine.Particle> particles;
	protected List<Rect> frames;
	public struct Particle{
		public short randomSeed;
		public Vector2 bottomRight;
		public Vector2 topLeft;
		public Vector3 pos;
		public Vector3 velocity;
		public float rotation;
		public float angularVelocity;
		public float time;
		public Vector2 size;
	}
	/// <summary>
	/// Min and max energy are set equal so every particle gets the same life; the getter reads the
	/// minimum.
	/// </summary>
	public float lifeTime{
		get{return pe.minEnergy;} 
		set{
			pe.minEnergy = value;
			pe.maxEnergy= value;		
		}
	}
	/// <summary>
	/// Kept as the animator's y force relative to Physics.gravity.y: weight 1 with gravity -9.81
	/// stores -9.81.
	/// </summary>
	public float gravityWeight{
		get{return pa.force.y / Physics.gravity.y;}
		set{
			var f = pa.force;
			f.y = Physics.gravity.y*value;
			pa.force = f;		}
	}
	public Vector2 velocity
	{
		get{return pe.localVelocity;}
		set{pe.localVelocity = value;}
	}
	public Vector2 randomVelocity
	{
		get{return pe.rndVelocity;}
		set{pe.rndVelocity = value;}
	}
	
	public float angularVelocity
	{
		get{return pe.angularVelocity;}
		set{pe.angularVelocity = value;}
	}
	public float randomAngularVelocity
	{
		get{return pe.rndAngularVelocity;}
		set{pe.rndAngularVelocity = value;}
	}
	protected virtual void Awake(){
		initParticle ();
		particles = new List<UnityEngine.Particle> ();
		frames = new List<Rect> ();
		AutoDestroy = false;
	}
	void initParticle(){
		var go = this.gameObject;
		pe = go.AddComponent<EllipsoidParticleEmitter>();
		pe.useWorldSpace = true;
		pe.emit = false;
		pa = go.AddComponent<ParticleAnimator>();
		pr = go.AddComponent<ParticleRenderer>();

	}

	public ParticleEmitter pe;
	public ParticleAnimator pa;
    public ParticleRenderer pr;
    public bool AutoDestroy;
	/// <summary>
	/// Write-only; assigns the sheet's material to the renderer, so Awake must have created pr.
	/// </summary>
	public int SheetIndex{
		set{
			var sheet = SpriteSheetManager.Singelton.getSheet(value);
			var mat = sheet.Material;
			pr.sharedMaterial = mat;
		}
	}
	public void reset(){
		randomShape = true;
		lifeTime = .5f;
		gravityWeight = 1;
		velocity = Vector2.zero;
		randomVelocity = new Vector2(1,1)*45;
		angularVelocity = 0;
		randomAngularVelocity = 24;	
		
	}
	public void destroy(Vector3 pos3, float rot,Frame f, Vector2 anchor, Vector3 scale, float pieceSize)
	{
		pa.force = new Vector3();

	}
	/// <summary>
	/// Counts are (int)(size / pieceSize) + 1 per axis, so no piece is larger than pieceSize: a
	/// scaled width of 250 with pieceSize 100 gives 3 columns of 83.3. startPos is the center of
	/// the first piece offset by pos, and the frame is split into the same grid. Each particle
	/// starts with energy .5 directly rather than from lifeTime, and gets random velocity and spin.
	/// </summary>
	public void destroyg(Vector3 pos3, float rot,Frame f, Vector2 anchor, Vector3 scale, float pieceSize)
	{
		Vector2 pos = new Vector2 (pos3.x,pos3.y);
		var rect = FrameDisplayer.calculateBounds(f,anchor);
        rect.width *= scale.x; rect.height *= scale.y; rect.x *= scale.x; rect.y *= scale.y;
		var counterX = (int)(rect.width  / pieceSize) + 1;
		var counterY = (int)(rect.height / pieceSize) + 1;
		var spriteSize = new Vector2 (rect.width / counterX, rect.height / counterY);
		var startPos = new Vector2 (rect.xMin,rect.yMin) + spriteSize/2 + pos;
		var diffFrame = f.bottomRight - f.topLeft;
		var frameSpriteSize = new Vector2 (diffFrame.x / counterX, -diffFrame.y / counterY);

		for(int x = 0; x< counterX; x++)
		{
			for(int y = 0; y< counterY; y++)
			{
                
				UnityEngine.Particle pa;

				pa = new UnityEngine.Particle();
				pa.energy = .5f;
				pa.size = pieceSize;
				var frameRect = new Rect(f.topLeft.x + frameSpriteSize.x * x, f.bottomRight.y + frameSpriteSize.y * (y+1), frameSpriteSize.x, -frameSpriteSize.y);
				var newPos = startPos + new Vector2 (spriteSize.x * x  ,spriteSize.y * y);

				pa.position = new Vector3(newPos.x, newPos.y, pos3.z);

				pa.rotation = rot;

				pa.angularVelocity = raspeed();
				pa.velocity = rspeed();
				
				
				// A particle and its frame rectangle share an index, which Update relies on.
				particles.Add(pa);
				

				frames.Add(frameRect);
			}
		}
		

	}
	
	public void destroy(Sprite sprite, Vector3 scale,float pieceSize,bool destroyGameObject = false)
	{
        var pos3 = sprite.thisTransform.position;
        var rot = MonoBehaviourExtension.getZAngle(sprite.thisTransform);
        var f = sprite.Frame;
        destroy(pos3,rot,f,sprite.anchor,scale,pieceSize);
        if(destroyGameObject)
        {
            Destroy(sprite.gameObject);
        }
	}
	/// <summary>
	/// Each axis adds uniform jitter within ±randomVelocity; after reset that is ±45.
	/// </summary>
	protected Vector2 rspeed()
	{
		return velocity + new Vector2(
			Random.Range(-randomVelocity.x,randomVelocity.x),
			Random.Range(-randomVelocity.y,randomVelocity.y));
	}
	public List<UnityEngine.Particle> Particles{
		get{
			return particles;
		}
	}
	protected float raspeed()
	{
		return angularVelocity + Random.Range(-randomAngularVelocity,randomAngularVelocity);
	}
	protected virtual void FixedUpdate(){

	}
	/// <summary>
	/// Integrates by hand with Time.deltaTime: gravity scaled by gravityWeight adds to velocity,
	/// which then moves the position. Decrementing i after a removal keeps the next element from
	/// being skipped.
	/// </summary>
	protected virtual void Update(){
		for(int i = 0; i< particles.Count; i++)
		{
			UnityEngine.Particle p = particles[i];
			// Energy is the life left; a spent particle is removed with its frame.
			p.energy -= Time.deltaTime;
			if(p.energy <= 0)
			{
				particles.RemoveAt(i);
				frames.RemoveAt(i);
				i--;
				continue;
			}
			p.velocity += Physics.gravity*Time.deltaTime * gravityWeight;
			p.position += p.velocity * Time.deltaTime;
			p.rotation += p.angularVelocity * Time.deltaTime;
			particles[i] = p;
		}
	}
}
