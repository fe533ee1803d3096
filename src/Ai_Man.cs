using UnityEngine;

/// <summary>
/// A pedestrian's spawner and its slot in res_Man.man, freed by Death_man.
/// </summary>
public class Ai_Man : MonoBehaviour
{
	public Res_Man res_Man;
	public int i;
}
