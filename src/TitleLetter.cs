/*
 * Fades title letters in a chain. KickOff starts a four-second text fade and sets a deadline two
 * seconds later, so fades overlap.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class TitleLetter : MonoBehaviour
{
	public float timeToDie;
	
	public int state;
	
	public TitleLetter nextLetter;
	
	public bool iAmTheLastOne;
	
	public Camera gameCamera;
	
	public Canvas theCanvas;
	
	public Image crossFader;
	
	public AudioSource myAudio;
	
	public AudioSource mySoundFX;
	
	public AudioSource mynewMusic;

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		// state 1 means waiting for the deadline. Setting state to 2 makes this block run only
		// once.
		if (this.state == 1 && !(Time.time <= this.timeToDie))
		{
			// The last letter reveals the canvas and camera, fades the cross-fader and sound
			// effects over two seconds, and starts the new music. Every other letter starts the
			// next one.
			if (this.iAmTheLastOne)
			{
				this.theCanvas.gameObject.SetActive(true);
				this.gameCamera.gameObject.SetActive(true);
				this.crossFader.gameObject.SetActive(true);
				this.crossFader.CrossFadeAlpha(0f, 2f, false);
				((AudioFader) this.mySoundFX.GetComponent(typeof(AudioFader))).StartFade(2f);
				this.mynewMusic.Play();
			}
			else
			{
				this.nextLetter.KickOff();
			}
			this.state = 2;
		}
	}
	
	public virtual void KickOff()
	{
		this.timeToDie = Time.time + 2;
		((Text) this.GetComponent(typeof(Text))).CrossFadeAlpha(0f, 4f, true);
		this.state = 1;
	}
}
