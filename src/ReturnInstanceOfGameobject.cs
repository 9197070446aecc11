using UnityEngine;

/// <summary>
/// Sits on the level 2 buttons object so DownloadAssetBundles can reach it from another scene
/// root.
/// </summary>
public class ReturnInstanceOfGameobject : MonoBehaviour
{
	static GameObject m_Instance;

	void Awake()
	{
		m_Instance = gameObject;
	}

	public static GameObject Get()
	{
		return m_Instance;
	}
}
