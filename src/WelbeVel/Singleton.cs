using UnityEngine;

namespace WelbeVel
{
	/// <summary>
	/// One instance per type: the first keeps itself across scenes, a later one destroys its GameObject.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T instance;

		protected virtual void Awake()
		{
			if (instance == null)
			{
				instance = this as T;
				DontDestroyOnLoad(gameObject);
			}
			else if (instance != this)
			{
				Destroy(gameObject);
			}
		}
	}
}
