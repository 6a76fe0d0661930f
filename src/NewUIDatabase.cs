/*
 * Holds the clip records, search history, favourites, plot flags and settings, together with the
 * UI objects that show them. Result and favourite lists live in the scene as children named by
 * clip index: FillBoxes writes them and BoxIndices parses them back. Saved icon placements wait in
 * the savedIcons arrays until the next Update applies them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[global::System.Serializable]
public class NewUIDatabase : MonoBehaviour
{
	/// <summary>
	/// Each entry is an ArrayList row, and DoTextBox shows cell 7 of the row as the detail text.
	/// </summary>
	public Array dataUID;
	
	public Array historyList;
	
	public Array favedClips;
	
	public int[] plotFlags;
	
	public int recordsRead;
	
	public int databaseMaximumQuery;
	
	public int lastMovieWatched;
	
	public int lastDetailID;
	
	public GameObject lastClickyBox;
	
	public bool subtitlesEnabled;
	
	public bool glareEnabled;
	
	public bool finishedGame;
	
	public InputField myTextField;
	
	public Text summaryText;
	
	public Text historyText;
	
	public Text detailText;
	
	public GameObject queryContainer;
	
	public GameObject favesContainer;
	
	public GameObject desktopContainer;
	
	public GameObject recycleBin;
	
	public string[] savedIconsDesktop;
	
	public string[] savedIconsBin;
	
	public float[] savedIconsDesktop_PosX;
	
	public float[] savedIconsDesktop_PosY;
	
	public float[] savedIconsBin_PosX;
	
	public float[] savedIconsBin_PosY;
	
	public NewUIDatabase()
	{
		this.dataUID = new Array();
		this.historyList = new Array();
		this.favedClips = new Array();
		this.plotFlags = new int[5];
	}
	
	public virtual void DrawHistoryList()
	{
		string text = "";
		// Each search goes on its own line with a trailing newline, so cat and dog give
		// "cat\ndog\n"; an empty list clears the text.
		foreach (object search in this.historyList)
		{
			text = text + search + "\n";
		}
		this.historyText.text = text;
	}
	
	public virtual Array BoxIndices(GameObject container)
	{
		Array indices = new Array();
		foreach (Transform box in container.transform)
		{
			// Child names must be integers, or int.Parse throws.
			indices.Add(int.Parse(box.gameObject.name));
		}
		return indices;
	}
	
	public virtual void FillBoxes(GameObject container, IEnumerable indices)
	{
		foreach (Transform box in container.transform)
		{
			// Clears the existing children first, then adds one child per index, named by the
			// index's text.
			UnityEngine.Object.Destroy(box.gameObject);
		}
		foreach (object index in indices)
		{
			new GameObject(index.ToString(), typeof(RectTransform)).transform.SetParent(container.transform);
		}
	}
	
	public virtual Array RecordQuery()
	{
		return this.BoxIndices(this.queryContainer);
	}
	
	public virtual void FillQuery(int[] indices)
	{
		this.FillBoxes(this.queryContainer, indices);
	}
	
	public virtual void refreshFaves()
	{
		this.favedClips = this.BoxIndices(this.favesContainer);
	}
	
	public virtual void FillFavorites()
	{
		this.FillBoxes(this.favesContainer, this.favedClips);
	}
	
	public virtual void DoTextBox(int id, GameObject box)
	{
		this.lastDetailID = id;
		this.lastClickyBox = box;
		this.detailText.text = (string) ((ArrayList) this.dataUID[id])[7];
	}
	
	public virtual void Update()
	{
		// The desktop name array is the signal for both containers, so the bin arrays must be set
		// whenever it is. Clearing all six makes the placement run once.
		if (this.savedIconsDesktop != null)
		{
			this.PlaceIcons(this.desktopContainer, this.savedIconsDesktop, this.savedIconsDesktop_PosX, this.savedIconsDesktop_PosY);
			this.PlaceIcons(this.recycleBin, this.savedIconsBin, this.savedIconsBin_PosX, this.savedIconsBin_PosY);
			this.savedIconsDesktop = null;
			this.savedIconsBin = null;
			this.savedIconsDesktop_PosX = null;
			this.savedIconsDesktop_PosY = null;
			this.savedIconsBin_PosX = null;
			this.savedIconsBin_PosY = null;
		}
	}
	
	public virtual void PlaceIcons(GameObject container, string[] names, float[] x, float[] y)
	{
		for (int i = 0; i < names.Length; i++)
		{
			// An icon is looked up by name on the desktop first, then in the bin, so it can move
			// either way; for example Notes is taken from the desktop and put in the bin at (5,
			// 6). The x and y arrays must be as long as names.
			Transform icon = this.desktopContainer.transform.Find(names[i]) ?? this.recycleBin.transform.Find(names[i]);
			icon.SetParent(container.transform);
			((RectTransform) icon).anchoredPosition = new Vector2(x[i], y[i]);
		}
	}
}
