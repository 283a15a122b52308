using UnityEngine;

/// <summary>
/// Drives the soldier's Animator through its integer "State" parameter.
/// </summary>
public class SoldierAnimScript : MonoBehaviour
{
	private Animator animator;

	public void setAnimState(int state)
	{
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}
		if (animator != null)
		{
			animator.SetInteger("State", state);
		}
	}
}
