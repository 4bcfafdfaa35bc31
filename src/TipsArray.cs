/*
 * This is asset data: only passTimes and the button list appear in the Inspector, and the other
 * ints are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsArray : ScriptableObject
{
	[HideInInspector]
	public int Lv;
	public int passTimes;
	[HideInInspector]
	public int maxStep;
	[HideInInspector]
	public int maxLimiteStep;
	public List<Button> button = new List<Button> ();
	
}
