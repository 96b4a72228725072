/*
 * Plays 11 to 15 fireworks near Walt when the "fireworks" event fires. Each one plays a sound, and
 * every third of the first ten shows a line of speech. When the last one is done, it fires
 * "fireworksDone".
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Fireworks : MonoBehaviour
{
	public Transform fireworks;

	public void Start()
	{
		Observer.getInstance().registerListener("fireworks", this, delegate
		{
			StartCoroutine("startFireworks");
		});
	}

	public IEnumerator startFireworks()
	{
		float start = default(float);
		float timeDelta = default(float);
		Vector3 pos = default(Vector3);
		int i = 0;
		// The integer range excludes 15 and is drawn again each pass; every draw is at least 10,
		// so i runs 0..10 at least.
		while (i <= UnityEngine.Random.Range(10, 15))
		{
			pos = Globals.getWalt().transform.position;
			pos.x += UnityEngine.Random.Range(-10, 20);
			pos.y += UnityEngine.Random.Range(10, 20);
			Globals.playClipByName(gameObject, "fireworks");
			UnityEngine.Object.Instantiate(fireworks, pos, Quaternion.identity);
			// True for i = 2, 5, 8, which give the keys "walt_ende4", "walt_ende5" and
			// "walt_ende6".
			if (i <= 9 && (i + 1) % 3 == 0)
			{
				Frogo.getMe().meSays(RuntimeServices.op_Addition("walt_ende", (i + 1) / 3 + 3));
			}
			timeDelta = UnityEngine.Random.Range(0.8f, 2f);
			start = Time.time;
			while (Time.time < start + timeDelta)
			{
				yield return null;
			}
			i++;
		}
		Observer.getInstance().fireEvent("fireworksDone");
		yield return null;
	}
}
