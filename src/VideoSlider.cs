/*
 * Keeps the slider in step with the movie's seek position and turns user drags into a scrub
 * request.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class VideoSlider : MonoBehaviour
{
	public MoviePlayer myVT;
	
	public Slider mySlider;
	
	public float lastSet;
	
	public ClipDetail myClip;
	
	public virtual void OnEnable()
	{
		float seek = this.myVT.GetSeek(true);
		this.lastSet = seek;
		this.mySlider.value = seek;
	}
	
	public virtual void Update()
	{
		// While subtitleDirty is set, syncing stops so the slider does not jump back.
		if (!this.myClip.subtitleDirty)
		{
			float seek = this.myVT.GetSeek(true);
			this.lastSet = seek;
			this.mySlider.value = seek;
		}
	}
	
	public virtual void OnValueChanged()
	{
		// Values equal to lastSet come from this script's own syncing and are ignored. A real drag
		// pauses the movie, enters seeking and stores the scrub target.
		if (this.mySlider.value != this.lastSet)
		{
			float value = this.mySlider.value;
			this.myVT.SetSeeking(true);
			this.myVT.rate = 0.0F;
			this.myClip.movieScrub = value;
			this.myClip.subtitleDirty = true;
		}
	}
}
