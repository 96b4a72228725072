using UnityEngine;
using System.Collections;

[System.Serializable]

public class AnimatorProperties {
	public System.Collections.Generic.Dictionary<GameObject, System.Collections.Generic.Dictionary<string, float>> map;
	[System.NonSerialized]
	public static AnimatorProperties instance;
	public System.Collections.Generic.Dictionary<string, float> defaultMap;
	public AnimatorProperties() {
		this.map = new System.Collections.Generic.Dictionary<GameObject, System.Collections.Generic.Dictionary<string, float>>();
		this.defaultMap = new System.Collections.Generic.Dictionary<string, float>();
		this.init();
	}

	/// <summary>
	/// Adds every default key that prop lacks and leaves keys that prop already has unchanged.
	/// Callers must set colCount first, because maxCol falls back to it and reading a missing
	/// colCount throws KeyNotFoundException.
	/// </summary>
	public virtual void fillMissingValues(System.Collections.Generic.Dictionary<string, float> prop) {
		System.Collections.Generic.KeyValuePair<string, float> kv;
		{
			System.Collections.IEnumerator enumerator0_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(defaultMap);
			while (enumerator0_.MoveNext()) {
				kv = (System.Collections.Generic.KeyValuePair<string, float>)enumerator0_.Current;
				if (!prop.ContainsKey(kv.Key)) {
					prop.Add(kv.Key,kv.Value);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator0_, kv);
				}
			}
		}
		// This runs after the defaults are merged because defaultMap has no maxCol. For example,
		// colCount 7 with no maxCol gives maxCol 7.
		if (!prop.ContainsKey("maxCol")) {
			prop.Add("maxCol",prop["colCount"]);
		}
	}

	/// <summary>
	/// Builds the table from whatever is in the scene right now. Because objects are looked up by
	/// name and tag, an object that appears later gets no entry until init runs again. Calling init
	/// again overwrites entries that already exist.
	/// </summary>
	public virtual void init() {
		this.defaultMap["rowCount"] = 1;
		this.defaultMap["rowNum"] = 0;
		this.defaultMap["mode"] = 0;
		this.defaultMap["scaleX"] = 1;
		this.defaultMap["scaleY"] = 1;
		// One dictionary is shared by every child of the three PapaSchaum parents. Those children
		// all point to the same settings, so changing one changes them all.
		System.Collections.Generic.Dictionary<string, float> tmp = new System.Collections.Generic.Dictionary<string, float>();
		GameObject SSJFlame = GameObject.Find("PapaSchaum");
		if (SSJFlame) {
			{
				System.Collections.IEnumerator enumerator1_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(SSJFlame.transform);
				while (enumerator1_.MoveNext()) {
					Transform child = (Transform)enumerator1_.Current;
					tmp["colCount"] = 7;
					tmp["fps"] = 7;
					this.fillMissingValues(tmp);
					this.map[child.gameObject] = tmp;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator1_, child);
				}
			}
		}
		GameObject SSJFlame1 = GameObject.Find("PapaSchaum2");
		if (SSJFlame1) {
			{
				System.Collections.IEnumerator enumerator2_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(SSJFlame1.transform);
				while (enumerator2_.MoveNext()) {
					Transform child1 = (Transform)enumerator2_.Current;
					tmp["colCount"] = 7;
					tmp["fps"] = 7;
					this.fillMissingValues(tmp);
					this.map[child1.gameObject] = tmp;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator2_, child1);
				}
			}
		}
		GameObject SSJFlame2 = GameObject.Find("PapaSchaum3");
		if (SSJFlame2) {
			{
				System.Collections.IEnumerator enumerator3_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(SSJFlame2.transform);
				while (enumerator3_.MoveNext()) {
					Transform child2 = (Transform)enumerator3_.Current;
					tmp["colCount"] = 7;
					tmp["fps"] = 7;
					this.fillMissingValues(tmp);
					this.map[child2.gameObject] = tmp;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator3_, child2);
				}
			}
		}
		// Unlike the loops above, each child under these tagged parents gets its own fresh
		// dictionary.
		GameObject[] i = GameObject.FindGameObjectsWithTag("PapaWabenei");
		if (i != null) {
			Transform child3;
			{
				foreach (GameObject parent3 in i) {
					{
						System.Collections.IEnumerator enumerator4_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent3.transform);
						while (enumerator4_.MoveNext()) {
							child3 = (Transform)enumerator4_.Current;
							tmp = new System.Collections.Generic.Dictionary<string, float>();
							tmp["colCount"] = 4;
							tmp["fps"] = 7;
							this.fillMissingValues(tmp);
							this.map[child3.gameObject] = tmp;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator4_, child3);
						}
					}
				}
			}
		}
		GameObject[] i1 = GameObject.FindGameObjectsWithTag("PapaSchmetterling");
		if (i1 != null) {
			Transform child4;
			{
				foreach (GameObject parent4 in i1) {
					{
						System.Collections.IEnumerator enumerator6_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent4.transform);
						while (enumerator6_.MoveNext()) {
							child4 = (Transform)enumerator6_.Current;
							tmp = new System.Collections.Generic.Dictionary<string, float>();
							tmp["colCount"] = 8;
							tmp["fps"] = 30;
							this.fillMissingValues(tmp);
							this.map[child4.gameObject] = tmp;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator6_, child4);
						}
					}
				}
			}
		}
		GameObject[] i2 = GameObject.FindGameObjectsWithTag("PapaSchmetterling_02");
		if (i2 != null) {
			Transform child5;
			{
				foreach (GameObject parent5 in i2) {
					{
						System.Collections.IEnumerator enumerator8_ = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(parent5.transform);
						while (enumerator8_.MoveNext()) {
							child5 = (Transform)enumerator8_.Current;
							tmp = new System.Collections.Generic.Dictionary<string, float>();
							tmp["colCount"] = 8;
							tmp["fps"] = 30;
							this.fillMissingValues(tmp);
							this.map[child5.gameObject] = tmp;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator8_, child5);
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
		if (GameObject.Find("blatt_wellen")) {
			this.map[GameObject.Find("blatt_wellen")] = tmp;
		}
		// pPlane1 uses 8 columns and 5 rows, and rowNum defaults to 0, so its animator shows the
		// top row of a 40-frame sheet.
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
		// scaleX and scaleY multiply the size of one frame. A colCount of 15 gives a frame width
		// of 1/15, and times 20 the texture scale is about 1.33.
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
		// Mode 2 plays through once. The animator pauses and fires its callback when the index
		// reaches maxCol.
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
	/// Creates the single shared instance on first use. This happens when a SpriteAnimator first
	/// asks for its settings.
	/// </summary>
	public static AnimatorProperties getInstance() {
		if (ReferenceEquals(AnimatorProperties.instance,null)) {
			AnimatorProperties.instance = new AnimatorProperties();
		}
		return AnimatorProperties.instance;
	}
}
