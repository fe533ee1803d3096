using UnityEngine;

/// <summary>
/// Names the car; Damage_car shows this car's health while it matches Control.name_car.
/// </summary>
public class Cameras : MonoBehaviour
{
	public string name_car;
}
