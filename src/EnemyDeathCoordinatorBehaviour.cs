/*
 * Unity component whose Start stores the shared EnemyDeathCoordinator in its instance field.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyDeathCoordinatorBehaviour : MonoBehaviour
{
	public EnemyDeathCoordinator instance;

	public virtual void Start()
	{
		instance = EnemyDeathCoordinator.getInstance();
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
