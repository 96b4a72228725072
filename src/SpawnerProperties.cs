/*
 * Builds a single shared table of enemy setups from objects already placed in the open Unity
 * scene. The constructor runs three steps in a fixed order. First, init looks up one template
 * scene object per drone type and, through setProps, creates drone objects for every named
 * spawner. Next, setEnemySpawnProbs fills per-level spawn timing and type weights. Last,
 * deactivatePrototypes hides the template objects. Callers reach the result through getInstance,
 * which builds it on first use and afterwards returns the same object, so the three dictionaries
 * are shared by every caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds three lookup tables that other code reads after construction: spawner name to drone list,
/// drone type to template object, and level key to spawn settings. The instance is complete once
/// its constructor returns; getInstance is the intended way to obtain it.
/// </summary>
[Serializable]
public class SpawnerProperties
{
	/// <summary>
	/// Set by getInstance the first time it is called and never cleared here. Later callers of
	/// getInstance get the same tables, including any changes an earlier caller made to them.
	/// </summary>
	[NonSerialized]
	public static SpawnerProperties instance;

	/// <summary>
	/// Maps a spawner name to the drones setProps created for it, in the order they were added. A
	/// name passed to setProps more than once keeps one list and gains entries from every call,
	/// because setProps appends rather than replaces.
	/// </summary>
	public Dictionary<string, CollidableList> map;

	/// <summary>
	/// Maps each drone type to the scene object init found for it. A value may be null when the
	/// lookup finds nothing. Several types can share one object: each group of fifteen numbered
	/// squadron types in init points at a single object.
	/// </summary>
	public Dictionary<Type, GameObject> prototypes;

	/// <summary>
	/// Maps a four-character level key to an EnemyProbMap holding an average spawn time, a spread
	/// and per-type weights. Filled once by setEnemySpawnProbs; a later write to the same key would
	/// replace the earlier entry.
	/// </summary>
	public Dictionary<string, EnemyProbMap> levelEnemyMap;

	/// <summary>
	/// The order of the calls matters. init must run while the template objects are still active,
	/// because it finds them by name and reads their children. deactivatePrototypes runs last so
	/// the templates are hidden only after every drone has been built from them.
	/// </summary>
	public SpawnerProperties()
	{
		// The three dictionaries are created before any of the setup calls, because init, setProps
		// and setEnemySpawnProbs all write straight into them and would fail on a null field.
		this.map = new Dictionary<string, CollidableList>();
		this.prototypes = new Dictionary<Type, GameObject>();
		this.levelEnemyMap = new Dictionary<string, EnemyProbMap>();
		// Fills both prototypes and map. Every setProps call inside it depends on the prototypes
		// entries written at the top of the same method.
		this.init();
		// Touches only levelEnemyMap and reads nothing that init produced, so its place between
		// the other two calls is not required by any data it uses.
		this.setEnemySpawnProbs();
		// After this step the template objects are inactive. GameObject.Find does not return
		// inactive objects, so building a second instance later in the same scene would find none
		// of them and would register no drones.
		this.deactivatePrototypes();
	}

	/// <summary>
	/// Creates the object lazily on the first call and caches it in the static field. Every later
	/// call returns that cached object without running init again, so scene lookups and drone
	/// creation happen once.
	/// </summary>
	public static SpawnerProperties getInstance()
	{
		// Goes through the Boo runtime's equality helper rather than a plain reference test. For
		// this class the result is a null check on the cached field.
		if (RuntimeServices.EqualityOperator(SpawnerProperties.instance, null))
			SpawnerProperties.instance = new SpawnerProperties();
		return SpawnerProperties.instance;
	}

	/// <summary>
	/// Has three phases. It first registers one scene object per drone type in prototypes. It then
	/// builds reusable arrays of squadron types. Finally it calls setProps once for each named
	/// spawner. Each setProps call reads prototypes, so the registration phase must finish before
	/// the first setProps call. The method is virtual, so a subclass can supply a different table.
	/// </summary>
	public virtual void init()
	{
		// GameObject.Find searches only active objects by exact name and returns null when none
		// matches. A null stored here is tolerated later: setProps skips a type whose template is
		// null, and deactivatePrototypes skips null values.
		this.prototypes[typeof(Drone)] = GameObject.Find("AdamsDrone");
		this.prototypes[typeof(WaspBoss)] = GameObject.Find("AdamsWaspBoss");
		this.prototypes[typeof(SuicideBomber)] = GameObject.Find("AdamsSuicideBomber");
		this.prototypes[typeof(SuicideBomberKanalisation)] = GameObject.Find("AdamsSuicideBomberKanalisation");
		this.prototypes[typeof(SuicideBomberKanalisationBomb)] = GameObject.Find("AdamsSuicideBomberKanalisationBomb");
		this.prototypes[typeof(SuicideBomberWueste)] = GameObject.Find("AdamsSuicideBomberWueste");
		this.prototypes[typeof(SuicideBomberWald)] = GameObject.Find("AdamsSuicideBomberWald");
		this.prototypes[typeof(SuicideBomberWabenhoehle)] = GameObject.Find("AdamsSuicideBomberWabenhoehle");
		this.prototypes[typeof(Fly)] = GameObject.Find("AdamsFly");
		this.prototypes[typeof(Fly2)] = GameObject.Find("AdamsFly2");
		this.prototypes[typeof(Dragonfly)] = GameObject.Find("AdamsDragonfly");
		this.prototypes[typeof(Spider)] = GameObject.Find("AdamsSpider");
		this.prototypes[typeof(TutorialFly1)] = GameObject.Find("AdamsTutorialFly1");
		this.prototypes[typeof(TutorialFly2)] = GameObject.Find("AdamsTutorialFly2");
		this.prototypes[typeof(TutorialFly3)] = GameObject.Find("AdamsTutorialFly3");
		this.prototypes[typeof(BumbleBeeBoss)] = GameObject.Find("AdamsBumbleBeeBoss");
		this.prototypes[typeof(BumbleBee)] = GameObject.Find("AdamsBumbleBee");
		this.prototypes[typeof(BumbleBee2)] = GameObject.Find("AdamsBumbleBee2");
		this.prototypes[typeof(BumbleBee3)] = GameObject.Find("AdamsBumbleBee3");
		this.prototypes[typeof(BumbleBee4)] = GameObject.Find("AdamsBumbleBee4");
		this.prototypes[typeof(BumbleBee5)] = GameObject.Find("AdamsBumbleBee5");
		this.prototypes[typeof(Wasp)] = GameObject.Find("AdamsWasp");
		this.prototypes[typeof(Wasp2)] = GameObject.Find("AdamsWasp2");
		this.prototypes[typeof(Wasp3)] = GameObject.Find("AdamsWasp3");
		this.prototypes[typeof(Wasp4)] = GameObject.Find("AdamsWasp4");
		this.prototypes[typeof(Wasp5)] = GameObject.Find("AdamsWasp5");
		this.prototypes[typeof(TwoFaceBoss)] = GameObject.Find("AdamsTwoFaceBoss");
		this.prototypes[typeof(TwoFace)] = GameObject.Find("AdamsTwoFace");
		this.prototypes[typeof(TwoFace2)] = GameObject.Find("AdamsTwoFace2");
		this.prototypes[typeof(TwoFace3)] = GameObject.Find("AdamsTwoFace3");
		this.prototypes[typeof(ThirdBossProjectile)] = GameObject.Find("AdamsThirdBossProjectile");
		this.prototypes[typeof(FourthBossProjectile)] = GameObject.Find("AdamsFourthBossProjectile");
		this.prototypes[typeof(DroneProjectile)] = GameObject.Find("AdamsDroneProjectile");
		this.prototypes[typeof(BigMouthBoss)] = GameObject.Find("AdamsBigMouthBoss");
		this.prototypes[typeof(BigMouth1)] = GameObject.Find("AdamsBigMouth1");
		this.prototypes[typeof(BigMouth2)] = GameObject.Find("AdamsBigMouth2");
		this.prototypes[typeof(AlienBeeBoss)] = GameObject.Find("AdamsAlienBeeBoss");
		this.prototypes[typeof(AlienBee1)] = GameObject.Find("AdamsAlienBee1");
		this.prototypes[typeof(AlienBee2)] = GameObject.Find("AdamsAlienBee2");
		this.prototypes[typeof(BrainBeeBoss)] = GameObject.Find("AdamsBrainBeeBoss");
		this.prototypes[typeof(BrainBee1)] = GameObject.Find("AdamsBrainBee1");
		this.prototypes[typeof(IntermediateEnemyProjectile)] = GameObject.Find("AdamsIntermediateEnemyProjectile");
		this.prototypes[typeof(AlienEndboss)] = GameObject.Find("AdamsAlienEndBoss");
		// The next fifteen numbered squadron types all look up the same scene name. They therefore
		// share one template object, and setProps will read that object's first child for each of
		// them. Each type is still its own dictionary key, so each can be created separately.
		this.prototypes[typeof(SquadroneSuicideBomberWiese0)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese1)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese2)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese3)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese4)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese5)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese6)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese7)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese8)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese9)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese10)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese11)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese12)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese13)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		this.prototypes[typeof(SquadroneSuicideBomberWiese14)] = GameObject.Find("AdamsSquadroneSuicideBomberWiese");
		// Same sharing pattern as the group above: fifteen numbered types, one scene object. The
		// same holds for the three groups that follow.
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation0)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation1)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation2)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation3)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation4)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation5)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation6)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation7)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation8)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation9)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation10)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation11)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation12)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation13)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberKanalisation14)] = GameObject.Find("AdamsSquadroneSuicideBomberKanalisation");
		this.prototypes[typeof(SquadroneSuicideBomberWueste0)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste1)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste2)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste3)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste4)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste5)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste6)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste7)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste8)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste9)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste10)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste11)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste12)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste13)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWueste14)] = GameObject.Find("AdamsSquadroneSuicideBomberWueste");
		this.prototypes[typeof(SquadroneSuicideBomberWald0)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald1)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald2)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald3)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald4)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald5)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald6)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald7)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald8)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald9)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald10)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald11)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald12)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald13)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		this.prototypes[typeof(SquadroneSuicideBomberWald14)] = GameObject.Find("AdamsSquadroneSuicideBomberWald");
		// Last squadron group. Like the others, all fifteen types resolve to one shared template
		// object.
		this.prototypes[typeof(SquadroneSuicideBomberWabe0)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe1)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe2)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe3)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe4)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe5)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe6)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe7)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe8)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe9)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe10)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe11)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe12)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe13)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		this.prototypes[typeof(SquadroneSuicideBomberWabe14)] = GameObject.Find("AdamsSquadroneSuicideBomberWabe");
		// Single-type registrations for four more drone kinds. Each later appears in many
		// one-entry setProps calls, so a missing scene object here empties every one of those
		// spawners.
		this.prototypes[typeof(Motte)] = GameObject.Find("AdamsMotte");
		this.prototypes[typeof(Muecke)] = GameObject.Find("AdamsMuecke");
		this.prototypes[typeof(Marienkaefer)] = GameObject.Find("AdamsMarienkaefer");
		this.prototypes[typeof(Firefly)] = GameObject.Find("AdamsFirefly");
		// Each array below repeats one squadron type. Its length is the number of drones a spawner
		// receives when the array is passed to setProps. For example, an array of length 1 gives
		// one drone and an array of length 4 gives four drones of the same type.
		Type[] wiese0 = new Type[1];
		wiese0[0] = typeof(SquadroneSuicideBomberWiese0);
		// Length 2, so a spawner given this array gets two separate drones of the same type.
		// Several other arrays in the block also have length 2.
		Type[] wiese1 = new Type[2];
		wiese1[0] = typeof(SquadroneSuicideBomberWiese1);
		wiese1[1] = typeof(SquadroneSuicideBomberWiese1);
		Type[] wiese2 = new Type[3];
		wiese2[0] = typeof(SquadroneSuicideBomberWiese2);
		wiese2[1] = typeof(SquadroneSuicideBomberWiese2);
		wiese2[2] = typeof(SquadroneSuicideBomberWiese2);
		Type[] wiese3 = new Type[2];
		wiese3[0] = typeof(SquadroneSuicideBomberWiese3);
		wiese3[1] = typeof(SquadroneSuicideBomberWiese3);
		Type[] wiese4 = new Type[3];
		wiese4[0] = typeof(SquadroneSuicideBomberWiese4);
		wiese4[1] = typeof(SquadroneSuicideBomberWiese4);
		wiese4[2] = typeof(SquadroneSuicideBomberWiese4);
		Type[] wiese5 = new Type[3];
		wiese5[0] = typeof(SquadroneSuicideBomberWiese5);
		wiese5[1] = typeof(SquadroneSuicideBomberWiese5);
		wiese5[2] = typeof(SquadroneSuicideBomberWiese5);
		// The longest array in this group, at length 4. The parallel groups below follow the same
		// lengths: 1, 2, 3, 2, 3, 3, 4 for suffixes 0 to 6.
		Type[] wiese6 = new Type[4];
		wiese6[0] = typeof(SquadroneSuicideBomberWiese6);
		wiese6[1] = typeof(SquadroneSuicideBomberWiese6);
		wiese6[2] = typeof(SquadroneSuicideBomberWiese6);
		wiese6[3] = typeof(SquadroneSuicideBomberWiese6);
		Type[] kanalisation0 = new Type[1];
		kanalisation0[0] = typeof(SquadroneSuicideBomberKanalisation0);
		Type[] kanalisation1 = new Type[2];
		kanalisation1[0] = typeof(SquadroneSuicideBomberKanalisation1);
		kanalisation1[1] = typeof(SquadroneSuicideBomberKanalisation1);
		Type[] kanalisation2 = new Type[3];
		kanalisation2[0] = typeof(SquadroneSuicideBomberKanalisation2);
		kanalisation2[1] = typeof(SquadroneSuicideBomberKanalisation2);
		kanalisation2[2] = typeof(SquadroneSuicideBomberKanalisation2);
		Type[] kanalisation3 = new Type[2];
		kanalisation3[0] = typeof(SquadroneSuicideBomberKanalisation3);
		kanalisation3[1] = typeof(SquadroneSuicideBomberKanalisation3);
		Type[] kanalisation4 = new Type[3];
		kanalisation4[0] = typeof(SquadroneSuicideBomberKanalisation4);
		kanalisation4[1] = typeof(SquadroneSuicideBomberKanalisation4);
		kanalisation4[2] = typeof(SquadroneSuicideBomberKanalisation4);
		Type[] kanalisation5 = new Type[3];
		kanalisation5[0] = typeof(SquadroneSuicideBomberKanalisation5);
		kanalisation5[1] = typeof(SquadroneSuicideBomberKanalisation5);
		kanalisation5[2] = typeof(SquadroneSuicideBomberKanalisation5);
		Type[] kanalisation6 = new Type[4];
		kanalisation6[0] = typeof(SquadroneSuicideBomberKanalisation6);
		kanalisation6[1] = typeof(SquadroneSuicideBomberKanalisation6);
		kanalisation6[2] = typeof(SquadroneSuicideBomberKanalisation6);
		kanalisation6[3] = typeof(SquadroneSuicideBomberKanalisation6);
		Type[] wueste0 = new Type[1];
		wueste0[0] = typeof(SquadroneSuicideBomberWueste0);
		Type[] wueste1 = new Type[2];
		wueste1[0] = typeof(SquadroneSuicideBomberWueste1);
		wueste1[1] = typeof(SquadroneSuicideBomberWueste1);
		Type[] wueste2 = new Type[3];
		wueste2[0] = typeof(SquadroneSuicideBomberWueste2);
		wueste2[1] = typeof(SquadroneSuicideBomberWueste2);
		wueste2[2] = typeof(SquadroneSuicideBomberWueste2);
		Type[] wueste3 = new Type[2];
		wueste3[0] = typeof(SquadroneSuicideBomberWueste3);
		wueste3[1] = typeof(SquadroneSuicideBomberWueste3);
		Type[] wueste4 = new Type[3];
		wueste4[0] = typeof(SquadroneSuicideBomberWueste4);
		wueste4[1] = typeof(SquadroneSuicideBomberWueste4);
		wueste4[2] = typeof(SquadroneSuicideBomberWueste4);
		Type[] wueste5 = new Type[3];
		wueste5[0] = typeof(SquadroneSuicideBomberWueste5);
		wueste5[1] = typeof(SquadroneSuicideBomberWueste5);
		wueste5[2] = typeof(SquadroneSuicideBomberWueste5);
		Type[] wueste6 = new Type[4];
		wueste6[0] = typeof(SquadroneSuicideBomberWueste6);
		wueste6[1] = typeof(SquadroneSuicideBomberWueste6);
		wueste6[2] = typeof(SquadroneSuicideBomberWueste6);
		wueste6[3] = typeof(SquadroneSuicideBomberWueste6);
		// This group uses lengths 5, 6, 7 and 8 for suffixes 9 to 12. Spawners given these arrays
		// get larger squadrons than any spawner in the groups above.
		Type[] wald9 = new Type[5];
		wald9[0] = typeof(SquadroneSuicideBomberWald9);
		wald9[1] = typeof(SquadroneSuicideBomberWald9);
		wald9[2] = typeof(SquadroneSuicideBomberWald9);
		wald9[3] = typeof(SquadroneSuicideBomberWald9);
		wald9[4] = typeof(SquadroneSuicideBomberWald9);
		Type[] wald10 = new Type[6];
		wald10[0] = typeof(SquadroneSuicideBomberWald10);
		wald10[1] = typeof(SquadroneSuicideBomberWald10);
		wald10[2] = typeof(SquadroneSuicideBomberWald10);
		wald10[3] = typeof(SquadroneSuicideBomberWald10);
		wald10[4] = typeof(SquadroneSuicideBomberWald10);
		wald10[5] = typeof(SquadroneSuicideBomberWald10);
		Type[] wald11 = new Type[7];
		wald11[0] = typeof(SquadroneSuicideBomberWald11);
		wald11[1] = typeof(SquadroneSuicideBomberWald11);
		wald11[2] = typeof(SquadroneSuicideBomberWald11);
		wald11[3] = typeof(SquadroneSuicideBomberWald11);
		wald11[4] = typeof(SquadroneSuicideBomberWald11);
		wald11[5] = typeof(SquadroneSuicideBomberWald11);
		wald11[6] = typeof(SquadroneSuicideBomberWald11);
		Type[] wald12 = new Type[8];
		wald12[0] = typeof(SquadroneSuicideBomberWald12);
		wald12[1] = typeof(SquadroneSuicideBomberWald12);
		wald12[2] = typeof(SquadroneSuicideBomberWald12);
		wald12[3] = typeof(SquadroneSuicideBomberWald12);
		wald12[4] = typeof(SquadroneSuicideBomberWald12);
		wald12[5] = typeof(SquadroneSuicideBomberWald12);
		wald12[6] = typeof(SquadroneSuicideBomberWald12);
		wald12[7] = typeof(SquadroneSuicideBomberWald12);
		// Only three arrays are built for this group: suffix 2 with length 3, suffix 9 with length
		// 5, and suffix 10 with length 6.
		Type[] wabe2 = new Type[3];
		wabe2[0] = typeof(SquadroneSuicideBomberWabe2);
		wabe2[1] = typeof(SquadroneSuicideBomberWabe2);
		wabe2[2] = typeof(SquadroneSuicideBomberWabe2);
		Type[] wabe9 = new Type[5];
		wabe9[0] = typeof(SquadroneSuicideBomberWabe9);
		wabe9[1] = typeof(SquadroneSuicideBomberWabe9);
		wabe9[2] = typeof(SquadroneSuicideBomberWabe9);
		wabe9[3] = typeof(SquadroneSuicideBomberWabe9);
		wabe9[4] = typeof(SquadroneSuicideBomberWabe9);
		Type[] wabe10 = new Type[6];
		wabe10[0] = typeof(SquadroneSuicideBomberWabe10);
		wabe10[1] = typeof(SquadroneSuicideBomberWabe10);
		wabe10[2] = typeof(SquadroneSuicideBomberWabe10);
		wabe10[3] = typeof(SquadroneSuicideBomberWabe10);
		wabe10[4] = typeof(SquadroneSuicideBomberWabe10);
		wabe10[5] = typeof(SquadroneSuicideBomberWabe10);
		// From here each call pairs a type array with a spawner name. One-entry arrays give the
		// named spawner exactly one drone. The calls are independent except when the same name
		// appears in more than one call.
		this.setProps(new Type[]
		{
			typeof(BumbleBeeBoss)
		}, "DroneSpawner_21");
		this.setProps(new Type[]
		{
			typeof(WaspBoss)
		}, "DroneSpawner_66");
		this.setProps(new Type[]
		{
			typeof(TwoFaceBoss)
		}, "DroneSpawner_67");
		this.setProps(new Type[]
		{
			typeof(BigMouthBoss)
		}, "DroneSpawner_68");
		this.setProps(new Type[]
		{
			typeof(AlienBeeBoss)
		}, "DroneSpawner_69");
		this.setProps(new Type[]
		{
			typeof(BrainBeeBoss)
		}, "DroneSpawner_70");
		// Mixed array: setProps walks it in index order. The spawner's list therefore holds two
		// drones of the first tutorial type followed by two of the second.
		this.setProps(new Type[]
		{
			typeof(TutorialFly1),
			typeof(TutorialFly1),
			typeof(TutorialFly2),
			typeof(TutorialFly2)
		}, "Tutorial_Fly");
		// The numbered names are separate map keys, so each spawner gets its own drone object even
		// though all share one type and one template.
		this.setProps(new Type[]
		{
			typeof(Marienkaefer)
		}, "Marienkaefer_01");
		this.setProps(new Type[]
		{
			typeof(Marienkaefer)
		}, "Marienkaefer_02");
		this.setProps(new Type[]
		{
			typeof(Marienkaefer)
		}, "Marienkaefer_03");
		this.setProps(new Type[]
		{
			typeof(Marienkaefer)
		}, "Marienkaefer_04");
		this.setProps(new Type[]
		{
			typeof(Marienkaefer)
		}, "Marienkaefer_05");
		this.setProps(new Type[]
		{
			typeof(Marienkaefer)
		}, "Marienkaefer_06");
		// The calls are not in numeric name order. Order has no effect, because each name is its
		// own key and gets a single drone.
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_02");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_03");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_04");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_05");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_01");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_06");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_07");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_08");
		this.setProps(new Type[]
		{
			typeof(Dragonfly)
		}, "Dragonfly_09");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "Spider_01");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "Spider_02");
		// Each numbered name gets one drone, and the two fly types alternate without a fixed
		// pattern. Swapping the type in one call changes only that spawner.
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_01");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_02");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_03");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_04");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_05");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_06");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_07");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_09");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_10");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_11");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_12");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_13");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_14");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_15");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_16");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_17");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_18");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_19");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_20");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_21");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_22");
		// The arrays built above are shared across many calls. setProps only reads them and
		// creates new drone objects on every call, so reusing one array does not make spawners
		// share drones.
		this.setProps(wiese0, "DroneSpawner_50");
		this.setProps(wiese0, "DroneSpawner_51");
		// Traced: wiese1 has two entries. The first pass finds no list for this name, so it
		// creates one holding the first drone. The second pass finds that list and appends, which
		// leaves two drones under DroneSpawner_52.
		this.setProps(wiese1, "DroneSpawner_52");
		this.setProps(wiese0, "DroneSpawner_53");
		this.setProps(wiese0, "DroneSpawner_54");
		this.setProps(wiese1, "DroneSpawner_56");
		this.setProps(wiese0, "DroneSpawner_57");
		this.setProps(wiese0, "DroneSpawner_58");
		this.setProps(wiese0, "DroneSpawner_59");
		this.setProps(wiese1, "DroneSpawner_60");
		this.setProps(wiese0, "DroneSpawner_61");
		this.setProps(wiese1, "DroneSpawner_62");
		this.setProps(wiese0, "DroneSpawner_63");
		this.setProps(wiese1, "DroneSpawner_64");
		this.setProps(wiese0, "DroneSpawner_65");
		// wiese5 has length 3, so this spawner and the others given wiese5 receive three drones
		// each.
		this.setProps(wiese5, "DroneSpawner_71");
		this.setProps(wiese3, "DroneSpawner_72");
		this.setProps(wiese1, "DroneSpawner_73");
		this.setProps(wiese0, "DroneSpawner_74");
		this.setProps(wiese1, "DroneSpawner_75");
		this.setProps(wiese1, "DroneSpawner_76");
		this.setProps(wiese2, "DroneSpawner_77");
		this.setProps(wiese1, "DroneSpawner_78");
		this.setProps(wiese1, "DroneSpawner_79");
		this.setProps(wiese0, "DroneSpawner_80");
		this.setProps(wiese1, "DroneSpawner_81");
		this.setProps(wiese1, "DroneSpawner_82");
		this.setProps(wiese1, "DroneSpawner_83");
		this.setProps(wiese1, "DroneSpawner_84");
		this.setProps(wiese1, "DroneSpawner_87");
		this.setProps(wiese0, "DroneSpawner_88");
		this.setProps(wiese1, "DroneSpawner_89");
		this.setProps(wiese1, "DroneSpawner_90");
		this.setProps(wiese3, "DroneSpawner_91");
		this.setProps(wiese1, "DroneSpawner_92");
		this.setProps(wiese3, "DroneSpawner_93");
		this.setProps(wiese5, "DroneSpawner_94");
		this.setProps(wiese1, "DroneSpawner_95");
		this.setProps(wiese3, "DroneSpawner_96");
		this.setProps(wiese1, "DroneSpawner_97");
		this.setProps(wiese1, "DroneSpawner_98");
		// wiese6 has length 4, the largest in this group, so this spawner gets four drones.
		this.setProps(wiese6, "DroneSpawner_99");
		this.setProps(wiese1, "DroneSpawner_100");
		this.setProps(wiese5, "DroneSpawner_101");
		this.setProps(wiese1, "DroneSpawner_102");
		this.setProps(wiese0, "DroneSpawner_103");
		this.setProps(wiese1, "DroneSpawner_104");
		this.setProps(wiese1, "DroneSpawner_105");
		this.setProps(wiese0, "DroneSpawner_106");
		this.setProps(wiese5, "DroneSpawner_108");
		this.setProps(wiese1, "DroneSpawner_109");
		this.setProps(wiese0, "DroneSpawner_110");
		this.setProps(wiese5, "DroneSpawner_111");
		this.setProps(wiese1, "DroneSpawner_112");
		this.setProps(wiese5, "DroneSpawner_113");
		this.setProps(wiese3, "DroneSpawner_114");
		this.setProps(wiese3, "DroneSpawner_115");
		this.setProps(wiese3, "DroneSpawner_116");
		this.setProps(wiese3, "DroneSpawner_117");
		this.setProps(wiese3, "DroneSpawner_118");
		this.setProps(wiese3, "DroneSpawner_119");
		this.setProps(wiese3, "DroneSpawner_121");
		this.setProps(wiese3, "DroneSpawner_122");
		this.setProps(wiese3, "DroneSpawner_123");
		// This is the only call in the run that passes wiese4, so it is the only spawner here with
		// three drones of that suffix.
		this.setProps(wiese4, "DroneSpawner_124");
		this.setProps(wiese3, "DroneSpawner_125");
		this.setProps(wiese3, "DroneSpawner_126");
		this.setProps(wiese3, "DroneSpawner_127");
		this.setProps(wiese3, "DroneSpawner_128");
		this.setProps(wiese3, "DroneSpawner_131");
		this.setProps(wiese1, "DroneSpawner_133");
		this.setProps(wiese0, "DroneSpawner_134");
		this.setProps(wiese1, "DroneSpawner_135");
		this.setProps(wiese0, "DroneSpawner_136");
		this.setProps(wiese0, "DroneSpawner_137");
		this.setProps(wiese3, "DroneSpawner_138");
		this.setProps(wiese0, "DroneSpawner_139");
		this.setProps(wiese0, "DroneSpawner_140");
		this.setProps(wiese0, "DroneSpawner_141");
		this.setProps(wiese0, "DroneSpawner_142");
		this.setProps(wiese0, "DroneSpawner_143");
		this.setProps(wiese0, "DroneSpawner_144");
		this.setProps(wiese0, "DroneSpawner_145");
		// Nine spawners, each given one drone of the base suicide type built from its own template
		// object.
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_01");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_02");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_03");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_04");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_05");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_06");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_07");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_08");
		this.setProps(new Type[]
		{
			typeof(SuicideBomber)
		}, "SuicideBomber_09");
		// Single-drone spawners; the numeric suffixes in these names are part of the key and need
		// not be consecutive or start at 1.
		this.setProps(new Type[]
		{
			typeof(BumbleBee)
		}, "BumbleBee_139");
		this.setProps(new Type[]
		{
			typeof(BumbleBee)
		}, "BumbleBee_140");
		this.setProps(new Type[]
		{
			typeof(BumbleBee)
		}, "BumbleBee_141");
		this.setProps(new Type[]
		{
			typeof(BumbleBee)
		}, "BumbleBee_142");
		this.setProps(new Type[]
		{
			typeof(BumbleBee)
		}, "BumbleBee_143");
		this.setProps(new Type[]
		{
			typeof(Wasp)
		}, "Wasp_143");
		this.setProps(new Type[]
		{
			typeof(Wasp)
		}, "Wasp_144");
		// Registers the separate bomb type under its own spawner name, so it has a one-drone list
		// like the other single entries.
		this.setProps(new Type[]
		{
			typeof(SuicideBomberKanalisationBomb)
		}, "DroneSpawnerKanalisation_Bomb");
		// The squadron spawners for this group follow. Each array's length sets how many drones
		// the spawner gets: kanalisation0 gives one and kanalisation6 gives four.
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_40");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_42");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_43");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_45");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_47");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_49");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_50");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_51");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_54");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_55");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_56");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_57");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_58");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_59");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_60");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_61");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_63");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_65");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_66");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_67");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_68");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_71");
		// kanalisation6 gives four drones of one type to this spawner.
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_73");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_74");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_75");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_76");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_77");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_79");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_80");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_81");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_83");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_84");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_85");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_86");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_88");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_89");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_90");
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_91");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_92");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_93");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_94");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_96");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_97");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_98");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_99");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_101");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_102");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_103");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_104");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_105");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_106");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_107");
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_109");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_110");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_111");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_112");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_113");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_114");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_115");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_116");
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_118");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_119");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_120");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_121");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_122");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_123");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_124");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_125");
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_127");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_128");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_130");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_132");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_133");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_135");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_139");
		this.setProps(kanalisation2, "DroneSpawnerKanalisation_141");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_142");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_143");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_144");
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_145");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_148");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_149");
		this.setProps(kanalisation3, "DroneSpawnerKanalisation_151");
		this.setProps(kanalisation4, "DroneSpawnerKanalisation_152");
		this.setProps(kanalisation5, "DroneSpawnerKanalisation_153");
		this.setProps(kanalisation6, "DroneSpawnerKanalisation_154");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_155");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_156");
		this.setProps(kanalisation0, "DroneSpawnerKanalisation_157");
		this.setProps(kanalisation1, "DroneSpawnerKanalisation_158");
		// Single-drone spawners whose name suffixes are listed out of order. Order is irrelevant,
		// since each name is a distinct key.
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_41");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_138");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_100");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_82");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_64");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_179");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_180");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_181");
		this.setProps(new Type[]
		{
			typeof(BumbleBee2)
		}, "BumbleBee2_182");
		// One drone per name, as above.
		this.setProps(new Type[]
		{
			typeof(Wasp2)
		}, "Wasp2_53");
		this.setProps(new Type[]
		{
			typeof(Wasp2)
		}, "Wasp2_134");
		this.setProps(new Type[]
		{
			typeof(Wasp2)
		}, "Wasp2_95");
		this.setProps(new Type[]
		{
			typeof(Wasp2)
		}, "Wasp2_70");
		this.setProps(new Type[]
		{
			typeof(Wasp2)
		}, "Wasp2_183");
		this.setProps(new Type[]
		{
			typeof(Wasp2)
		}, "Wasp2_184");
		// Single-drone spawners for the base two-face type; later groups use the numbered variants
		// instead.
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_169");
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_146");
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_126");
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_108");
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_87");
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_177");
		this.setProps(new Type[]
		{
			typeof(TwoFace)
		}, "TwoFace_178");
		// Ten one-drone spawners alternating between the two fly types.
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_Kanalisation_01");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_Kanalisation_02");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_Kanalisation_03");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_Kanalisation_04");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_Kanalisation_05");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_Kanalisation_06");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_Kanalisation_07");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_Kanalisation_08");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "Fly_Kanalisation_09");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "Fly_Kanalisation_10");
		// These names use the same prefix as the squadron spawners above but receive single fly
		// drones. The prefix carries no meaning to setProps; only the full string is the key.
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "DroneSpawnerKanalisation_20");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "DroneSpawnerKanalisation_23");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "DroneSpawnerKanalisation_29");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "DroneSpawnerKanalisation_30");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "DroneSpawnerKanalisation_31");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "DroneSpawnerKanalisation_32");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "DroneSpawnerKanalisation_33");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "DroneSpawnerKanalisation_35");
		// Seven one-drone spawners sharing a type and a template object.
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_01");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_02");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_03");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_04");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_05");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_06");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeKanalisation_07");
		// One-drone spawners with non-consecutive suffixes starting at 21.
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_21");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_24");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_25");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_26");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_27");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_28");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_29");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_30");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_31");
		this.setProps(new Type[]
		{
			typeof(Spider)
		}, "SpinneKanalisation_32");
		// More single-type entries under the shared prefix. Each name adds one drone to whatever
		// list that name already holds, or starts a new list.
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "DroneSpawnerKanalisation_36");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "DroneSpawnerKanalisation_37");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "DroneSpawnerKanalisation_38");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "DroneSpawnerKanalisation_39");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "DroneSpawnerKanalisation_40");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "DroneSpawnerKanalisation_41");
		// Squadron spawners for this group; the drone count per name is the length of the array
		// passed, from 1 for wueste0 to 4 for wueste6.
		this.setProps(wueste2, "DroneSpawnerWueste_01");
		this.setProps(wueste3, "DroneSpawnerWueste_02");
		this.setProps(wueste4, "DroneSpawnerWueste_03");
		// wueste6 has length 4, so this name gets four drones.
		this.setProps(wueste6, "DroneSpawnerWueste_05");
		this.setProps(wueste1, "DroneSpawnerWueste_07");
		this.setProps(wueste2, "DroneSpawnerWueste_09");
		this.setProps(wueste3, "DroneSpawnerWueste_10");
		this.setProps(wueste4, "DroneSpawnerWueste_11");
		this.setProps(wueste5, "DroneSpawnerWueste_12");
		this.setProps(wueste1, "DroneSpawnerWueste_15");
		this.setProps(wueste0, "DroneSpawnerWueste_16");
		this.setProps(wueste5, "DroneSpawnerWueste_17");
		this.setProps(wueste6, "DroneSpawnerWueste_18");
		this.setProps(wueste3, "DroneSpawnerWueste_19");
		this.setProps(wueste1, "DroneSpawnerWueste_20");
		this.setProps(wueste0, "DroneSpawnerWueste_21");
		this.setProps(wueste4, "DroneSpawnerWueste_22");
		this.setProps(wueste5, "DroneSpawnerWueste_23");
		this.setProps(wueste1, "DroneSpawnerWueste_24");
		this.setProps(wueste5, "DroneSpawnerWueste_25");
		this.setProps(wueste0, "DroneSpawnerWueste_26");
		this.setProps(wueste3, "DroneSpawnerWueste_27");
		this.setProps(wueste4, "DroneSpawnerWueste_28");
		this.setProps(wueste5, "DroneSpawnerWueste_29");
		this.setProps(wueste6, "DroneSpawnerWueste_30");
		this.setProps(wueste3, "DroneSpawnerWueste_31");
		this.setProps(wueste1, "DroneSpawnerWueste_32");
		this.setProps(wueste0, "DroneSpawnerWueste_33");
		this.setProps(wueste2, "DroneSpawnerWueste_34");
		this.setProps(wueste3, "DroneSpawnerWueste_35");
		this.setProps(wueste4, "DroneSpawnerWueste_36");
		this.setProps(wueste5, "DroneSpawnerWueste_37");
		this.setProps(wueste6, "DroneSpawnerWueste_38");
		this.setProps(wueste5, "DroneSpawnerWueste_42");
		this.setProps(wueste6, "DroneSpawnerWueste_43");
		this.setProps(wueste3, "DroneSpawnerWueste_44");
		this.setProps(wueste0, "DroneSpawnerWueste_46");
		this.setProps(wueste4, "DroneSpawnerWueste_47");
		this.setProps(wueste1, "DroneSpawnerWueste_49");
		this.setProps(wueste5, "DroneSpawnerWueste_50");
		this.setProps(wueste0, "DroneSpawnerWueste_51");
		this.setProps(wueste2, "DroneSpawnerWueste_54");
		this.setProps(wueste3, "DroneSpawnerWueste_55");
		this.setProps(wueste3, "DroneSpawnerWueste_58");
		this.setProps(wueste4, "DroneSpawnerWueste_59");
		this.setProps(wueste5, "DroneSpawnerWueste_60");
		this.setProps(wueste0, "DroneSpawnerWueste_61");
		this.setProps(wueste1, "DroneSpawnerWueste_65");
		this.setProps(wueste1, "DroneSpawnerWueste_69");
		this.setProps(wueste3, "DroneSpawnerWueste_73");
		this.setProps(wueste3, "DroneSpawnerWueste_76");
		this.setProps(wueste4, "DroneSpawnerWueste_77");
		this.setProps(wueste5, "DroneSpawnerWueste_78");
		this.setProps(wueste6, "DroneSpawnerWueste_79");
		this.setProps(wueste3, "DroneSpawnerWueste_80");
		this.setProps(wueste1, "DroneSpawnerWueste_81");
		this.setProps(wueste0, "DroneSpawnerWueste_82");
		this.setProps(wueste5, "DroneSpawnerWueste_83");
		this.setProps(wueste6, "DroneSpawnerWueste_84");
		this.setProps(wueste3, "DroneSpawnerWueste_85");
		this.setProps(wueste1, "DroneSpawnerWueste_86");
		this.setProps(wueste0, "DroneSpawnerWueste_87");
		this.setProps(wueste4, "DroneSpawnerWueste_88");
		this.setProps(wueste5, "DroneSpawnerWueste_89");
		this.setProps(wueste1, "DroneSpawnerWueste_90");
		this.setProps(wueste5, "DroneSpawnerWueste_91");
		this.setProps(wueste0, "DroneSpawnerWueste_92");
		this.setProps(wueste0, "DroneSpawnerWueste_93");
		this.setProps(wueste4, "DroneSpawnerWueste_94");
		this.setProps(wueste5, "DroneSpawnerWueste_95");
		this.setProps(wueste6, "DroneSpawnerWueste_97");
		this.setProps(wueste3, "DroneSpawnerWueste_98");
		this.setProps(wueste1, "DroneSpawnerWueste_99");
		this.setProps(wueste0, "DroneSpawnerWueste_100");
		this.setProps(wueste4, "DroneSpawnerWueste_101");
		this.setProps(wueste1, "DroneSpawnerWueste_103");
		this.setProps(wueste5, "DroneSpawnerWueste_104");
		this.setProps(wueste5, "DroneSpawnerWueste_106");
		this.setProps(wueste0, "DroneSpawnerWueste_107");
		this.setProps(wueste2, "DroneSpawnerWueste_108");
		this.setProps(wueste3, "DroneSpawnerWueste_109");
		this.setProps(wueste5, "DroneSpawnerWueste_111");
		this.setProps(wueste3, "DroneSpawnerWueste_112");
		this.setProps(wueste5, "DroneSpawnerWueste_114");
		this.setProps(wueste5, "DroneSpawnerWueste_116");
		this.setProps(wueste6, "DroneSpawnerWueste_117");
		this.setProps(wueste1, "DroneSpawnerWueste_119");
		this.setProps(wueste4, "DroneSpawnerWueste_121");
		this.setProps(wueste0, "DroneSpawnerWueste_125");
		this.setProps(wueste3, "DroneSpawnerWueste_127");
		this.setProps(wueste4, "DroneSpawnerWueste_128");
		this.setProps(wueste5, "DroneSpawnerWueste_129");
		this.setProps(wueste3, "DroneSpawnerWueste_130");
		this.setProps(wueste4, "DroneSpawnerWueste_131");
		this.setProps(wueste5, "DroneSpawnerWueste_132");
		this.setProps(wueste1, "DroneSpawnerWueste_133");
		this.setProps(wueste0, "DroneSpawnerWueste_134");
		this.setProps(wueste5, "DroneSpawnerWueste_135");
		this.setProps(wueste6, "DroneSpawnerWueste_136");
		this.setProps(wueste3, "DroneSpawnerWueste_137");
		this.setProps(wueste0, "DroneSpawnerWueste_139");
		this.setProps(wueste4, "DroneSpawnerWueste_140");
		this.setProps(wueste5, "DroneSpawnerWueste_141");
		this.setProps(wueste1, "DroneSpawnerWueste_142");
		this.setProps(wueste5, "DroneSpawnerWueste_143");
		this.setProps(wueste0, "DroneSpawnerWueste_144");
		this.setProps(wueste0, "DroneSpawnerWueste_145");
		this.setProps(wueste4, "DroneSpawnerWueste_146");
		this.setProps(wueste5, "DroneSpawnerWueste_147");
		this.setProps(wueste2, "DroneSpawnerWueste_148");
		this.setProps(wueste4, "DroneSpawnerWueste_150");
		this.setProps(wueste5, "DroneSpawnerWueste_151");
		this.setProps(wueste3, "DroneSpawnerWueste_152");
		this.setProps(wueste4, "DroneSpawnerWueste_153");
		this.setProps(wueste5, "DroneSpawnerWueste_154");
		this.setProps(wueste6, "DroneSpawnerWueste_155");
		this.setProps(wueste3, "DroneSpawnerWueste_156");
		this.setProps(wueste0, "DroneSpawnerWueste_158");
		this.setProps(wueste5, "DroneSpawnerWueste_159");
		this.setProps(wueste6, "DroneSpawnerWueste_160");
		this.setProps(wueste3, "DroneSpawnerWueste_161");
		this.setProps(wueste1, "DroneSpawnerWueste_162");
		this.setProps(wueste0, "DroneSpawnerWueste_163");
		this.setProps(wueste4, "DroneSpawnerWueste_164");
		// Nineteen one-drone spawners alternating between the two fly types.
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_01");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_02");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_03");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_04");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_05");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_06");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_07");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_08");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_09");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_10");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_11");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_12");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_13");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_14");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_15");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_16");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_17");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWueste_18");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWueste_19");
		// One drone per name; the same type is reused for other groups' names further down.
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wueste_01");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wueste_02");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wueste_03");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wueste_04");
		// Suffixes jump from 01 to 05. Each listed name still becomes its own key with one drone.
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_01");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_05");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_06");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_07");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_08");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_09");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_10");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_11");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_12");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_13");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWueste_14");
		// Two one-drone spawners; the same type appears again in later groups under different
		// names.
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wueste_01");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wueste_02");
		// Twenty one-drone spawners of the third numbered bumblebee type.
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_01");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_02");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_03");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_04");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_05");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_06");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_07");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_08");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_09");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_10");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_11");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_12");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_13");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_14");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_15");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_16");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_17");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_18");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_19");
		this.setProps(new Type[]
		{
			typeof(BumbleBee3)
		}, "BumbleBee3_20");
		// Thirteen one-drone spawners of the third numbered wasp type.
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_01");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_02");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_03");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_04");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_05");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_06");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_07");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_08");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_09");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_10");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_11");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_12");
		this.setProps(new Type[]
		{
			typeof(Wasp3)
		}, "Wasp3_13");
		// Eleven one-drone spawners of the second numbered two-face type.
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_01");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_02");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_03");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_04");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_05");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_06");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_07");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_08");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_09");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_10");
		this.setProps(new Type[]
		{
			typeof(TwoFace2)
		}, "TwoFace2_11");
		// Eleven one-drone spawners; the same first numbered type is reused by two later groups
		// under other names.
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_01");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_02");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_03");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_04");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_05");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_06");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_07");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_08");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_09");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_10");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wueste_11");
		// Squadron spawners mostly use wald9 and wald10, which give five and six drones. Fewer
		// names use wald11 and wald12, which give seven and eight.
		this.setProps(wald9, "DroneSpawnerWald_01");
		this.setProps(wald9, "DroneSpawnerWald_02");
		this.setProps(wald9, "DroneSpawnerWald_03");
		this.setProps(wald10, "DroneSpawnerWald_04");
		this.setProps(wald10, "DroneSpawnerWald_05");
		this.setProps(wald9, "DroneSpawnerWald_06");
		this.setProps(wald9, "DroneSpawnerWald_07");
		this.setProps(wald9, "DroneSpawnerWald_08");
		this.setProps(wald10, "DroneSpawnerWald_09");
		this.setProps(wald10, "DroneSpawnerWald_10");
		this.setProps(wald9, "DroneSpawnerWald_11");
		this.setProps(wald9, "DroneSpawnerWald_12");
		this.setProps(wald9, "DroneSpawnerWald_13");
		this.setProps(wald10, "DroneSpawnerWald_14");
		this.setProps(wald10, "DroneSpawnerWald_15");
		this.setProps(wald9, "DroneSpawnerWald_16");
		this.setProps(wald10, "DroneSpawnerWald_17");
		this.setProps(wald11, "DroneSpawnerWald_18");
		this.setProps(wald9, "DroneSpawnerWald_19");
		this.setProps(wald9, "DroneSpawnerWald_20");
		this.setProps(wald11, "DroneSpawnerWald_21");
		this.setProps(wald10, "DroneSpawnerWald_22");
		this.setProps(wald10, "DroneSpawnerWald_23");
		this.setProps(wald10, "DroneSpawnerWald_24");
		this.setProps(wald10, "DroneSpawnerWald_25");
		this.setProps(wald9, "DroneSpawnerWald_26");
		this.setProps(wald9, "DroneSpawnerWald_27");
		this.setProps(wald9, "DroneSpawnerWald_28");
		// wald12 gives eight drones, the largest squadron built by any call here.
		this.setProps(wald12, "DroneSpawnerWald_29");
		this.setProps(wald10, "DroneSpawnerWald_30");
		this.setProps(wald9, "DroneSpawnerWald_31");
		this.setProps(wald10, "DroneSpawnerWald_32");
		this.setProps(wald11, "DroneSpawnerWald_33");
		this.setProps(wald12, "DroneSpawnerWald_34");
		this.setProps(wald9, "DroneSpawnerWald_35");
		// Three one-drone fly spawners.
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWald_01");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWald_02");
		this.setProps(new Type[]
		{
			typeof(Fly2)
		}, "FlyWald_03");
		// Fourteen one-drone spawners sharing one type and template.
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_01");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_02");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_03");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_04");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_05");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_06");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_07");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_08");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_09");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_10");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_11");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_12");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_13");
		this.setProps(new Type[]
		{
			typeof(Firefly)
		}, "Firefly_wald_14");
		// Six one-drone spawners.
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wald_01");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wald_02");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wald_03");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wald_04");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wald_05");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wald_06");
		// Twelve one-drone spawners.
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_01");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_02");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_03");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_04");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_05");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_06");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_07");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_08");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_09");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_10");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_11");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "Muecke_wald_12");
		// Six one-drone spawners of the fourth numbered bumblebee type.
		this.setProps(new Type[]
		{
			typeof(BumbleBee4)
		}, "BumbleBeeWald_01");
		this.setProps(new Type[]
		{
			typeof(BumbleBee4)
		}, "BumbleBeeWald_02");
		this.setProps(new Type[]
		{
			typeof(BumbleBee4)
		}, "BumbleBeeWald_03");
		this.setProps(new Type[]
		{
			typeof(BumbleBee4)
		}, "BumbleBeeWald_04");
		this.setProps(new Type[]
		{
			typeof(BumbleBee4)
		}, "BumbleBeeWald_05");
		this.setProps(new Type[]
		{
			typeof(BumbleBee4)
		}, "BumbleBeeWald_06");
		// Three one-drone spawners of the fourth numbered wasp type.
		this.setProps(new Type[]
		{
			typeof(Wasp4)
		}, "WaspWald_01");
		this.setProps(new Type[]
		{
			typeof(Wasp4)
		}, "WaspWald_02");
		this.setProps(new Type[]
		{
			typeof(Wasp4)
		}, "WaspWald_03");
		// The third numbered two-face type is used here and again in the following group.
		this.setProps(new Type[]
		{
			typeof(TwoFace3)
		}, "TwoFaceWald_01");
		this.setProps(new Type[]
		{
			typeof(TwoFace3)
		}, "TwoFaceWald_02");
		this.setProps(new Type[]
		{
			typeof(TwoFace3)
		}, "TwoFaceWald_03");
		// Four more one-drone spawners of the same type used by the earlier group with this
		// prefix.
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wald_01");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wald_02");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wald_03");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wald_04");
		// Nine one-drone spawners of the first alien type.
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_01");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_02");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_03");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_04");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_05");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_06");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_07");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_08");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_09");
		// Only wabe2, wabe9 and wabe10 are passed here, giving three, five or six drones per name.
		this.setProps(wabe9, "DroneSpawnerWaben_01");
		this.setProps(wabe2, "DroneSpawnerWaben_02");
		this.setProps(wabe9, "DroneSpawnerWaben_03");
		// wabe10 gives six drones, the largest squadron in this group.
		this.setProps(wabe10, "DroneSpawnerWaben_04");
		this.setProps(wabe2, "DroneSpawnerWaben_05");
		this.setProps(wabe2, "DroneSpawnerWaben_06");
		this.setProps(wabe9, "DroneSpawnerWaben_07");
		this.setProps(wabe2, "DroneSpawnerWaben_08");
		// Three one-drone spawners of the fifth numbered bumblebee type.
		this.setProps(new Type[]
		{
			typeof(BumbleBee5)
		}, "BumbleBeeWaben_01");
		this.setProps(new Type[]
		{
			typeof(BumbleBee5)
		}, "BumbleBeeWaben_02");
		this.setProps(new Type[]
		{
			typeof(BumbleBee5)
		}, "BumbleBeeWaben_03");
		// Two one-drone spawners of the fifth numbered wasp type.
		this.setProps(new Type[]
		{
			typeof(Wasp5)
		}, "WaspWaben_01");
		this.setProps(new Type[]
		{
			typeof(Wasp5)
		}, "WaspWaben_02");
		// Reuses the third numbered two-face type from the previous group under one new name.
		this.setProps(new Type[]
		{
			typeof(TwoFace3)
		}, "TwoFaceWaben_02");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wabe_01");
		this.setProps(new Type[]
		{
			typeof(BigMouth1)
		}, "Hack_Wabe_02");
		// Four one-drone spawners reusing the first alien type under new names.
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_wabe_01");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_wabe_02");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_wabe_03");
		this.setProps(new Type[]
		{
			typeof(AlienBee1)
		}, "Alien_wabe_04");
		// Three one-drone spawners of the first brain-bee type.
		this.setProps(new Type[]
		{
			typeof(BrainBee1)
		}, "BrainBee_01");
		this.setProps(new Type[]
		{
			typeof(BrainBee1)
		}, "BrainBee_02");
		this.setProps(new Type[]
		{
			typeof(BrainBee1)
		}, "BrainBee_03");
		// Twelve one-drone spawners.
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_01");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_02");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_03");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_04");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_05");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_06");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_07");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_08");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_09");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_10");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_11");
		this.setProps(new Type[]
		{
			typeof(Motte)
		}, "Motte_wabe_12");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWabe_01");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWabe_02");
		this.setProps(new Type[]
		{
			typeof(Muecke)
		}, "MueckeWabe_03");
		// Ten one-drone spawners, all of the first fly type.
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_01");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_02");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_03");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_04");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_05");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_06");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_07");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_08");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_09");
		this.setProps(new Type[]
		{
			typeof(Fly)
		}, "FlyWabe_10");
		// One drone under a name that does not follow the numbered patterns above. Code looking it
		// up must use this exact string.
		this.setProps(new Type[]
		{
			typeof(AlienEndboss)
		}, "LastEnemy");
	}

	/// <summary>
	/// Builds one EnemyProbMap per level key. Each map holds an average spawn time, a spread and a
	/// set of per-type weights. Fields that are not assigned keep whatever EnemyProbMap's
	/// constructor sets. How the numbers are turned into spawns is up to the code that reads
	/// levelEnemyMap.
	/// </summary>
	public virtual void setEnemySpawnProbs()
	{
		// A new EnemyProbMap is created for every key. Reusing one object would make later
		// additions show up under earlier keys too.
		EnemyProbMap enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1.7f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(TutorialFly3), 1f);
		// Keys are four-character strings. Indexer assignment replaces any earlier value for the
		// same key, so repeating a key would silently drop the first map.
		this.levelEnemyMap["0000"] = enemyProbMap;
		// The variable is reassigned to a fresh object before the next level's values are set, so
		// the map just stored is not modified by the lines that follow.
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 4f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(SuicideBomber), 1f);
		this.levelEnemyMap["0001"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 3f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		// Two types are listed: one with weight 0.9 and one with weight 0. The zero-weight type is
		// still present in the map, and what that presence means is up to the reader of the map.
		enemyProbMap.map.Add(typeof(SuicideBomber), 0.9f);
		enemyProbMap.map.Add(typeof(BumbleBee), 0f);
		this.levelEnemyMap["0102"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 3f;
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		enemyProbMap.map.Add(typeof(SuicideBomber), 0.9f);
		enemyProbMap.map.Add(typeof(BumbleBee), 0f);
		this.levelEnemyMap["0103"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 3f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(SuicideBomber), 0.9f);
		enemyProbMap.map.Add(typeof(Wasp), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee), 0f);
		this.levelEnemyMap["0105"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 2f;
		enemyProbMap.enemySpawnTimeSigma = 1.5f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		// For keys beginning with 02, one suicide type carries the nonzero weight, and the
		// numbered variant 2 types are listed with weight 0. Mostly the average time varies
		// between these keys.
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0201"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 2f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0203"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 2f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0204"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// Average drops in steps across the following keys: 1.9, 1.7, 1.5, then 1.0, with the
		// spread held at 1.
		enemyProbMap.avgEnemySpawnTime = 1.9f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0205"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1.7f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0206"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1.5f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0207"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 1f);
		this.levelEnemyMap["0208"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 2.7f;
		enemyProbMap.enemySpawnTimeSigma = 1f;
		// This level lists only one type, with weight 0.9, and none of the zero-weight entries its
		// neighbours have.
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 0.9f);
		this.levelEnemyMap["0209"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// Longest average and widest spread in this group: average 5 with spread 2.
		enemyProbMap.avgEnemySpawnTime = 5f;
		enemyProbMap.enemySpawnTimeSigma = 2f;
		enemyProbMap.map.Add(typeof(Wasp2), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee2), 0f);
		enemyProbMap.map.Add(typeof(TwoFace), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberKanalisation), 0.9f);
		this.levelEnemyMap["0210"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		// For keys beginning with 03, the group's suicide type carries the nonzero weight, and the
		// variant 3 types and the second two-face type are listed with weight 0.
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		this.levelEnemyMap["0301"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// No spread is assigned here, so this level uses EnemyProbMap's default spread.
		enemyProbMap.avgEnemySpawnTime = 5f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0302"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 4f;
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0303"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 3f;
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0304"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// The spread is assigned after the first weight is added. Because both are set before the
		// map is stored, the final object is the same as with the usual order.
		enemyProbMap.avgEnemySpawnTime = 1.5f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0306"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0307"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 3f;
		// Here the group's suicide type has weight 0.5 rather than 1, and no spread is assigned.
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 0.5f);
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0308"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1.5f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0309"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 2f;
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		// Lists only the suicide type, without the zero-weight entries used by the neighbouring
		// keys.
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		this.levelEnemyMap["0310"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.enemySpawnTimeSigma = 0.5f;
		enemyProbMap.map.Add(typeof(SuicideBomberWueste), 1f);
		enemyProbMap.map.Add(typeof(Wasp3), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee3), 0f);
		enemyProbMap.map.Add(typeof(TwoFace2), 0f);
		this.levelEnemyMap["0311"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 2f;
		// None of the keys beginning with 04 assign a spread, so all of them use the default. This
		// first one also omits the two-face type listed by the later 04 keys.
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0401"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1.5f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0402"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0404"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0405"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0406"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0407"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// The shortest average time of any level: 0.2.
		enemyProbMap.avgEnemySpawnTime = 0.2f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0408"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWald), 1f);
		this.levelEnemyMap["0410"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.avgEnemySpawnTime = 1f;
		enemyProbMap.map.Add(typeof(Wasp4), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee4), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		// Uses the fourth-group zero-weight types but a different suicide type from the keys
		// above.
		enemyProbMap.map.Add(typeof(SuicideBomberWabenhoehle), 1f);
		this.levelEnemyMap["0500"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// From here no key assigns average time or spread, so both come from EnemyProbMap's
		// defaults. This key lists only zero-weight types.
		enemyProbMap.map.Add(typeof(Wasp5), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee5), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		this.levelEnemyMap["0501"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.map.Add(typeof(Wasp5), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee5), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWabenhoehle), 1f);
		this.levelEnemyMap["0502"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.map.Add(typeof(Wasp5), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee5), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWabenhoehle), 1f);
		this.levelEnemyMap["0503"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		enemyProbMap.map.Add(typeof(Wasp5), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee5), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		enemyProbMap.map.Add(typeof(SuicideBomberWabenhoehle), 1f);
		this.levelEnemyMap["0504"] = enemyProbMap;
		// Stored with no values set at all, so the key exists but its map holds no types.
		enemyProbMap = new EnemyProbMap();
		this.levelEnemyMap["0505"] = enemyProbMap;
		enemyProbMap = new EnemyProbMap();
		// Like 0501, lists only zero-weight types.
		enemyProbMap.map.Add(typeof(Wasp5), 0f);
		enemyProbMap.map.Add(typeof(BumbleBee5), 0f);
		enemyProbMap.map.Add(typeof(TwoFace3), 0f);
		this.levelEnemyMap["0506"] = enemyProbMap;
	}

	/// <summary>
	/// Creates one drone per array entry and appends it to the named spawner's list in map. For
	/// each entry it takes the type's template object, reads the DroneBehaviour on its first child,
	/// creates a new object of that type, and passes it to that behaviour's init. It then stores
	/// the behaviour's instance field. Preconditions: every non-null type in the array must be a
	/// key in prototypes, and the template's first child must carry a DroneBehaviour. An empty
	/// array adds nothing and does not create a list.
	/// </summary>
	public virtual void setProps(Type[] prototypeType, string spawnerName)
	{
		// Declared outside the loop but only assigned when a name is seen for the first time.
		CollidableList collidableList;
		// Entries are visited in array order, and a repeated type yields one drone per occurrence.
		for (int i = 0; i < prototypeType.Length; i++)
		{
			// Null array entries and types whose template lookup returned null are skipped.
			// Skipped entries create nothing and add nothing, so the spawner gets fewer drones.
			// Indexing prototypes with a type that init never registered throws, because the
			// dictionary indexer does not return a default.
			if (!RuntimeServices.EqualityOperator(prototypeType[i], null) && this.prototypes[prototypeType[i]] != null)
			{
				// GetChild(0) throws when the template has no children. All drones built from one
				// template share this one behaviour object, whether the repeats come from one
				// array or from several types sharing a template.
				DroneBehaviour droneBehaviour = (DroneBehaviour)this.prototypes[prototypeType[i]].transform.GetChild(0).GetComponent(typeof(DroneBehaviour));
				// Activator.CreateInstance with an empty argument array calls the type's public
				// parameterless constructor. A new object is created for every array entry,
				// including repeated ones.
				object obj = Activator.CreateInstance(prototypeType[i], new object[0]);
				// Lets the Boo runtime convert the value when it is not already a Drone. The cast
				// that follows throws if the result still is not a Drone.
				if (!(obj is Drone))
				{
					obj = RuntimeServices.Coerce(obj, typeof(Drone));
				}
				// The behaviour's init runs once per entry, so a template shared by several
				// entries is initialised again for each one.
				droneBehaviour.init((Drone)obj);
				// The value stored is whatever the behaviour's instance field holds right after
				// this init call. It is read immediately, before the next entry's init call.
				Drone instance = droneBehaviour.instance;
				// The first drone for a name creates the list; later drones, from this call or
				// from any later call with the same name, are appended. Example: passing a
				// two-entry array for a new name creates a list with one drone, and the second
				// pass appends a second.
				if (!this.map.ContainsKey(spawnerName))
				{
					collidableList = new CollidableList();
					collidableList.Add(instance);
					this.map[spawnerName] = collidableList;
				}
				else
					this.map[spawnerName].Add(instance);
			}
		}
	}

	/// <summary>
	/// Hides every template object after all drones have been built. It walks the values of
	/// prototypes, converts each to a GameObject, and calls SetActive(false) on each one that is
	/// not null. The scene objects stay in the scene and remain referenced by prototypes.
	/// </summary>
	public virtual void deactivatePrototypes()
	{
		GameObject gameObject;
		// The values include repeats, because many squadron types share one template. A shared
		// object is visited once per type, and a second SetActive(false) on an already inactive
		// object leaves it inactive.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.prototypes.Values);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// Converts the value through the Boo runtime when it is not already a GameObject; the
			// cast below then throws if conversion did not produce one.
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			gameObject = (GameObject)current;
			// Values stored as null when Find found nothing are skipped here, so a missing
			// template does not stop the loop.
			if (gameObject != null)
				gameObject.SetActive(false);
			// The loop passes the enumerator and the object just handled to this runtime helper.
			// SetActive has already run before this call, so the hiding of this object does not
			// depend on it.
			UnityRuntimeServices.Update(enumerator, gameObject);
		}
	}
}
