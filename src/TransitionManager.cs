/*
 * Runs the quit transition. Quit saves and starts a timed fade. Update animates the panel,
 * overlays and film effect until the deadline, then NowDoExit either shows credits or reloads the
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class TransitionManager : MonoBehaviour
{
	public NewUIDatabase myDB;
	
	public ChatBox myChat;
	
	public Camera creditsCamera;
	
	public Camera startCamera;
	
	public FluroTubeManager fTube1;
	
	public FluroTubeManager fTube2;
	
	public UnityStandardAssets.ImageEffects.Fisheye myFish;
	
	public SaveLoad mySaveLoad;
	
	public RectTransform myParentPanel;
	
	public LightFlicker faceLight;
	
	public EmotionManager myEmotionManager;
	
	private float maxX;
	
	private float maxY;
	
	private float dirtAmount;
	
	private float reflectionAmount;
	
	private FilmEffect filmEffect;
	
	private DirtFlicker dirtFlicker;
	
	public bool fading;
	
	public float timetoDie;
	
	public float fadeTime;
	
	public Image FadeToBlackImage;
	
	public Image FadeToWhiteImage;
	
	public AudioSource soundFX;
	
	public bool showCredits;
	
	public TransitionManager()
	{
		this.fadeTime = 2f;
	}

	public virtual void Start()
	{
		// The full panel size is read once here and used as the starting size of the shrink
		// animation.
		this.maxX = this.myParentPanel.sizeDelta.x;
		this.maxY = this.myParentPanel.sizeDelta.y;
		this.filmEffect = ((FilmEffect) this.myEmotionManager.GetComponent(typeof(FilmEffect)));
		this.dirtFlicker = ((DirtFlicker) this.myEmotionManager.GetComponent(typeof(DirtFlicker)));
	}

    public virtual IEnumerator NowDoExit()
	{
		// fading is cleared first so that Update starts this coroutine only once. The screen is
		// fully black for one frame before credits or the scene reload.
		this.fading = false;
		this.FadeToBlackImage.color = new Color(0f, 0f, 0f, 1f);
		yield return null;
		if (this.showCredits)
		{
			this.creditsCamera.gameObject.SetActive(true);
			this.fTube1.gameObject.SetActive(false);
			this.fTube2.gameObject.SetActive(false);
		}
		else
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
		}
	}
	
	public virtual void Update()
	{
		if (this.fading)
		{
			if (Time.time <= this.timetoDie)
			{
				// num runs from 0 to 1 over fadeTime. Example at num 0.75: width is 0.625 maxX,
				// height is 0.5 maxY, black alpha is (0.75 - 0.5) * 2 = 0.5, and white alpha is
				// min(3, 1) = 1. The black overlay stays clear until halfway.
				float num = 1 - (this.timetoDie - Time.time) / this.fadeTime;
				float a = (Mathf.Max(1 - (this.timetoDie - Time.time) / this.fadeTime, 0.5f) - 0.5f) * 2;
				this.myParentPanel.sizeDelta = new Vector2(this.maxX / 2 + (this.maxX / 2 * (1 - num)), this.maxY / 3 + (this.maxY / 3 * 2 * (1 - num)));
				this.FadeToBlackImage.color = new Color(0f, 0f, 0f, a);
				this.FadeToWhiteImage.color = new Color(1f, 1f, 1f, Mathf.Min(num * 4, 1f));
				// The dirt and reflection amounts captured in Quit are scaled down. At num 0 they
				// start at 85% of their captured values and reach 0 at the end.
				this.filmEffect.DirtAmount = (1 - num) * 0.85f * this.dirtAmount;
				this.filmEffect.ReflectionAmount = (1 - num) * 0.85f * this.reflectionAmount;
			}
			else
			{
				StartCoroutine(this.NowDoExit());
			}
		}
	}
	
	public virtual void Quit()
	{
		// Repeated calls during a fade are ignored. The first quit while the chat is LockedOff
		// marks the game finished and arranges the credits. Both branches save.
		if (!this.fading)
		{
			if (this.myChat.state == "LockedOff" && !this.myDB.finishedGame)
			{
				this.showCredits = true;
				this.myDB.finishedGame = true;
				this.mySaveLoad.Save();
			}
			else
			{
				this.mySaveLoad.Save();
			}
			this.timetoDie = Time.time + this.fadeTime;
			this.fading = true;
			this.FadeToBlackImage.color = new Color(0f, 0f, 0f, 0f);
			this.FadeToWhiteImage.color = new Color(1f, 1f, 1f, 0f);
			this.FadeToBlackImage.gameObject.SetActive(true);
			this.FadeToWhiteImage.gameObject.SetActive(true);
			
			this.myEmotionManager.DuckAudio();
			this.soundFX.Play();
			// The current amounts are captured before Update starts scaling them. Dirt flicker is
			// disabled so it does not override them.
			this.dirtAmount = this.filmEffect.DirtAmount;
			this.reflectionAmount = this.filmEffect.ReflectionAmount;
			
			this.dirtFlicker.enabled = false;
		}
	}
}
