/*
 * Awake stores the newest instance. OnDestroy clears it only if that instance is still the stored
 * one.
 */
using UnityEngine;

//インスタンス本体は他スクリプトに付けること、こちらはSingletonパターンを作るだけ
//Instance先はprivate setかreadonlyにするべし
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this as T;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
