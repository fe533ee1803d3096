using UnityEngine;

/// <summary>
/// The stick's values, written by Move_player.
/// </summary>
public class Joy : MonoBehaviour
{
	public float x;
	public float y;
}
