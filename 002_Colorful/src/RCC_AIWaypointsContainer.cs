/*
 * Draws editor gizmos for a list of waypoint transforms. Each non-null waypoint gets a translucent
 * cyan 2-unit sphere and a 20-unit wire sphere, consecutive waypoints are joined by green lines,
 * and the last waypoint is joined back to the first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds all waypoints in the scene.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Waypoints Container")]
public class RCC_AIWaypointsContainer : MonoBehaviour
{

    public List<Transform> waypoints = new List<Transform>();

    private void OnDrawGizmos()
    {

        //	Drawing waypoints.
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (!waypoints[i])
                continue;

            Gizmos.color = new Color(0f, 1f, 1f, 0.3f);

            Gizmos.DrawSphere(waypoints[i].transform.position, 2f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 20f);

            //	Drawing a line between the waypoints.
            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
            {
                Gizmos.color = Color.green;

                if (i < waypoints.Count - 1)
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);

                // The closing line needs at least three waypoints and is drawn again on each pass.
                if (i < waypoints.Count - 2 && waypoints[waypoints.Count - 1] && waypoints[0])
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
            }
        }
    }
}
