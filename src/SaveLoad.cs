/*
 * Saves the game's state to one binary file and restores it. Save gathers several things from the
 * scene: the tag and read flag of each dataUID row in the database, desktop and recycle-bin icon
 * names with their anchored positions, window positions and visibility, chat lines with colour
 * names, and several settings. It packs them into a SaveData object and serializes it with
 * BinaryFormatter. Load deserializes that object and writes each piece back into the database, the
 * windows and the chat box, pairing values by the same positions Save used. It then calls Refresh
 * so the settings and fragment views redraw. The parameterless Save, Load, SaveExists and
 * DeleteSave all find the file through GetFilePath.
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

/// <summary>
/// Clip lifecycle stages with fixed integer values, from New (0) to Complete (6).
/// </summary>
[global::System.Serializable]
public enum ClipState
{
	New = 0,
	ReadyToLoad = 1,
	Loading = 2,
	Loaded = 3,
	Playing = 4,
	Cancelled = 5,
	Complete = 6
}

[global::System.Serializable]
public class SaveLoad : MonoBehaviour
{
	public NewUIDatabase myMegaDatabase;
	
	/// <summary>
	/// Save and Load pair each window with its saved values by index, so this array's order must be
	/// the same when loading as it was when saving.
	/// </summary>
	public GameObject[] windows;
	
	public GameObject detailWindow;
	
	public SettingsWindow settingsWindow;
	
	/// <summary>
	/// Holds the position each window had just before Load moved it. Every Load appends one entry
	/// per window.
	/// </summary>
	public Array bootWindowsX;
	
	public Array bootWindowsY;
	
	public FragmentManager fragmentWindow;
	
	/// <summary>
	/// This is a file name only; GetFilePath adds the directory in front of it.
	/// </summary>
	public string currentFilePath;
	
	public GameObject myChatContainer;
	
	public ChatBox myChatBox;
	
	public ChatIconMaster myChatIcon;
	
	public SaveLoad()
	{
		this.bootWindowsX = new Array();
		this.bootWindowsY = new Array();
		this.currentFilePath = "SaveData.cjc";
	}
	
	public virtual void Awake()
	{
		// This is set in Awake so it is in place before any Save or Load runs BinaryFormatter.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual string GetFilePath()
	{
		// If the scene has an AndroidPermissions component, its external directory is used;
		// otherwise Application.persistentDataPath is used. For example, with no such component
		// and the default name, the path is persistentDataPath + "/SaveData.cjc".
		AndroidPermissions androidPermissions = ((AndroidPermissions) UnityEngine.Object.FindObjectOfType(typeof(AndroidPermissions)));
		return !androidPermissions
			? Application.persistentDataPath + "/" + this.currentFilePath
			: androidPermissions.ExternalDirectory() + "/" + this.currentFilePath;
	}
	
	public virtual void Save()
	{
		string filePath = this.GetFilePath();
		this.Save(filePath);
	}
	
	public virtual void DebugDump()
	{
		int num = 0;
		ArrayList arrayList;
		// Prints column 4 of each dataUID row with its row number (Save stores this column as the
		// read flag), then prints each history entry.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.myMegaDatabase.dataUID);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			arrayList = ((ArrayList) RuntimeServices.Coerce(obj, typeof(ArrayList)));
			print("flag(" + num + ") = " + arrayList[4]);
			UnityRuntimeServices.Update(enumerator, arrayList);
			num++;
		}
		string text;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.myMegaDatabase.historyList);
		while (enumerator2.MoveNext())
		{
			object obj2 = enumerator2.Current;
			text = ((string) RuntimeServices.Coerce(obj2, typeof(string)));
			print("history: " + text);
			UnityRuntimeServices.Update(enumerator2, text);
		}
	}
	
	public virtual void Save(string filePath)
	{
		SaveData saveData = new SaveData();
		Array array = new Array();
		Array array2 = new Array();
		int num = 0;
		ArrayList arrayList;
		// Columns 7 and 4 of each row become the tag and the flag at the same index, so both
		// arrays follow dataUID order. Load writes them back by that position.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.myMegaDatabase.dataUID);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			arrayList = ((ArrayList) RuntimeServices.Coerce(obj, typeof(ArrayList)));
			array[num] = arrayList[7];
			UnityRuntimeServices.Update(enumerator, arrayList);
			array2[num] = arrayList[4];
			UnityRuntimeServices.Update(enumerator, arrayList);
			num++;
		}
		Array desktopIcons = new Array();
		Array desktopX = new Array();
		Array desktopY = new Array();
		Array binIcons = new Array();
		Array binX = new Array();
		Array binY = new Array();
		RectTransform rectTransform = null;
		// Children of the recycle bin, and below of the desktop, are recorded in sibling order as
		// a name plus anchoredPosition x and y, kept in three parallel arrays. Each child must
		// have a RectTransform.
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.myMegaDatabase.recycleBin.transform);
		while (enumerator2.MoveNext())
		{
			object obj2 = enumerator2.Current;
			Transform transform = ((Transform) RuntimeServices.Coerce(obj2, typeof(Transform)));
			binIcons.Add(transform.gameObject.name);
			UnityRuntimeServices.Update(enumerator2, transform);
			rectTransform = ((RectTransform) transform.GetComponent(typeof(RectTransform)));
			UnityRuntimeServices.Update(enumerator2, transform);
			binX.Add(rectTransform.anchoredPosition.x);
			binY.Add(rectTransform.anchoredPosition.y);
		}
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(this.myMegaDatabase.desktopContainer.transform);
		while (enumerator3.MoveNext())
		{
			object obj3 = enumerator3.Current;
			Transform transform2 = ((Transform) RuntimeServices.Coerce(obj3, typeof(Transform)));
			desktopIcons.Add(transform2.gameObject.name);
			UnityRuntimeServices.Update(enumerator3, transform2);
			rectTransform = ((RectTransform) transform2.GetComponent(typeof(RectTransform)));
			UnityRuntimeServices.Update(enumerator3, transform2);
			desktopX.Add(rectTransform.anchoredPosition.x);
			desktopY.Add(rectTransform.anchoredPosition.y);
		}
		saveData.subtitlesEnabled = this.myMegaDatabase.subtitlesEnabled;
		saveData.glareEnabled = this.myMegaDatabase.glareEnabled;
		saveData.dbMaxQuery = this.myMegaDatabase.databaseMaximumQuery;
		saveData.queryText = this.myMegaDatabase.summaryText.text;
		saveData.playerTags = (string[]) array.ToBuiltin(typeof(string));
		saveData.playerFlags = (bool[]) array2.ToBuiltin(typeof(bool));
		saveData.playerHistory = (string[]) this.myMegaDatabase.historyList.ToBuiltin(typeof(string));
		// refreshFaves runs before favedClips is read, so the saved favourites are the refreshed
		// list.
		this.myMegaDatabase.refreshFaves();
		saveData.playerFaves = (int[]) this.myMegaDatabase.favedClips.ToBuiltin(typeof(int));
		saveData.lastWatchedID = this.myMegaDatabase.lastMovieWatched;
		// Load passes this array back to FillQuery.
		saveData.playerQuery = (int[]) this.myMegaDatabase.RecordQuery().ToBuiltin(typeof(int));
		saveData.finishedGame = this.myMegaDatabase.finishedGame;
		saveData.iconsInDesktop = (string[]) desktopIcons.ToBuiltin(typeof(string));
		saveData.positionsInDesktopX = (float[]) desktopX.ToBuiltin(typeof(float));
		saveData.positionsInDesktopY = (float[]) desktopY.ToBuiltin(typeof(float));
		saveData.iconsInBin = (string[]) binIcons.ToBuiltin(typeof(string));
		saveData.positionsInBinX = (float[]) binX.ToBuiltin(typeof(float));
		saveData.positionsInBinY = (float[]) binY.ToBuiltin(typeof(float));
		Array windowsX = new Array();
		Array windowsY = new Array();
		Array windowsOpen = new Array();
		int num2 = 0;
		// Stores world position x and y and activeInHierarchy for each window. z is not stored;
		// Load keeps each window's current z.
		GameObject[] array12 = windows;
		int num3 = array12.Length;
		while (num2 < num3)
		{
			GameObject gameObject = array12[num2];
			windowsX.Add(gameObject.transform.position.x);
			windowsY.Add(gameObject.transform.position.y);
			windowsOpen.Add(gameObject.activeInHierarchy);
			num2++;
		}
		saveData.windowsPositionsX = (float[]) windowsX.ToBuiltin(typeof(float));
		saveData.windowsPositionsY = (float[]) windowsY.ToBuiltin(typeof(float));
		saveData.windowsOpen = (bool[]) windowsOpen.ToBuiltin(typeof(bool));
		saveData.searchString = this.myMegaDatabase.myTextField.text;
		saveData.detailID = this.myMegaDatabase.lastDetailID;
		Array chatStrings = new Array();
		Array chatColors = new Array();
		IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(this.myChatContainer.transform);
		while (enumerator4.MoveNext())
		{
			object obj4 = enumerator4.Current;
			Transform transform3 = ((Transform) RuntimeServices.Coerce(obj4, typeof(Transform)));
			Text text = ((Text) transform3.GetComponent(typeof(Text)));
			UnityRuntimeServices.Update(enumerator4, transform3);
			chatStrings.Add(text.text);
			// Only exact grey, red and blue get their own names. Every other colour is saved as
			// dGrey, which Load turns into (0.2, 0.2, 0.2, 1), so a line in any other colour comes
			// back dark grey.
			if (text.color == Color.grey)
			{
				chatColors.Add("grey");
			}
			else if (text.color == Color.red)
			{
				chatColors.Add("red");
			}
			else if (text.color == Color.blue)
			{
				chatColors.Add("blue");
			}
			else
			{
				chatColors.Add("dGrey");
			}
		}
		saveData.chatStrings = (string[]) chatStrings.ToBuiltin(typeof(string));
		saveData.chatColors = (string[]) chatColors.ToBuiltin(typeof(string));
		saveData.chatResponse = this.myChatBox.waitingForResponse;
		saveData.chatState = this.myChatBox.state;
		saveData.chatButton = this.myChatBox.myChatButton.gameObject.activeSelf;
		saveData.chatInputActive = this.myChatBox.myInputField.interactable;
		
		// FileMode.Create replaces any existing save at this path.
		FileStream fileStream = File.Open(filePath, FileMode.Create);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		binaryFormatter.Binder = new VersionDeserializationBinder();
		binaryFormatter.Serialize(fileStream, saveData);
		fileStream.Close();
	}
	
	public virtual void Load()
	{
		string filePath = this.GetFilePath();
		this.Load(filePath);
	}
	
	public virtual bool SaveExists()
	{
		string filePath = this.GetFilePath();
		return File.Exists(filePath);
	}
	
	public virtual void DeleteSave()
	{
		string filePath = this.GetFilePath();
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}
	}
	
	public virtual void Refresh()
	{
		this.settingsWindow.RefreshSettings();
		this.fragmentWindow.RefreshContent();
	}
	
	public virtual void Load(string filePath)
	{
		SaveData saveData = new SaveData();
		
		// FileMode.Open needs the file to exist; SaveExists can check that first. Deserialization
		// finishes before any game state is changed, so a failed read leaves everything as it was.
		// The finally block closes the file in both cases.
		FileStream fileStream = File.Open(filePath, FileMode.Open);
		try
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new VersionDeserializationBinder();
			saveData = ((SaveData) RuntimeServices.Coerce(binaryFormatter.Deserialize(fileStream), typeof(SaveData)));
		}
		finally
		{
			fileStream.Close();
		}
		this.myMegaDatabase.favedClips = (Array) saveData.playerFaves;
		this.myMegaDatabase.historyList = (Array) saveData.playerHistory;
		this.myMegaDatabase.databaseMaximumQuery = saveData.dbMaxQuery;
		this.myMegaDatabase.summaryText.text = saveData.queryText;
		// recordsRead is counted again from the loaded flags rather than read from the file.
		this.myMegaDatabase.recordsRead = 0;
		string[] playerTags = saveData.playerTags;
		bool[] playerFlags = saveData.playerFlags;
		int num = 0;
		ArrayList arrayList;
		// Precondition: playerTags and playerFlags hold at least as many entries as dataUID has
		// rows, matched by position.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.myMegaDatabase.dataUID);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			arrayList = ((ArrayList) RuntimeServices.Coerce(obj, typeof(ArrayList)));
			arrayList[7] = playerTags[num];
			UnityRuntimeServices.Update(enumerator, arrayList);
			arrayList[4] = playerFlags[num];
			UnityRuntimeServices.Update(enumerator, arrayList);
			num++;
			// For each row now flagged true, recordsRead goes up by one, and columns 10 to 14 set
			// plotFlags 0 to 4. This loop only sets plotFlags to 1 and never clears them. Example:
			// three flagged rows, one of them with column 12 true, give recordsRead 3 and
			// plotFlags[2] = 1.
			if (RuntimeServices.EqualityOperator(arrayList[4], true))
			{
				this.myMegaDatabase.recordsRead = this.myMegaDatabase.recordsRead + 1;
				if (RuntimeServices.EqualityOperator(arrayList[10], true))
				{
					this.myMegaDatabase.plotFlags[0] = 1;
				}
				if (RuntimeServices.EqualityOperator(arrayList[11], true))
				{
					this.myMegaDatabase.plotFlags[1] = 1;
				}
				if (RuntimeServices.EqualityOperator(arrayList[12], true))
				{
					this.myMegaDatabase.plotFlags[2] = 1;
				}
				if (RuntimeServices.EqualityOperator(arrayList[13], true))
				{
					this.myMegaDatabase.plotFlags[3] = 1;
				}
				if (RuntimeServices.EqualityOperator(arrayList[14], true))
				{
					this.myMegaDatabase.plotFlags[4] = 1;
				}
			}
		}
		// History and favourites are redrawn only after their lists have been replaced above.
		this.myMegaDatabase.DrawHistoryList();
		this.myMegaDatabase.FillFavorites();
		this.myMegaDatabase.lastMovieWatched = saveData.lastWatchedID;
		this.myMegaDatabase.subtitlesEnabled = saveData.subtitlesEnabled;
		this.myMegaDatabase.glareEnabled = saveData.glareEnabled;
		this.myMegaDatabase.lastDetailID = saveData.detailID;
		this.myMegaDatabase.myTextField.text = saveData.searchString;
		this.myMegaDatabase.FillQuery(saveData.playerQuery);
		// DoTextBox uses the lastDetailID that was restored just above.
		this.myMegaDatabase.DoTextBox(this.myMegaDatabase.lastDetailID, this.myMegaDatabase.lastClickyBox);
		this.myMegaDatabase.finishedGame = saveData.finishedGame;
		int num2 = 0;
		GameObject[] array = windows;
		int num3 = array.Length;
		int num4 = 0;
		while (num4 < num3)
		{
			GameObject gameObject = array[num4];
			// The window's pre-load position is recorded before it is moved to the saved x and y.
			this.bootWindowsX.Add(gameObject.transform.position.x);
			this.bootWindowsY.Add(gameObject.transform.position.y);
			gameObject.transform.position = new Vector3(saveData.windowsPositionsX[num2], saveData.windowsPositionsY[num2], gameObject.transform.position.z);
			// Main Window is always shown, whatever the saved open flag says.
			if (gameObject.name == "Main Window")
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(saveData.windowsOpen[num2]);
			}
			num2++;
			num4++;
		}
		// If the chat icon is already active, it is put into its initialized, faded, white state.
		if (this.myChatIcon.gameObject.activeSelf)
		{
			this.myChatIcon.initialized = true;
			this.myChatIcon.faded = true;
			((Image) this.myChatIcon.GetComponent(typeof(Image))).color = Color.white;
		}
		// The saved icon layouts are handed to the database exactly as read from the file.
		this.myMegaDatabase.savedIconsDesktop = saveData.iconsInDesktop;
		this.myMegaDatabase.savedIconsBin = saveData.iconsInBin;
		this.myMegaDatabase.savedIconsDesktop_PosX = saveData.positionsInDesktopX;
		this.myMegaDatabase.savedIconsDesktop_PosY = saveData.positionsInDesktopY;
		this.myMegaDatabase.savedIconsBin_PosX = saveData.positionsInBinX;
		this.myMegaDatabase.savedIconsBin_PosY = saveData.positionsInBinY;
		// Refresh runs after subtitle and glare values are restored, so the settings toggles show
		// the loaded values.
		this.Refresh();
		num2 = 0;
		int num5 = 0;
		string[] chatStrings = saveData.chatStrings;
		// chatColors has the same length as chatStrings because Save filled both in one loop. num2
		// counts the lines restored.
		int num6 = chatStrings.Length;
		while (num5 < num6)
		{
			Color clrIn = new Color();
			if (saveData.chatColors[num2] == "grey")
			{
				clrIn = Color.grey;
			}
			else if (saveData.chatColors[num2] == "red")
			{
				clrIn = Color.red;
			}
			else if (saveData.chatColors[num2] == "blue")
			{
				clrIn = Color.blue;
			}
			else
			{
				clrIn = new Color(0.2f, 0.2f, 0.2f, 1f);
			}
			this.myChatBox.ReloadAddText(chatStrings[num5], clrIn);
			num2++;
			num5++;
		}
		// firstTime is cleared only if at least one chat line was restored.
		if (num2 > 0)
		{
			this.myChatBox.firstTime = false;
		}
		this.myChatBox.waitingForResponse = saveData.chatResponse;
		this.myChatBox.state = saveData.chatState;
		this.myChatBox.waitTilTime = 0;
		this.myChatBox.myInputField.interactable = saveData.chatInputActive;
		this.myChatBox.myChatButton.gameObject.SetActive(saveData.chatButton);
	}
}
