using UnityEngine;
using P31.ObjectPool;

public class PowerLaserMissile : MonoBehaviour {

	//the rocket prefab
	public LaserMissile misslesPrefab;
	//the transform of the rocket's spawn position
	public Transform missileTransform;
	
	void Awake()
	{		
		// Pre-creates 10 pooled missiles. fireMissile spawns from this pool at missileTransform.
		ObjectPool.CreatePool<LaserMissile>(misslesPrefab,10);
	}
	
	
	public void fireMissile()
	{
		var missile = ObjectPool.Spawn<LaserMissile>(misslesPrefab, missileTransform.position);
		
		missile.fire();
		
	}
}
