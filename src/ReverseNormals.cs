using UnityEngine;
// Flips the mesh normals and triangle winding so the mesh is visible from the other side //
[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{
	void Start()
	{	
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null)
		{
			// Reading filter.mesh gives this renderer its own mesh instance, so the shared asset
			// stays unchanged.
			Mesh mesh = filter.mesh;
			
			Vector3[] normals = mesh.normals;
			for (int index=0;index < normals.Length; index++)
				normals[index]=-normals[index];
			mesh.normals = normals;
			
			for (int m=0;m<mesh.subMeshCount;m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				// Swapping two indices reverses each triangle's winding, so the faces render from
				// the other side.
				for (int i=0;i<triangles.Length;i+=3)
				{
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
		// The collider uses the flipped mesh so collisions match what is drawn.
		GetComponent<MeshCollider>().sharedMesh = filter.mesh;
	}
}
