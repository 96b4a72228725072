/*
 * A TutorialFly1 whose only change is that getNew returns another TutorialFly2.
 */
using System;
using Object = System.Object;
using Boo.Lang.Runtime;

using UnityEngine;

using Boo.Lang;

[Serializable]
public class TutorialFly2 : TutorialFly1 {

	public TutorialFly2 () {}

	public override Drone getNew () {	return new TutorialFly2(); }

}
