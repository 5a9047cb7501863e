using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utilities;
using Com.EpixCode.Util.Events.EpixEvents;

/// <summary>
/// This class is responsible for spanwing a missile pool and launching them at the right timing.
/// missiles will constantly aim towards the tip of the road direction.
/// They will aim at the character when they are about to impact to the character.
/// </summary>
public class MissileLauncher : EMonoBehaviour 
{
	public enum TargetType { Road, Player };
	// checks what type of target the misslve should go, Road would be nearest road or Player would be player position(character)

	public TargetType targetType;

	public int missileCount = 1;
	// total counts of the misslie spawned in the scene

	public int launcherOffset = 100;
	//vertices index in Vertex Manager in which the launcher will follow

	public int hitOffset = 5;
	// how many vertices ahead of the current index the missiles aim at when targeting the road

	public Transform target;
	// the fallback aiming target, used when the road vertex is out of range or the target type is Player


	public float reloadTime = 10;
	// reloading time of the missles after called and already launched therefore in the middle of air

	public float duration = 5;
	// The life time of the missle. After it, the missile explodes.

	public float missileTrajectory = 20;
	// The vertical height of the missile trajectory.

	public float LockOnDelay = 1;
	public float missileFireInterval = 0.5f; // the interval of spawning the missle. Simultaenous launch could be harsh visually.
	public float launcherRadius = 10;

	public bool isRandomSpawnPoint; 	// on and of spawning of the missles completely randomized throughout the points given in the SpawnPoints list

	private Transform tMissileRoot;			// contains the Transform Components of the "MissilePool" Game Oobject that exists under MissileLauncher in Hierarchy window.
	private Transform	tIndicatorRoot;		// contains the Transform Components of the "Indicator" Game Object that exists under MissileLauncher in Hierarchy window

	private List<Missile>	missiles = new List<Missile>();		// Missiles Pool created during Awake()
	private VertexManager	vManager; 		// Vertex Manager would present information like Road's positions in the list, top, center and bottom UnityEngine.Vecto3

	private Vector3 targetPos;
	private float ticker;
	private CameraAiming	camAim;
	private Transform		cameraShake;
	private const string	MISSILEPOOL = "MissilePool";

	/// <summary>
	/// Listeners are registered here, before Start builds the pool, so a play event can arrive only
	/// after the launcher is set up.
	/// </summary>
	void Awake()
	{
		targetPos 	= Vector3.zero;
		vManager 	= VertexManager.instance;
		tMissileRoot	= transform.FindChild(MISSILEPOOL);	// contains missle and missleModel
		cameraShake  = Camera.main.transform;
		EventExtension.AddGlobalEventListener(this, "EVENT_HIT", CharacterHit, 1);
		EventExtension.AddGlobalEventListener(this, "EVENT_GAMEOVER", Gameover, 1);
		EventExtension.AddGlobalEventListener(this, "EVENT_PLAY", PlayButtonPressedInMenu, 1);
		EventExtension.AddGlobalEventListener(this, "EVENT_CONTINUE", ContinuePressed, 1);
	}

	void Start()
	{
		InitializePool();
	}

	/// <summary>
	/// Starts true, so the launcher stays idle until EVENT_PLAY or EVENT_CONTINUE clears it.
	/// </summary>
	bool isHit = true;

	void Update () 
	{
		if(isHit)
			return;

		// ticker counts seconds since the last launch; ReLaunchMissiles ignores calls until it
		// reaches the reload time.
		ticker += Time.deltaTime;
		if(missiles.Count == 0)
			return;

		// The bounds check keeps the index inside the vertex list. Near the end of the road, the
		// launcher stops following.
		if(CanFollowRoad())
			transform.position = Vector3.Lerp(transform.position, vManager.vertices[vManager.currentIndex + launcherOffset], Time.deltaTime);

		switch(targetType) 		// with in this missle launcher, there is a property in inspector, whether to track the road, or character
		{
			case TargetType.Road:
				// Aims hitOffset vertices ahead of the player's current road index. Past the end
				// of the list, it falls back to the target transform.
				int nextIndex = vManager.currentIndex + hitOffset;
				// If the road vertex ahead exists, aim at it
				if(nextIndex < vManager.vertices.Count)
					targetPos = vManager.vertices[nextIndex];
				else
					targetPos = target.position;
			break;
	
			case TargetType.Player:
				targetPos = target.position;		// this regulate where should the missiles go
			break;
		}

		// so on it runs this for loop in how many Misslies there are
		for(int i=0; i<missiles.Count; i++)
		{
			if(missiles[i].active)
			{
				// the target is tracked until the lock on delay before impact.
				if(missiles[i].ticker < duration - LockOnDelay)
					missiles[i].targetPosition = targetPos;

				if(missiles[i].ticker > duration)
					missiles[i].Explode();

				// Each missile flies from the pool root toward its stored target;
				// missileTrajectory sets the arc height and duration sets the flight time.
				missiles[i].MoveMissile(tMissileRoot.position, missiles[i].targetPosition, missileTrajectory, duration);
			}
		}

		if(Input.GetKeyDown(KeyCode.N)){
			ReLaunchMissiles();
		}

		if(Input.GetKeyDown(KeyCode.M)){
			InitializePool();
		}
	}

