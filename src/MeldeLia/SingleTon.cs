using UnityEngine;

namespace MeldeLia
{
	/// <summary>
	/// Instance finds the component in the scene, or creates an object holding it. Subclasses set
	/// CheckForAppQuitting and DoNotDestroyOnLoad in their own Awake.
	/// </summary>
	public class SingleTon<T> : MonoBehaviour where T : SingleTon<T>
	{
		static T m_Instance;
		bool m_IsAppQuitting;
		bool m_DoNotDestroyOnLoad;

		// While set, Instance answers null once the application is quitting, so nothing
		// recreates the object during shutdown.
		protected bool CheckForAppQuitting { get; set; } = true;

		protected bool DoNotDestroyOnLoad
		{
			get { return m_DoNotDestroyOnLoad; }
			set
			{
				m_DoNotDestroyOnLoad = value;
				if (value)
					DontDestroyOnLoad(gameObject);
			}
		}

		public static T Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = FindObjectOfType<T>();
					if (m_Instance == null)
						m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				else if (m_Instance.CheckForAppQuitting && m_Instance.m_IsAppQuitting)
				{
					return null;
				}
				return m_Instance;
			}
		}

		void OnApplicationQuit()
		{
			m_IsAppQuitting = true;
		}
	}
}
