/*
 * A projectile fired by IntermediateEnemy: spawnProjectile clones it and sets flyVector. It
 * descends each frame until it falls below y=-23 and then removes itself. It never starts an
 * attack on its own, and when killed it skips its death movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[System.Serializable]
public class IntermediateEnemyProjectile : DroneProjectile
{
    /// <summary>
    /// Set by spawnProjectile to the normalized firing direction.
    /// </summary>
    public Vector2 flyVector = new Vector2(0, 0);

    #region public methods

    public override void init(GameObject g)
    {

        base.init(g);
        attackSpeed = 30.0f;
        firstAttackDelay = 0.0f;
        attackDelay = 0.0f;
    }

	public override Drone getNew() { return new IntermediateEnemyProjectile(); }

    public override IEnumerator attackAnimation(Vector2 attackVector, Vector2 target)
    {
        // x uses flyVector alone; y uses the normalized sum of the attack vector and flyVector.
        addToAbstractCoordinates(new Vector2(flyVector.x * attackSpeed * deltatime, (attackVector + flyVector).normalized.y * attackSpeed * deltatime), false);
        // Once y drops to -23 or below, the projectile is removed with dieHard.
        while (coordinates.y > -23)
        {
            yield return null;
            addToAbstractCoordinates(new Vector2(flyVector.x * attackSpeed * deltatime, (attackVector + flyVector).normalized.y * attackSpeed * deltatime), false);
        }
        dieHard();
		yield return null;
    }

    public override IEnumerator dieMovement(Vector2 attackVector)
    {
        dieHard();
		yield return null;
    }

    public override IEnumerator returnFromAttack()
    {
        // Reuses attackAnimation, so a returning projectile also ends with dieHard.
        var gen = attackAnimation(-(returnPosition - coordinates), -10.0f * returnPosition);
        while (gen.MoveNext()) yield return null;
    }



    public override Dictionary<string, float> setAnimatorProperties()
    {
        Dictionary<string, float> dict = new Dictionary<string, float>();
        dict.Add("colCount", 8);
        dict.Add("rowCount", 1);
        dict.Add("fps", 16);
        dict.Add("mode", 0);

        return dict;
    }

    /// <summary>
    /// Always false, so the projectile moves only through the attack it is given.
    /// </summary>
    public override bool wantsToAttack() { return false; }

    #endregion
}
