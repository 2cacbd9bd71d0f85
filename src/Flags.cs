/*
 * Loads flag sprites from three resource folders one frame after startup, then finds a sprite by
 * its exact name or returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using Newtonsoft.Json;

public class Flags : Singleton<Flags> {
	private List<Sprite[]> sprites = new List<Sprite[]>();
	private int SpritesCount = 3;
	// Use this for initialization
	void Start () {
        StartCoroutine(LoadSpritesInNextFrame());
	}

    IEnumerator LoadSpritesInNextFrame()
    {
        // Until this frame passes, the list is empty, so early lookups return null.
        yield return null;
        for (int i = 1; i <= SpritesCount; i++)
        {
            var sprite = Resources.LoadAll<Sprite>("Sprites/Flags " + i);
            sprites.Add(sprite);
        }
    }

	public Sprite GetCountryFlag(string country){
		foreach (Sprite[] sprite in sprites){
			// Folders are searched in load order, so the first match wins.
			if(sprite.Any(x => x.name == country)){
				return sprite.First(x => x.name == country);
			}
		}
		return null;
	}
}
