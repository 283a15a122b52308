using UnityEngine;
using P31.ObjectPool;

/// <summary>
/// Pools of the gameplay effects shared by many scripts: enemy rockets and gun fire effects.
/// </summary>
public class PoolHandler : MonoBehaviour
{
	public static PoolHandler Instance;

	public EnemyRocketScript enemyRocketPrefab;
	public FireEffectParticleScript fireEffectPrefab;

	void Awake()
	{
		Instance = this;
		ObjectPool.CreatePool<EnemyRocketScript>(enemyRocketPrefab);
		ObjectPool.CreatePool<FireEffectParticleScript>(fireEffectPrefab);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public EnemyRocketScript getEnemyRocket(Vector3 position)
	{
		return ObjectPool.Spawn<EnemyRocketScript>(enemyRocketPrefab, position);
	}

	public FireEffectParticleScript getFireEffect(Vector3 position)
	{
		return ObjectPool.Spawn<FireEffectParticleScript>(fireEffectPrefab, position);
	}
}
