using UnityEngine;

public class GizmoRenderer : MonoBehaviour
{
	//SHow on gameobjects where you dont have a renderer
	public string gizmoName ;
	
	void OnDrawGizmos()
	{
		if(gizmoName != string.Empty){
			Gizmos.DrawIcon(transform.position, gizmoName);
		}
	}
}
