/*
 * Creates a SpriteAnimator for its game object on Awake when none is assigned or its props are
 * null, and calls animate on it every frame.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AnimateMe : MonoBehaviour
{
	public SpriteAnimator animator;
	public AnimateMe()
	{
	}
	public virtual void Awake()
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(animator, null) || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(animator.props, null))
			animator = new SpriteAnimator(this.gameObject);
	}
	public virtual void Update()
	{
		animator.animate();
	}
	public virtual void Main()
	{
	}
}
