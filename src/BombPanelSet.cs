/*
 * Keeps up to three bomb panels keyed 0 to 2 in a lazily created singleton. addBombPanel takes the
 * lowest free key, clones the template from the pool, attaches and registers a BombPanelC, then
 * fires bombCollected. The other methods find the picked bomb, toggle collision on all panels, and
 * delete all panels or return all bombs to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class BombPanelSet
{
	[System.NonSerialized]
	public static BombPanelSet instance;
	public Dictionary<int, BombPanelC> elements;
	/// <summary>
	/// Template panel that addBombPanel clones; it must be set before the first call.
	/// </summary>
	public GameObject gameObject;
	public Dictionary<int, Vector2> positions;
	public Vector3 origScale;
	public BombPanelSet()
	{
		elements = new Dictionary<int, BombPanelC>();
		positions = new Dictionary<int, Vector2>();
		origScale = new Vector3(0.2f, 0.2f, -0.2f);
		// Fixed offsets for keys 0 to 2; the middle panel sits at y -19.5 instead of -18.
		positions.Add(0, new Vector2(-17, -18));
		positions.Add(1, new Vector2(0, -19.5f));
		positions.Add(2, new Vector2(17, -18));
	}
	public static BombPanelSet getInstance()
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(instance, null))
			instance = new BombPanelSet();
		return instance;
	}
	public virtual void addBombPanel()
	{
		// While three panels exist, further calls do nothing.
		if (elements.Keys.Count < 3)
		{
			int key = getKey();
			GameObject panel = ObjectPoolManager.CreatePooled(gameObject, new Vector3(0, 0, 0), Quaternion.identity);
			panel.transform.parent = gameObject.transform.parent;
			panel.transform.position = gameObject.transform.position;
			panel.transform.localRotation = Quaternion.Euler(270, 0, 0);
			panel.transform.localScale = origScale;
			// Side panels are scaled to 90 percent of the original scale.
			if (key == 0 || key == 2)
				panel.transform.localScale = origScale * 0.9f;
			panel.SetActive(true);
			panel.transform.Find("AdamsBomb").gameObject.SetActive(false);
			BombPanelC b = new BombPanelC(panel, key);
			((BombPanel) panel.GetComponent(typeof(BombPanel))).instance = b;
			b.coordinates = positions[key];
			StringInstanceMap.registerObjectForAdd(panel, b);
			elements.Add(key, b);
			Observer.getInstance().fireEvent("bombCollected");
		}
	}
	public virtual Bomb getPickedBombFromPanel()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("bomb");
		for (int i = 0; i < objs.Length; i++)
		{
			Bomb bomb = (Bomb) objs[i].transform.GetComponent(typeof(Bomb));
			// Returns the first picked bomb found, or null when none is picked.
			if (bomb.picked)
				return bomb;
		}
		return null;
	}
	public virtual void setCollidable(bool b)
	{
		IEnumerator panelEnumerator = UnityRuntimeServices.GetEnumerator(elements.Values);
		
		while (panelEnumerator.MoveNext())
		{
			object current = panelEnumerator.Current;
			if (!(current is BombPanelC))
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(BombPanelC));
			BombPanelC item = (BombPanelC) current;
			item.setCollidable(b);
			UnityRuntimeServices.Update(panelEnumerator, item);
		}
	}
	public virtual int getKey()
	{
		// Example: with keys 0 and 2 in use it returns 1; with all three in use, -1.
		int i = 0;
		for (; i < 3; i++)
			if (!(elements.ContainsKey(i)))
				return i;
		return -1;
	}
	public virtual void destroyAllBombPanels()
	{
		// Iterates over a copy of the values, so the loop is unaffected if delete changes
		// elements.
		List<BombPanelC> refCopy = new List<BombPanelC>(elements.Values);
		IEnumerator panelEnumerator = UnityRuntimeServices.GetEnumerator(refCopy);
		
		while (panelEnumerator.MoveNext())
		{
			object current = panelEnumerator.Current;
			if (!(current is BombPanelC))
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(BombPanelC));
			BombPanelC item = (BombPanelC) current;
			item.setCollidable(false);
			UnityRuntimeServices.Update(panelEnumerator, item);
			item.delete(true);
			UnityRuntimeServices.Update(panelEnumerator, item);
		}
	}
	public virtual void destroyAllBombs()
	{
		int i = 0;
		GameObject[] objs = GameObject.FindGameObjectsWithTag("bomb");
		for (int count = objs.Length; i < count; i++)
		{
			Observer.getInstance().deregisterListener("detonateBomb", (Bomb) objs[i].GetComponent(typeof(Bomb)));
			ObjectPoolManager.DestroyPooled(objs[i]);
		}
		// The tongue's bombAttached flag is cleared even when no bombs were found.
		Tongue.getInstance().bombAttached = false;
	}
}
