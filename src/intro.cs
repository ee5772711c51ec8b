using UnityEngine;

[System.Serializable]
public class intro : MonoBehaviour {
	int tempo;

	int lingua;
	
	void Start () {
		lingua = 0;
		if (Application.systemLanguage == SystemLanguage.Italian) lingua = 1;
		
		// Saves 1 for an Italian system language, otherwise 0.
		PlayerPrefs.SetInt("lingua", lingua);
	}
	
	void Update () {
		tempo +=1;
		System.Threading.Thread.Sleep(27);
		// This fires on the 81st frame, so with the 27 ms sleep each frame it waits at least about
		// 2.2 seconds.
		if (tempo >80) Application.LoadLevel("menu");
	}
}
