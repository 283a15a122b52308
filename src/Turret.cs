/*
 * Creates the pools for the bullet and its explosion before any Spawn. Each frame it turns toward
 * the point where the mouse ray meets the horizontal plane through the turret, and a left click
 * spawns a pooled bullet at the gun.
 */
using UnityEngine;
using P31.ObjectPool;

public class Turret : MonoBehaviour
{
	public Bullet bulletPrefab;
	
	public Transform gun;
	
	void Start()
	{
		bulletPrefab.CreatePool();
		bulletPrefab.explosionPrefab.CreatePool();
	}
	
	void Update()
	{
		Plane plane = new Plane(Vector3.up, transform.position);
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		float hit;
		
		// A ray parallel to the plane or pointing away from it gives no hit, so the turret neither
		// aims nor fires that frame.
		if (plane.Raycast(ray, out hit))
		{
			Vector3 targetPoint = ray.GetPoint(hit);
			
			Vector3 direction = Vector3.Normalize(targetPoint - transform.position);
			
			Quaternion rotation = Quaternion.LookRotation(direction);
			
			// At 60 fps the factor is about 0.17, so each frame covers roughly a sixth of the
			// remaining turn.
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 10f * Time.deltaTime);
			
			if (Input.GetMouseButtonDown(0))
			{
				bulletPrefab.Spawn (gun.position, gun.rotation);				
			}
			
		}
	}
	
}
