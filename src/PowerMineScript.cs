using UnityEngine;
using System.Collections.Generic;
using P31.ObjectPool;

/// <summary>
/// The mines power: lays a row of pooled mines on the ground ahead of the player.
/// </summary>
public class PowerMineScript : MonoBehaviour
{
	public MineItemScript minePrefab;
	public int totalMines = 3;
	public float distanceAhead = 12.0f;
	public float spacing = 4.0f;

	private List<MineItemScript> laidMines = new List<MineItemScript>();

	void Awake()
	{
		ObjectPool.CreatePool<MineItemScript>(minePrefab, totalMines);
	}

	public void deployMines()
	{
		GameObject player = Methods.getPlayer();
		if (player == null)
		{
			return;
		}
		float damage = getMineDamage();
		Constants.MINE_DAMAGE = damage;

		// The row lies across the player's flat forward, centred distanceAhead in front, at the
		// height of the player's feet.
		Vector3 forward = player.transform.forward;
		forward.y = 0f;
		if (forward.sqrMagnitude < 0.0001f)
		{
			forward = Vector3.forward;
		}
		forward.Normalize();
		Vector3 right = Vector3.Cross(Vector3.up, forward);
		Vector3 centre = player.transform.position + forward * distanceAhead;
		Quaternion rotation = Quaternion.LookRotation(forward);

		for (int i = 0; i < totalMines; i++)
		{
			float offset = (i - (totalMines - 1) * 0.5f) * spacing;
			Vector3 position = centre + right * offset;
			position.y = player.transform.position.y;
			MineItemScript mine = ObjectPool.Spawn<MineItemScript>(minePrefab, position, rotation);
			mine.onSpawn(damage, this);
			if (!laidMines.Contains(mine))
			{
				laidMines.Add(mine);
			}
		}
	}

	/// <summary>
	/// Takes every laid mine back to the pool.
	/// </summary>
	public void resetPower()
	{
		MineItemScript[] mines = laidMines.ToArray();
		laidMines.Clear();
		for (int i = 0; i < mines.Length; i++)
		{
			if (mines[i] != null)
			{
				mines[i].returnToPool();
			}
		}
	}

	public void onMineRemoved(MineItemScript mine)
	{
		laidMines.Remove(mine);
	}

	/// <summary>
	/// Damage by mines level, with the thresholds of the other powers: level 6 and up does
	/// MINES_LV2_DAMAGE, 12 and up MINES_LV3_DAMAGE.
	/// </summary>
	float getMineDamage()
	{
		int level = PreferenceManager.getMinesLevel();
		if (level >= STATCONSTANTS.LV_POWER_ADVANCED)
		{
			return STATCONSTANTS.MINES_LV3_DAMAGE;
		}
		if (level >= STATCONSTANTS.LV_POWER_INTERMEDIATE)
		{
			return STATCONSTANTS.MINES_LV2_DAMAGE;
		}
		return STATCONSTANTS.MINES_LV1_DAMAGE;
	}
}
