/*
 * Keeps the state of one pooled missile: where it spawns, a random landing offset, a lock-on
 * particle and a tick counter. InitializeMissile prepares the missile, ResetMissile rearms it for
 * a new flight, MoveMissile advances it each frame and Explode ends the flight.
 */
using UnityEngine;

public class Missile
{
	public Transform transform;
	public BoxCollider bCollider;

	public Vector3 initialPosition;
	public Vector3 offsetPosition;
	public Vector3 targetPosition;

	public ParticleSystem lockOnParticle;
	public MissileMovement movement;
	public float ticker;
	public bool active;

	/// <summary>
	/// The overloads fall back to target zero, launcher radius 10 and no random spawn.
	/// </summary>
	public Missile InitializeMissile(Transform t)
	{
		return InitializeMissile (t, Vector3.zero);
	}

	public Missile InitializeMissile(Transform t, Vector3 target)
	{
		return InitializeMissile (t, target, 10);
	}

	public Missile InitializeMissile(Transform t, Vector3 target, float launcherRadius)
	{
		return InitializeMissile (t, target, launcherRadius, false);
	}

	public Missile InitializeMissile(Transform t, Vector3 target, float launcherRadius, bool randomSpawn)
	{
		transform = t;
		transform.gameObject.SetActive (false);

		if (randomSpawn)
			initialPosition = transform.parent.position + new Vector3 (
				Random.Range (-launcherRadius, launcherRadius),
				0,
				Random.Range (-launcherRadius, launcherRadius));
		else
			initialPosition = transform.position;

		// Expects the movement component on child 0 and the lock-on particle system on child 1.
		movement = transform.GetChild (0).GetComponent<MissileMovement> ();
		lockOnParticle = transform.GetChild (1).GetComponent<ParticleSystem> ();
		targetPosition = target;

		RandomizeMissileOffset (6);

		movement.trail.gameObject.SetActive (false);

		ticker = 0;
		active = false;

		transform.position = initialPosition;

		return this;
	}

	public Missile ResetMissile (float duration, Transform parent) {

		ticker = 0;
		transform.parent = parent;

		movement.trail.gameObject.SetActive (false);

		// Unparented so the lock-on marker stays put in world space instead of following the
		// missile.
		lockOnParticle.transform.parent = null;
		lockOnParticle.transform.localRotation = Quaternion.identity;

		lockOnParticle.startLifetime = duration;

		movement.enabled = true;
		movement.duration = duration; // hack, initialization-time duration may be different from mid-game duration
		movement.InitializeRandomValues ();

		movement.isActive = true;

		active = false;

		return this;
	}

	public void MoveMissile (Vector3 from, Vector3 to, float height, float duration)
	{
		// ticker counts up from zero, and both interpolations reach their end when ticker equals
		// duration.
		ticker += Time.deltaTime;
		targetPosition = to;

		if (lockOnParticle.transform.parent != null)
		{
			lockOnParticle.transform.parent = null;
		}
		lockOnParticle.transform.position = Vector3.Slerp
		(lockOnParticle.transform.position, targetPosition + offsetPosition, ticker / duration);

		transform.position = MoveAlongRandomPosition (from, targetPosition + offsetPosition, ticker, height, duration);
	}

	public void Explode ()
	{

		static_audiomanager
			.getInstance
			.play_sfx ("Sound Assets/fallSFX", Vector3.zero, 1f, 128, true);

		transform.parent = null;
		movement.isActive = false;
		movement.enabled = false;
		movement.explosion.Play ();
		active = false;

		lockOnParticle.transform.parent = transform.parent;
	}

	Vector3 MoveAlongRandomPosition (
		Vector3 initPos,
		Vector3 targetPos,
		float t,
		float height,
		float duration)
	{

		// Blending from initPos+delta*s towards target by s, with s = t/duration, gives initPos at
		// s=0 and target at s=1; at s=0.5 the result is 0.75·initPos + 0.25·target plus
		// height·duration/4 upward, which makes the arc.
		Vector3 delta = initPos - targetPos + Vector3.up * height * duration;

		return Vector3.Lerp (initPos + delta * (t / duration), targetPos, t / duration);
	}

	public void RandomizeMissileOffset (float offset)
	{
		float rndX =  Random.value > 0.5f ? -offset : offset;
		float rndZ =  Random.value > 0.5f ? -offset : offset;
		// Each axis takes ±offset with equal odds, and roughly two flights in three get this
		// diagonal offset while the rest get none.
		offsetPosition = (Random.value > 0.33f) ? Vector3.forward * rndX + Vector3.right * rndZ : Vector3.zero;
	}
}
