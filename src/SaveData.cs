/*
 * A serializable record of one save: settings, chat state, the player's tags, history, flags,
 * favourites and query, and the layouts of desktop, bin and windows as parallel arrays of names,
 * flags and coordinates.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class SaveData
{
	public bool subtitlesEnabled, glareEnabled, finishedGame, chatResponse, chatButton, chatInputActive;
	
	public int dbMaxQuery, lastWatchedID, detailID;
	
	public string queryText, searchString, chatState;
	
	public string[] playerTags, playerHistory, iconsInDesktop, iconsInBin, chatStrings, chatColors;
	
	public bool[] playerFlags, windowsOpen;
	
	public int[] playerFaves, playerQuery;
	
	public float[] positionsInDesktopX, positionsInDesktopY, positionsInBinX, positionsInBinY, windowsPositionsX, windowsPositionsY;
}
