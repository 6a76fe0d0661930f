// The start: does Unity's part for the game's scripts. It builds the scene and boots it (going on from the save
// where there is one), then for each word fires its UI event, runs a second of frames and prints what the events touch.
using System;
using System.Linq;
using UnityEngine;

var scene = new Scene();
scene.Boot();
Console.WriteLine("start: " + State(scene));
foreach (string word in args)
{
	scene = scene.Fire(word);
	if (scene == null)
	{
		Console.WriteLine("words: title wait:S history settings subs glare scrub:F release save exists delete load dump quit");
		return 2;
	}
	scene.Frames(1);
	Console.WriteLine(word + ": " + State(scene));
}
return 0;

static string State(Scene s)
{
	var db = s.db;
	var movie = s.videoSlider.myVT;
	return string.Join("; ",
		$"time {Time.time:0.0}s",
		"open: " + string.Join(", ", s.saveLoad.windows.Where(w => w.activeInHierarchy).Select(w => w.name)),
		$"subtitles {db.subtitlesEnabled}, glare {db.glareEnabled}, film effect {(s.saveLoad.settingsWindow.filmEffect.enabled ? "on" : "off")}",
		$"movie {movie.position:0.00}s of {movie.length}s at rate {movie.rate}, slider {s.videoSlider.mySlider.value:0.00}",
		$"records read {db.recordsRead}, plot flags {string.Join("", db.plotFlags)}",
		$"finished {db.finishedGame}",
		$"credits {(s.transition.creditsCamera.gameObject.activeSelf ? "on" : "off")}");
}
