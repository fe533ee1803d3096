/*
 * Stores only a link to another GameObject, next.
 */
using UnityEngine;

public class Point_car : MonoBehaviour
{
	public GameObject next;


}
