/*
 * A serializable pair of an icon sprite and a background colour, set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MissionMeta
{
	public Sprite Icon;
	public Color BG;
}
