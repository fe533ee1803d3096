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
	public float fadeSpeed = 1f;

	void Update()
	{
		if (fadeState == FadeState.In) {
			Image image = GetComponent<Image> ();
			Color color = image.color;
			color.a = Mathf.Clamp (color.a + fadeSpeed * Time.deltaTime, 0f, 1f);
			image.color = color;
			if (color.a >= 0.999f) {
				fadeState = FadeState.InEnd;
			}
		}
	}
}
