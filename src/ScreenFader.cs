using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades its Image in over about a second once fadeState is In, then reports InEnd; Control loads
/// the next scene when it reads InEnd.
/// </summary>
public class ScreenFader : MonoBehaviour
{
	public enum FadeState { None, In, InEnd }
	public FadeState fadeState;

	void Update()
	{
		if (fadeState == FadeState.In) {
			Image image = GetComponent<Image> ();
			Color color = image.color;
			color.a = Mathf.Clamp (color.a + Time.deltaTime, 0f, 1f);
			image.color = color;
			if (color.a >= 1f) {
				fadeState = FadeState.InEnd;
			}
		}
	}
}
