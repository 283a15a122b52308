//*************** ANIMATION STATE VALUE's ***************//

using UnityEngine;

public class ANIMSTATES
{
	public ANIMSTATES()
	{
	}
	
	/// <summary>
	/// Soldier animation states as integer codes 1 to 3, one per state.
	/// </summary>
	public static class SOLDIER
	{
		public const int RUNNING = 1;
		public const int FIRE = 2;
		public const int DEATH = 3;
	}
}
