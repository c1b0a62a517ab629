/*
 * Shifts the UVs of a mesh on this object or its children by xOffset and yOffset, and runs on
 * Start when autoRun is set.
 */
using UnityEngine;

public class UVShift : MonoBehaviour {
	public float xOffset;
	public float yOffset;
	public bool autoRun;												// should this script shift on start?
	public UVShift() : base() {
	}
	
	private void Start(){
		if(autoRun){
			shift();		
		}
	}
	
	public void shift(){
		MeshFilter meshFilter = GetComponentInChildren<MeshFilter>();
		int vertexCount = meshFilter.mesh.vertices.Length;
	 	Vector2[] uvArray = new Vector2[vertexCount];
		uvArray = meshFilter.mesh.uv;
		
		for(int i = 0; i < uvArray.Length; i++) {
           		uvArray[i] = new Vector2(uvArray[i].x + xOffset, uvArray[i].y + yOffset);
        }
	    meshFilter.mesh.uv = uvArray;
		// Removing the component makes the shift a one-time change.
		Destroy(this);
	}
}
