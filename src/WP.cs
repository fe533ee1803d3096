using UnityEngine;

/// <summary>
/// Draws a green editor line from this waypoint to each non-null entry in next_wps.
/// </summary>
public class WP : MonoBehaviour
{
    public Transform[] next_wps;
    public Transform[] prev_wps;

    private void OnDrawGizmos() {
        foreach (Transform i in next_wps)
            if (i != null) {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(transform.position,i.position);
            }
    }
}
