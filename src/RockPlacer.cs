/*
 * Both methods are empty, so the component does nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RockPlacer : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
