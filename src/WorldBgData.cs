/*
 * Holds the four world background sprites that WorldMap.changeBg chooses between by index.
 */
using UnityEngine;

public class WorldBGData : Persistent<WorldBGData> {
	public Sprite sprite1, sprite2, sprite3,sprite4;

}
