/*
 * Draws this object's children as editor gizmos, with a radius-3 wire sphere at each and a line
 * between consecutive ones. It uses the same child order and root removal as AICarController's
 * path, and no line joins the last waypoint to the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathScript : MonoBehaviour {
	
	Transform[] path;
	public Color rayColor;

	void OnDrawGizmos(){
		Gizmos.color = rayColor;
		Transform[] temPath = transform.GetComponentsInChildren<Transform>();
		List<Transform> tempPathList = new List<Transform> (temPath);
		tempPathList.RemoveAt (0);
		
		path = tempPathList.ToArray ();
		for(int i = 0; i < path.Length; i++){
			Vector3 position = path[i].position;
			
			if(i > 0){
				Vector3 previous = path[i-1].position;
				Gizmos.DrawLine(previous, position);
			}
			Gizmos.DrawWireSphere(position, 3);
		}
	}
}
