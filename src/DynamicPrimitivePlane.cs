/*
 * Builds and reshapes flat rectangle meshes centred on the local origin, either as a single quad
 * or as a 4×4-vertex nine-slice grid. The Build methods create full meshes. The Adjust methods
 * rewrite the positions of an existing mesh with the same layout, and adjustUVFromAtlasRect remaps
 * its UVs into a sub-rectangle of an atlas.
 */
using UnityEngine;

[System.Serializable]
public class DynamicPrimitivePlane : ScriptableObject{
	public DynamicPrimitivePlane() : base(){
	}

	/// <summary>
	/// width and height are half-extents, so Build(50, 20) gives a 100 by 40 quad.
	/// </summary>
	public Mesh Build(float width, float height){
		Mesh mesh = new Mesh();
		mesh.name = "Scripted_Plane_New_Mesh";
		mesh.vertices = new[]{new Vector3(width, -height, 0.01f), new Vector3(-width, -height, 0.01f), 
			new Vector3(-width, height, 0.01f), new Vector3(width, height, 0.01f)};
		mesh.uv = new[]{new Vector2(1, 0), new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1)};
		mesh.triangles = new[]{0, 1, 2, 0, 2, 3};
		mesh.RecalculateNormals();
		return mesh;
	}

	public Mesh Build9Slice(float width, float height, float slice9XOffset, float slice9YOffset){
		Vector3[] meshVertices = new Vector3[16];
		// With width 50 and slice9XOffset 10, the column edges end up at -50, -40, 40 and 50 after
		// the -width shift below.
		float[] vertexXArray = new float[]{
			0,
			slice9XOffset,
			width * 2 - slice9XOffset,
			width * 2
		};
		
		float[] vertexYArray = new float[]{
			0,
			slice9YOffset,
			height * 2 - slice9YOffset,
			height * 2
		};
		
		int indexI = 0;
		int indexJ = 0;
		int counter = 0;
		for(indexI = 0; indexI < 4; indexI++){
			for(indexJ = 0; indexJ < 4; indexJ++){
				// Vertices are stored row by row from the bottom, so index = row * 4 + column, and
				// the triangle list depends on this order.
				meshVertices[counter] = new Vector3(vertexXArray[indexJ] - width, vertexYArray[indexI] - height, 0.01f);
				counter++;
			}
		}
		Mesh mesh = new Mesh();
		mesh.name = "Scripted_Plane_New_Mesh";
		mesh.vertices = meshVertices;
		
		Vector2[] uvs = new Vector2[meshVertices.Length];
		for(indexI = 0; indexI < meshVertices.Length; indexI++){
			// The UVs run from 0 to 1 across the whole quad, in proportion to each vertex's
			// position.
			uvs[indexI] = new Vector2((meshVertices[indexI].x + width) / (width * 2) , (meshVertices[indexI].y + height) / (height * 2));
		}
		mesh.uv = uvs;
		// There are two triangles per cell of the 3×3 grid, and the cell at row r, column c uses
		// vertices r*4+c and r*4+c+1 and the two vertices four indices above them.
		mesh.triangles = new[]{
			4, 5, 0,
			5, 1, 0,
			5, 6, 1,
			6, 2, 1,
			6, 7, 2,
			7, 3, 2,
			8, 9, 4,
			9, 5, 4,
			9, 10, 5,
			10, 6, 5,
			10, 11, 6,
			11, 7, 6,
			12, 13, 8,
			13, 9, 8,
			13, 14, 9,
			14, 10, 9,
			14, 15, 10,
			15, 11, 10
		};
		mesh.RecalculateNormals();
		return mesh;
	}

	public void AdjustVertices(Mesh m, float width, float height){
		m.vertices = new[]{new Vector3(width, -height, 0.01f), new Vector3(-width, -height, 0.01f), 
			new Vector3(-width, height, 0.01f), new Vector3(width, height, 0.01f)};
		m.RecalculateBounds();
	}
	
	/// <summary>
	/// Uses the same grid order as Build9Slice, so the mesh's existing triangles and UVs still
	/// match the moved vertices.
	/// </summary>
	public void AdjustVertices9Slice(Mesh m, float width, float height, float slice9XOffset, float slice9YOffset){
		Vector3[] meshVertices = new Vector3[16];
		float[] vertexXArray = new float[]{
			0,
			slice9XOffset,
			width * 2 - slice9XOffset,
			width * 2
		};
		
		float[] vertexYArray = new float[]{
			0,
			slice9YOffset,
			height * 2 - slice9YOffset,
			height * 2
		};
		
		int indexI = 0;
		int indexJ = 0;
		int counter = 0;
		for(indexI = 0; indexI < 4; indexI++){
			for(indexJ = 0; indexJ < 4; indexJ++){
				meshVertices[counter] = new Vector3(vertexXArray[indexJ] - width, vertexYArray[indexI] - height, 0.01f);
				counter++;
			}
		}
		
		m.vertices = meshVertices;
		m.RecalculateBounds();
	}
	
	/// <summary>
	/// With widthHalf 50 and customWidth 100, a vertex at x = -50 maps to atlasUVRect.xMin and one
	/// at x = 50 maps to xMax.
	/// </summary>
	public void adjustUVFromAtlasRect(Mesh m, Rect atlasUVRect, float widthHalf, float heightHalf, float customWidth,
	                                  float customHeight){
		Vector2[] uvs = new Vector2[m.vertices.Length];
		for(int i = 0; i < m.vertices.Length; i++)
			uvs[i] = new Vector2(atlasUVRect.xMin + atlasUVRect.width * ((m.vertices[i].x + widthHalf) / customWidth),
			                     atlasUVRect.yMin + atlasUVRect.height * ((m.vertices[i].y + heightHalf) / customHeight));
		m.uv = uvs;
	}
}
