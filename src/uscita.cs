/*
 * Quits the application as soon as this component's Start runs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class uscita : MonoBehaviour
{
	#region Methods

	public virtual void Start()
	{
		Application.Quit();
	}

	public virtual void Main()
	{
	}

	#endregion
}
