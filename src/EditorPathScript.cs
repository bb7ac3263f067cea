/*
 * Draws the chain of this object's child transforms as gizmo lines and rebuilds path_objs on every
 * gizmo draw, which is the list FollowPath reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorPathScript : MonoBehaviour {
    public Color rayColor = Color.white;
    public List<Transform> path_objs = new List<Transform>();
    private Transform[] theArray;

    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        theArray = GetComponentsInChildren<Transform>();
        path_objs.Clear();
        foreach (Transform path_obj in theArray)
        {
            // GetComponentsInChildren also returns this object's own transform, so it is skipped
            // here, and the remaining points keep hierarchy order.
            if (path_obj != this.transform)
            {
                path_objs.Add(path_obj);
            }
        }
        for (int i = 0; i < path_objs.Count; i++)
        {
            Vector3 position = path_objs[i].position;
            // The first point has no predecessor, so it gets neither a line nor a sphere.
            if (i > 0)
            {
                Vector3 previous = path_objs[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
}