	/// <summary>
	/// Launches the missiles one after one.
	/// </summary>
	public void ReLaunchMissiles()
	{
		ReLaunchMissiles(reloadTime);
	}

	/// <summary>
	/// Launches the missiles one after one.
	/// </summary>
	/// <param name="recoilTime">Recoil time.</param>
	public void ReLaunchMissiles(float recoilTime)
	{
		// Calls made within recoilTime of the last launch are dropped. With the default reloadTime
		// 10, at most one volley starts every 10 seconds.
		if(ticker < recoilTime)
			return;
		
		ticker = 0;

		// Every missile is reset and unparented before the staggered launch, so the pool root no
		// longer carries them while they fly.
		foreach(Missile missile in missiles)
		{
			missile.ResetMissile(duration, tMissileRoot);
			missile.RandomizeMissileOffset(6);
			missile.lockOnParticle.transform.localRotation = Quaternion.identity;
			missile.transform.parent = null;
		}

		StopCoroutine(StartMissile());
		StartCoroutine(StartMissile());
	}

	/// <summary>
	/// Initializes the pool by disabling the current missiles and
	/// adding a new missile for each child of the missile pool, up to missileCount.
	/// </summary>
	public void InitializePool()
	{
		// Existing missiles are returned under the pool root and deactivated before the list is
		// rebuilt, so none is left flying untracked.
		DisableMissiles();

		missiles.Clear();
		// Wraps at most missileCount children of the pool root, so fewer children than
		// missileCount give a smaller pool.
		for(int i=0; i<tMissileRoot.childCount; i++)
		{
			if(i >= missileCount)
				break;

			Missile newMissile 		= new Missile().InitializeMissile(tMissileRoot.GetChild(i), target.position);
			missiles.Add(newMissile);
		}
	}

	/// <summary>
	/// Disables the missiles.
	/// </summary>
	public void DisableMissiles()
	{
		if(missiles.Count > 0)
		{
			foreach(Missile m in missiles)
			{
				// the actual particle that is having collision detectiond
				m.lockOnParticle.transform.parent = m.transform;

				m.lockOnParticle.transform.localRotation = Quaternion.identity;

				// let the particle system's hierarchy in the same directions with its parent container.
				m.transform.parent = tMissileRoot;
				m.transform.gameObject.SetActive(false);

				m.movement.isActive = false;
				m.movement.enabled = false;

				m.active = false;
			}
		}
	}

	/// <summary>
	/// Checks if the launcher can follow road
	/// </summary>
	/// <returns><c>true</c>, if follow road was caned, <c>false</c> otherwise.</returns>
	bool CanFollowRoad()
	{
		return vManager.currentIndex + launcherOffset < vManager.vertices.Count;
	}

	/// <summary>
	/// Actually the method does shoots out the missiles one by one from the parent container that misslies are inside. 
	/// The interval (in between shoots out) could be adjusted.
	/// </summary>
	IEnumerator StartMissile()
	{
		// Fires one missile per missileFireInterval. For example, 3 missiles at 0.5 s are all in
		// the air about 1 s after the first.
		for(int i=0; i<missiles.Count; i++)
		{
			EventExtension.DispatchGlobalEvent(this, "EVENT_MISSILE", missiles[i].offsetPosition.z);
			missiles[i].transform.name = "Missle" + i;
			missiles[i].active = true;
			missiles[i].lockOnParticle.Clear();
			yield return new WaitForSeconds(0.01f);						// avoids stutering of the particle system
			// Checked again after the yield, because the pool can be rebuilt while this coroutine
			// waits.
			if(i < missiles.Count)
			{
				missiles[i].transform.gameObject.SetActive(true);
				missiles[i].movement.trail.gameObject.SetActive(true);

				missiles[i].lockOnParticle.transform.localRotation = Quaternion.identity;

				missiles[i].lockOnParticle.Play();					// starting the particle itself
			}
			yield return new WaitForSeconds(missileFireInterval);		// particle cd / or launcher fire cd
		}

	}

	/// <summary>
	/// Disables the given missile after a delay.
	/// </summary>
	IEnumerator DelayedDisable(Missile m)
	{
		yield return new WaitForSeconds(3);
		m.transform.gameObject.SetActive(false);
	}

	/// <summary>
	/// the execution Method of the missile launcher to start from MENU.
	/// </summary>
	private void PlayButtonPressedInMenu(EventObject eventObject)
	{
		isHit = false;
		ReLaunchMissiles();
		// The stage's pool is built on the first frame of play, after this event; a full ticker
		// lets StageManager's call on that frame launch the first volley from it.
		ticker = reloadTime;
	}

	/// <summary>
	/// Stops the missile launcher when the character has been hit.
	/// </summary>
	private void CharacterHit(EventObject eventObject)
	{
		isHit = true;
	}

	/// <summary>
	/// Stops the missile launcher when GAMEOVER has been called.
	/// </summary>
	private void Gameover(EventObject eventObject)
	{
		isHit = true;
	}

	private void ContinuePressed(EventObject eventObject)
	{
		isHit = false;
	}
}
