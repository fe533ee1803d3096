/*
 * Applies day lighting when Global.lvl is 0 and night lighting for any other value.
 */
using UnityEngine;

public class ini:MonoBehaviour
{
	public Material DaySky,NightSky;
	public Color DayColor,NightColor;
	public Light dirLight;
	public Color dirDayColor, dirNightColor;
	public GameObject[] prefab;

	void Awake()
	{
		if (Global.lvl == 0) {

			dirLight.color=dirDayColor;
			RenderSettings.ambientSkyColor=DayColor;
			RenderSettings.skybox=DaySky;

			Instantiate(prefab[Global.lvl]);

		} else {
			dirLight.color=dirNightColor;
			RenderSettings.ambientSkyColor=NightColor;
			RenderSettings.skybox=NightSky;

			// Both branches instantiate prefab[0], since the day branch runs only when Global.lvl
			// is 0.
			Instantiate(prefab[0]);
		}
	}
}
