/*
 * When subtitleDirty is set, the next Update moves the movie to movieScrub × length and clears the
 * flag; for example 0.5 of 20 s gives 10 s.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class ClipDetail : MonoBehaviour
{
	public MoviePlayer myVT;
	
	public bool subtitleDirty;
	
	public float movieScrub;
	
	public virtual void Update()
	{
		if (this.subtitleDirty)
		{
			this.myVT.position = this.movieScrub * this.myVT.length;
			this.subtitleDirty = false;
		}
	}
}
