// Stand-in for the engine's cross-platform joystick input (UnityStandardAssets.CrossPlatformInput):
// it reads the same axes as UnityEngine.Input, which the host sets.
namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
	}
}
