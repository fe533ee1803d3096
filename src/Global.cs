/*
 * Holds static state shared across scenes; menu_manager.LoadLevel writes lvl and ini.Awake reads
 * it.
 */
using UnityEngine;

public static class Global
{
	[Header("Sliders")]
	public static float healthChSlider;
	public static float healthCarSlider;
	public static float maxSpeedSlider;
	public static float controlSlider;
	public static float accelerationSlider;
	public static bool antiradar;
	public static float antiradartimer;

	public static int lvl;
}
