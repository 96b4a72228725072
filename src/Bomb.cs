/*
 * Lets the player pick up a bomb, carry it at the tongue tip and detonate it on the detonateBomb
 * event. pick creates a BombC, registers it, starts its action loop and subscribes explode. Update
 * keeps its coordinates at the tongue tip, offset by Frogo's. explode replaces the first action
 * with Explosion, which kills drones that exactly match the bomb; suicide bombers instead get a
 * DieMovement then EnforceDie sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class Bomb : MonoBehaviour
{
	public BombC instance;
	public bool picked;
	public Bomb()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void explode()
	{
		// Unity's bool conversion makes this false once the component has been destroyed.
		if (this)
		{
			// initActions rebuilds the list with an idle node, then the first slot is replaced by
			// the explosion node.
			instance.initActions();
			instance.actions[0] = new ActionNode("explode", new CompilerGenerated.ActionCoroutine(new Bomb.Explosion(new Color(), this, 0).Invoke));
		}
	}
	public virtual void pick()
	{
		picked = true;
		instance = new BombC(this.gameObject);
		instance.coordinates = Vector2.zero;
		StringInstanceMap.registerObjectForAdd(this.gameObject, instance);
		StartCoroutine(instance.processActions());
		Observer.getInstance().fireEvent("bombPicked");
		Observer.getInstance().registerListener("detonateBomb", this, new ActionCallable(() => explode()));
	}
	public virtual void Update()
	{
		if (picked)
		{
			// Example: tip (3, 0, -4) and Frogo at (10, 20) give (-3, 4) + (10, 20) = (7, 24).
			instance.coordinates.x = -(Tongue.getInstance().tip.x);
			instance.coordinates.y = -(Tongue.getInstance().tip.z);
			instance.coordinates = instance.coordinates + Frogo.getMe().coordinates;
		}
	}
	public virtual void OnDestroy()
	{
		StringInstanceMap.registerObjectForRemoval(this.gameObject);
		// The bomb must have a parent here; only a parent whose name contains Clone goes back to
		// the pool.
		if (this.gameObject.transform.parent.gameObject.name.Contains("Clone"))
			ObjectPoolManager.DestroyPooled(this.gameObject.transform.parent.gameObject);
	}
	public virtual void Main()
	{
	}
	[System.Serializable]
	internal sealed class BomberHolder
	{
		internal SuicideBomber bomber;
		public BomberHolder()
		{
		}
	}
	[System.Serializable]
	internal sealed class EnforceDie
	{
		internal Bomb.BomberHolder holder;
		public EnforceDie(Bomb.BomberHolder holder)
		{
			this.holder = holder;
		}
		public System.Collections.IEnumerator Invoke(ActionNode action)
		{
			holder.bomber.dieHard();
			yield return null;
		}
	}
	[System.Serializable]
	internal sealed class DieMovement
	{
		internal Bomb.BomberHolder holder;
		public DieMovement(Bomb.BomberHolder holder)
		{
			this.holder = holder;
		}
		public System.Collections.IEnumerator Invoke(ActionNode action)
		{
			// The child runs after this coroutine ends, so dieHard comes after the death movement.
			action.addChild(new ActionNode("enforceDie", new CompilerGenerated.ActionCoroutine(new Bomb.EnforceDie(holder).Invoke)));
			holder.bomber.getDamage();
			// The int overload of Random.Range returns 0 or 1, so the bomber falls left or right
			// with equal chance.
			System.Collections.IEnumerator die = holder.bomber.dieMovement(new Vector2(Random.Range(0, 2) == 0 ? -1 : 1, 0));
			while (die.MoveNext())
				yield return null;
		}
	}
	[System.Serializable]
	internal sealed class Explosion
	{
		internal Color color;
		internal Bomb bomb;
		internal int alpha;
		public Explosion(Color color, Bomb bomb, int alpha)
		{
			this.color = color;
			this.bomb = bomb;
			this.alpha = alpha;
		}
		public System.Collections.IEnumerator Invoke(ActionNode action)
		{
			// Moves the bomb to the tongue target, where it stays (the tongue no longer carries it),
			// plays the effects, hides the bomb by setting alpha to 0, and stops listening for
			// detonation.
			Bomb.BomberHolder holder = new Bomb.BomberHolder();
			bomb.picked = false;
			bomb.instance.coordinates = TongueTarget.getInstance().coordinates;
			bomb.gameObject.transform.position = bomb.instance.transformToNaturalCoords();
			Globals.playClipByName(bomb.gameObject, "NearExplosionA");
			((Detonator) bomb.gameObject.GetComponent(typeof(Detonator))).Explode();
			alpha = 0;
			color = bomb.gameObject.renderer.materials[0].color;
			color.a = alpha;
			bomb.gameObject.renderer.materials[0].color = color;
			Observer.getInstance().deregisterListener("detonateBomb", bomb);
			float startTime = default(float);
			// Iterates over a copy, so changes to DroneList.elements during the loop don't affect
			// which drones are visited.
			List<Drone> bees = new List<Drone>(DroneList.elements);
			IEnumerator beeEnumerator = UnityRuntimeServices.GetEnumerator(bees);
			
			while (beeEnumerator.MoveNext())
			{
				Drone drone = (Drone) beeEnumerator.Current;
				if (drone is SuicideBomber || drone is BumbleBee || drone is Wasp || drone is TwoFace ||
				    drone is BigMouth1 || drone is AlienBee1 || drone is BrainBee1 || drone is FlyingFood)
					if (drone.exactMatch(bomb.instance))
					{
						// Waits 0.02 seconds before each kill, so matched drones die one after
						// another.
						startTime = Time.time;
						while (Time.time - startTime < 0.02f)
							yield return null;
						Globals.addToHighscore(drone.points);
						UnityRuntimeServices.Update(beeEnumerator, drone);
						if (drone is FlyingFood)
						{
							drone.dieHard();
							UnityRuntimeServices.Update(beeEnumerator, drone);
						}
						else
						{
							if (!(drone is SuicideBomber))
							{
								if (drone.gameObject)
								{
									drone.die();
									UnityRuntimeServices.Update(beeEnumerator, drone);
								}
							}
							else
							{
								// Suicide bombers have their actions replaced by a death sequence
								// instead of being killed right away, each with a holder of its own.
								holder = new Bomb.BomberHolder();
								holder.bomber = drone as SuicideBomber;
								UnityRuntimeServices.Update(beeEnumerator, drone);
								holder.bomber.actions = new List<ActionNode>();
								holder.bomber.actions.Add(new ActionNode("dieMovement", new CompilerGenerated.ActionCoroutine(new Bomb.DieMovement(holder).Invoke)));
							}
						}
						yield return null;
					}
			}
			yield return null;
		}
	}
}
