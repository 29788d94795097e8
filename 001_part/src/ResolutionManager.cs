/*
 * Lets the player step through the screen sizes the display supports. Start reduces
 * Screen.resolutions to distinct width and height pairs, numbers them from 1 in a dictionary and
 * shows the current one. The next and previous methods move that number, clamped to the ends, and
 * apply the chosen size while keeping the fullscreen mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class ResolutionManager : MonoBehaviour {

	Resolution[] resolutions;
	Resolution currentResolution;
	int resolutionIndex = 0;
	int currentResolutionIndex;
	Dictionary<int, Resolution> resolutionsDictionary;

	public Text resolutionText;

	void Start () {
		currentResolution = Screen.currentResolution;
		resolutionsDictionary = new Dictionary<int, Resolution> ();

		// Copying only width and height drops the refresh rate, so a size listed at several rates
		// becomes one entry after Distinct.
		var distinctResolutions = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height }).Distinct();
		resolutions = distinctResolutions.ToArray ();

		foreach (Resolution res in resolutions) {
			// Keys run from 1 to Count. If the current size is not listed, currentResolutionIndex
			// stays 0, so NextResolution moves to key 1.
			resolutionIndex 	+= 1;
			resolutionsDictionary.Add (resolutionIndex, res);

			if (currentResolution.width == res.width && currentResolution.height == res.height) {
				resolutionText.text = res.width.ToString () + " x " + res.height.ToString ();
				currentResolutionIndex = resolutionIndex;
			}
		}
	}

	public void NextResolution(){
		currentResolutionIndex++;
		print (currentResolutionIndex);
		print (resolutionsDictionary.Count);

		// Clamping at Count means stepping past the last entry applies it again instead of
		// wrapping.
		if (currentResolutionIndex > resolutionsDictionary.Count) {
			currentResolutionIndex = resolutionsDictionary.Count;
		}
		print (currentResolutionIndex);

		currentResolution = resolutionsDictionary [currentResolutionIndex];
		resolutionText.text = currentResolution.width.ToString () + " x " + currentResolution.height.ToString ();

		SetResolution (currentResolution);

	}

	public void PreviousResolution(){
		currentResolutionIndex--;
		if (currentResolutionIndex < 1) {
			currentResolutionIndex = 1;
		}
		print (currentResolutionIndex);

		currentResolution = resolutionsDictionary [currentResolutionIndex];
		resolutionText.text = currentResolution.width.ToString () + " x " + currentResolution.height.ToString ();

		SetResolution (currentResolution);
	}

	public void SetResolution(Resolution resolutionToSet){
		Screen.SetResolution(resolutionToSet.width, resolutionToSet.height, Screen.fullScreen);
		print ("ustawiam rozdzielczosc nr " + resolutionIndex);
		print (resolutionToSet);
	}

	public void SetFullscreen(bool isFullscreen){
		Screen.fullScreen = isFullscreen;
	}

}
