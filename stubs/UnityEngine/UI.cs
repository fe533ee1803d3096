// Stand-in for the game engine's UI components (UnityEngine.UI): only what the game's scripts, the
// example and the tests use. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color = new Color(1, 1, 1);
	}

	/// <summary>
	/// value stays within minValue..maxValue.
	/// </summary>
	public class Slider : Behaviour
	{
		public float minValue;
		public float maxValue = 1;
		float current;

		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}
}
