// TopBarScript names SingeltonBase<GAManager> without a using line for SyvoFen; this makes the
// namespace visible in every script, as the other users import it anyway.
global using SyvoFen;
using UnityEngine;

namespace SyvoFen
{
	/// <summary>
	/// Instance is the scene's T, or a new object carrying one when the scene has none. It is kept
	/// until that object is destroyed.
	/// </summary>
	public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						instance = go.AddComponent<T>();
					}
				}
				return instance;
			}
		}
	}
}
