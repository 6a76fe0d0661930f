/*
 * Resumes playback after a scrub. OnEnable records the canvas renderer colour as the baseline.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class SliderDragger : MonoBehaviour
{
	private Color initColor;
	
	private CanvasRenderer cr;
	
	public MoviePlayer myVT;
	
	public virtual void OnEnable()
	{
		this.cr = ((CanvasRenderer) this.GetComponent(typeof(CanvasRenderer)));
		this.initColor = this.cr.GetColor();
	}
	
	public virtual void CheckSpeed()
	{
		// Playback resumes at rate 1 only when the colour is back at that baseline and the movie
		// is paused. VideoSlider sets the rate to 0 during a scrub.
		if (this.cr.GetColor() == this.initColor && this.myVT.rate == 0)
		{
			this.myVT.rate = 1.0F;
			this.myVT.SetSeeking(false);
		}
	}
}
