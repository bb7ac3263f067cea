/*
 * While StartFollow is set, moves the object toward each point of an EditorPathScript path in
 * turn, and advances once it is within reachDistance; it stays on the last point.
 */
using UnityEngine;

public class FollowPath : MonoBehaviour {
    public bool StartFollow;
    public EditorPathScript PathToFollow;
    public int CurrentWayPointID;
    public float Speed;
    public float reachDistance;
	
	void Update () {
		if(!StartFollow) {return;}
		float distance = Vector3.Distance(PathToFollow.path_objs[CurrentWayPointID].position, transform.position);
		transform.position = Vector3.MoveTowards(transform.position, PathToFollow.path_objs[CurrentWayPointID].position, Time.deltaTime * Speed);
		if(distance <= reachDistance && CurrentWayPointID < PathToFollow.path_objs.Count - 1){
			CurrentWayPointID ++;
		}
	}
}
