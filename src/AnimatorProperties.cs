/*
 * Builds one shared table of sprite-sheet animation settings keyed by scene GameObject, where each
 * entry maps setting names to floats. getInstance creates the single instance on first use, and
 * its constructor runs init, which looks objects up in the loaded scene by name or tag and stores
 * an entry for each match. Every entry passes through fillMissingValues, which fills absent keys
 * from defaultMap and sets maxCol from colCount. init can run again later to pick up objects that
 * appeared since; it assigns through the indexer, so existing keys are overwritten rather than
 * added twice.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class AnimatorProperties {
	/// <summary>
	/// Keys are GameObject references, so a lookup only matches an object that existed when init
	/// last ran.
	/// </summary>
	public System.Collections.Generic.Dictionary<GameObject, System.Collections.Generic.Dictionary<string, float>> map;
	[System.NonSerialized]
	public static AnimatorProperties instance;
	/// <summary>
	/// Holds the fallback values that fillMissingValues copies into entries, and is empty until
	/// init runs. It has no colCount, so every entry must supply that key itself.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, float> defaultMap;
	public AnimatorProperties() {
		this.map = new System.Collections.Generic.Dictionary<GameObject, System.Collections.Generic.Dictionary<string, float>>();
		this.defaultMap = new System.Collections.Generic.Dictionary<string, float>();
		this.init();
	}

	/// <summary>
	/// Completes an entry in place: each defaultMap key the entry lacks is copied in, and keys it
	/// already has are kept. For example, {colCount 8, fps 40, rowCount 5} gains rowNum 0, mode 0,
	/// scaleX 1 and scaleY 1 but keeps rowCount 5.
	/// </summary>
	public virtual void fillMissingValues(System.Collections.Generic.Dictionary<string, float> prop) {
		System.Collections.Generic.KeyValuePair<string, float> kv;
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(defaultMap);
			while (enumerator.MoveNext()) {
				kv = (System.Collections.Generic.KeyValuePair<string, float>)enumerator.Current;
				if (!prop.ContainsKey(kv.Key)) {
					prop.Add(kv.Key,kv.Value);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, kv);
				}
			}
		}
		// Runs after the defaults and reads the entry's own colCount, so 8 columns give maxCol 8.
		// An entry without colCount throws KeyNotFoundException here.
		if (!prop.ContainsKey("maxCol")) {
			prop.Add("maxCol",prop["colCount"]);
		}
	}

	/// <summary>
	/// The defaults are set first because every fillMissingValues call below reads them.
	/// GameObject.Find and FindGameObjectsWithTag only see active objects, so an inactive object
	/// gets no entry.
	/// </summary>
	public virtual void init() {
		this.defaultMap["rowCount"] = 1;
		this.defaultMap["rowNum"] = 0;
		this.defaultMap["mode"] = 0;
		this.defaultMap["scaleX"] = 1;
		this.defaultMap["scaleY"] = 1;
		// tmp is not recreated inside the PapaSchaum loops, so every child of PapaSchaum,
		// PapaSchaum2 and PapaSchaum3 shares this one dictionary, and changing one child's entry
		// changes them all.
		System.Collections.Generic.Dictionary<string, float> tmp = new System.Collections.Generic.Dictionary<string, float>();
		GameObject papaSchaum = GameObject.Find("PapaSchaum");
		if (papaSchaum) {
			{
				// Enumerating a Transform visits only its direct children, so neither the parent
				// nor any grandchild gets an entry.
				System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(papaSchaum.transform);
				while (enumerator.MoveNext()) {
					Transform child = (Transform)enumerator.Current;
					tmp["colCount"] = 7;
					tmp["fps"] = 7;
					this.fillMissingValues(tmp);
					this.map[child.gameObject] = tmp;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				}
			}
		}
		GameObject papaSchaum2 = GameObject.Find("PapaSchaum2");
		if (papaSchaum2) {
			{
				System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(papaSchaum2.transform);
				while (enumerator.MoveNext()) {
					Transform child = (Transform)enumerator.Current;
					tmp["colCount"] = 7;
					tmp["fps"] = 7;
					this.fillMissingValues(tmp);
					this.map[child.gameObject] = tmp;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				}
			}
		}
		GameObject papaSchaum3 = GameObject.Find("PapaSchaum3");
		if (papaSchaum3) {
			{
				System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(papaSchaum3.transform);
				while (enumerator.MoveNext()) {
					Transform child = (Transform)enumerator.Current;
					tmp["colCount"] = 7;
					tmp["fps"] = 7;
					this.fillMissingValues(tmp);
					this.map[child.gameObject] = tmp;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				}
			}
		}
		// Several parents can carry the same tag, and an empty result just skips the loop.
		GameObject[] wabeneiParents = GameObject.FindGameObjectsWithTag("PapaWabenei");
		if (wabeneiParents != null) {
			Transform child;
			{
				foreach (GameObject parent in wabeneiParents) {
					{
						System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent.transform);
						while (enumerator.MoveNext()) {
							child = (Transform)enumerator.Current;
							// Each child here gets its own new dictionary, so its entry can change
							// independently of the others.
							tmp = new System.Collections.Generic.Dictionary<string, float>();
							tmp["colCount"] = 4;
							tmp["fps"] = 7;
							this.fillMissingValues(tmp);
							this.map[child.gameObject] = tmp;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						}
					}
				}
			}
		}
		GameObject[] schmetterlingParents = GameObject.FindGameObjectsWithTag("PapaSchmetterling");
		if (schmetterlingParents != null) {
			Transform child;
			{
				foreach (GameObject parent in schmetterlingParents) {
					{
						System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent.transform);
						while (enumerator.MoveNext()) {
							child = (Transform)enumerator.Current;
							tmp = new System.Collections.Generic.Dictionary<string, float>();
							tmp["colCount"] = 8;
							tmp["fps"] = 30;
							this.fillMissingValues(tmp);
							this.map[child.gameObject] = tmp;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						}
					}
				}
			}
		}
		GameObject[] schmetterling02Parents = GameObject.FindGameObjectsWithTag("PapaSchmetterling_02");
		if (schmetterling02Parents != null) {
			Transform child;
			{
				foreach (GameObject parent in schmetterling02Parents) {
					{
						System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent.transform);
						while (enumerator.MoveNext()) {
							child = (Transform)enumerator.Current;
							tmp = new System.Collections.Generic.Dictionary<string, float>();
							tmp["colCount"] = 8;
							tmp["fps"] = 30;
							this.fillMissingValues(tmp);
							this.map[child.gameObject] = tmp;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						}
					}
				}
			}
		}
		// An object that is not in the scene gets no entry.
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["fps"] = 9;
		this.fillMissingValues(tmp);
		// The entry is built before the lookup, so fillMissingValues runs even when the object is
		// absent. pPlane1, geier and vogel_01 build their entries only after the object is found.
		if (GameObject.Find("blatt_wellen")) {
			this.map[GameObject.Find("blatt_wellen")] = tmp;
		}
		if (GameObject.Find("pPlane1")) {
			tmp = new System.Collections.Generic.Dictionary<string, float>();
			tmp["colCount"] = 8;
			tmp["fps"] = 40;
			tmp["rowCount"] = 5;
			this.fillMissingValues(tmp);
			this.map[GameObject.Find("pPlane1")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 5;
		tmp["fps"] = 12;
		this.fillMissingValues(tmp);
		if (GameObject.Find("SSJFlame")) {
			this.map[GameObject.Find("SSJFlame")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 4;
		tmp["fps"] = 12;
		tmp["mode"] = 0;
		this.fillMissingValues(tmp);
		if (GameObject.Find("HealAura")) {
			this.map[GameObject.Find("HealAura")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["fps"] = 12;
		this.fillMissingValues(tmp);
		// Globals.bugwelle() is called twice, and the entry is keyed by whatever the second call
		// returns.
		if (Globals.bugwelle()) {
			this.map[Globals.bugwelle()] = tmp;
		}
		if (GameObject.Find("geier")) {
			tmp = new System.Collections.Generic.Dictionary<string, float>();
			tmp["colCount"] = 8;
			tmp["rowCount"] = 1;
			tmp["fps"] = 12;
			this.fillMissingValues(tmp);
			this.map[GameObject.Find("geier")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 15;
		tmp["fps"] = 9;
		// SpriteAnimator multiplies these into the cell size, so a 1/15-wide, full-height cell
		// gets a texture scale of about 1.33 by 8.
		tmp["scaleX"] = 20;
		tmp["scaleY"] = 8;
		this.fillMissingValues(tmp);
		if (GameObject.Find("River")) {
			this.map[GameObject.Find("River")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["rowCount"] = 8;
		tmp["fps"] = 20;
		// Mode 2 plays once: SpriteAnimator pauses and fires its callback when the index reaches
		// maxCol, which is 8 here.
		tmp["mode"] = 2;
		this.fillMissingValues(tmp);
		if (GameObject.Find("Frogo")) {
			this.map[GameObject.Find("Frogo")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 5;
		tmp["fps"] = 7;
		this.fillMissingValues(tmp);
		if (GameObject.Find("TongueTarget")) {
			this.map[GameObject.Find("TongueTarget")] = tmp;
		}
		if (GameObject.Find("vogel_01")) {
			tmp = new System.Collections.Generic.Dictionary<string, float>();
			tmp["colCount"] = 20;
			tmp["fps"] = 20;
			this.fillMissingValues(tmp);
			this.map[GameObject.Find("vogel_01")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["rowCount"] = 2;
		tmp["fps"] = 80;
		tmp["mode"] = 2;
		this.fillMissingValues(tmp);
		if (GameObject.Find("Smash")) {
			this.map[GameObject.Find("Smash")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 4;
		tmp["fps"] = 20;
		this.fillMissingValues(tmp);
		if (GameObject.Find("RageTongueStem")) {
			this.map[GameObject.Find("RageTongueStem")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 4;
		tmp["fps"] = 20;
		this.fillMissingValues(tmp);
		if (GameObject.Find("RageTongueTip")) {
			this.map[GameObject.Find("RageTongueTip")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["fps"] = 38;
		this.fillMissingValues(tmp);
		if (GameObject.Find("IntroDragonfly/libelle")) {
			this.map[GameObject.Find("IntroDragonfly/libelle")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["rowCount"] = 1;
		tmp["fps"] = 20;
		tmp["mode"] = 2;
		this.fillMissingValues(tmp);
		if (GameObject.Find("Spritz")) {
			this.map[GameObject.Find("Spritz")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 7;
		tmp["rowCount"] = 1;
		tmp["fps"] = (7);
		this.fillMissingValues(tmp);
		if (GameObject.Find("waltSchaum")) {
			this.map[GameObject.Find("waltSchaum")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["rowCount"] = 8;
		tmp["fps"] = 20;
		tmp["mode"] = 2;
		this.fillMissingValues(tmp);
		if (GameObject.Find("Eat")) {
			this.map[GameObject.Find("Eat")] = tmp;
		}
		tmp = new System.Collections.Generic.Dictionary<string, float>();
		tmp["colCount"] = 8;
		tmp["rowCount"] = 1;
		tmp["fps"] = 15;
		tmp["mode"] = 2;
		this.fillMissingValues(tmp);
		if (GameObject.Find("ComboLines")) {
			this.map[GameObject.Find("ComboLines")] = tmp;
		}
	}

	/// <summary>
	/// Only the first call creates the instance; later calls return the same object even after the
	/// scene changes.
	/// </summary>
	public static AnimatorProperties getInstance() {
		if (ReferenceEquals(AnimatorProperties.instance,null)) {
			AnimatorProperties.instance = new AnimatorProperties();
		}
		return AnimatorProperties.instance;
	}
}
