/*
 * Plays an explosion effect. On Start it optionally queues a camera-shake behaviour tree, swaps
 * the material when the explosion belongs to the controlled player's faction, and starts a
 * coroutine that replays the sprite animations while durationTime, counted down in Update, stays
 * above 0.1 s. It then spawns a random number of small explosions around the object and destroys
 * the object one second later.
 */
using System.Collections;
using UnityEngine;
public class TankExplosion : MonoBehaviour 
{
	private const float WaitTime = 0.1f;

	public bool CameraShake = true;
	public GameObject LittleExplosion;
	public int MinSplashCount = 1;
	public int MaxSpashCount = 2;

	public int factionId;
	public float durationTime; //动画播放时间
	public exSpriteAnimation[] exAnims;
	
	// Use this for initialization
	void Start () 
	{
		if(CameraShake)
		{
			BehaviorTree tree = new BehaviorTree(null, 0.016f);
			CameraShake AIShake = new CameraShake(0.3f,2.0f);
			tree.AddChild(  AIShake );
			AIManager.Instance.AddBehaviorTree(tree);
		}

		if(factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
		{
			Material mat = Resources.Load("RuntimeModification/Materials/Explo_Part_2_Atlas_self") as Material;
			transform.Find("Explo").GetComponent<Renderer>().material = mat;
		}

		//特效动画时间表静态写入一点
		if(durationTime<=0f) durationTime = WaitTime;
		// A durationTime of zero or less is set to WaitTime, which makes the loop condition false
		// at once, so the small explosions spawn on the first run of the coroutine.
		StartCoroutine(DurationAnimation());
	}
	
	// Update is called once per frame
	void Update () 
	{
		durationTime -= Time.deltaTime;
	}

	IEnumerator DurationAnimation()
	{
		// The time is checked only between full passes, and each pass waits 0.2 s per animation,
		// so with 3 animations the effect can overrun by up to 0.6 s.
		while (durationTime > WaitTime)
		{
			int count = exAnims.Length; 
			for(int i=0; i < count; i ++)
			{
				exAnims[i].Play("Explo_Part_2_Animation");
				yield return new WaitForSeconds(0.2f);
			}
		}
		AnimationEnd ();
	}

	void AnimationEnd()
	{
		// The integer Random.Range excludes its maximum, so the defaults 1 and 2 always give 1.
		var count = Random.Range(this.MinSplashCount, this.MaxSpashCount);
		for (var i = 0; i < count; i++)
		{
			float angle= Random.Range(0f,Mathf.PI * 2f);
			// Integer overload, so the radius is 3, 4 or 5.
			float range=Random.Range(3,6);
            // The 2.5 added to x and z moves the centre of the ring away from the object; y is
            // then flattened to 0.
            Vector3 pos = transform.position + new Vector3(Mathf.Cos(angle) * range+2.5f, 0, Mathf.Sin(angle) * range+2.5f);
            pos.y = 0.0f;
			PoolManager.Spawn(LittleExplosion, pos, Quaternion.identity);
		}
		Destroy(gameObject,1.0f);
	}
}
