using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Splits this object's mesh into separate GameObjects, each holding a run of whole triangles, then
/// removes its own renderer and filter.
/// </summary>
public class Destroy : MonoBehaviour 
{
	private Mesh m_MeshObject;
	private Vector3[] m_Vertices;
	private int[] m_Triangles;
	private Vector2[] m_UVs;
	private Material m_Material;

	public int m_Segments = 2;

	private GameObject[] m_BrokenObjects;
	private int m_SegmentIterator;

	// Use this for initialization
	void Start () 
	{
		//cache the mesh
		m_MeshObject = gameObject.GetComponent<MeshFilter>().mesh;
		
		//get the vertices
		m_Vertices = m_MeshObject.vertices;
		
		//cache the UVs
		m_UVs = m_MeshObject.uv;
		
		//get the triangles
		m_Triangles = m_MeshObject.GetTriangles(0);
		
		//cache our material
		m_Material = gameObject.GetComponent<MeshRenderer>().material;

		//Expensive function to calculate the number of segments. Can be expanded on to dynamically calculate iterations.
		m_Segments = Mathf.Clamp(m_Segments, 1, m_Triangles.Length / 3);
		// Index count per piece, always a multiple of 3. For example, 120 indices make 40
		// triangles; with 2 segments that is 20 triangles, or 60 indices. With 41 triangles,
		// integer division still gives 60, and the leftover triangle is dropped by the loop in
		// BreakMeshDynamic. The clamp above keeps at least one triangle per piece.
		m_SegmentIterator = (((m_Triangles.Length/3) / (m_Segments))*3);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Space) && m_BrokenObjects == null)
		{
			Explode();
		}
	}
	
	/// <summary>
	/// Every piece must have a Rigidbody for the force below. BreakMeshDynamic guarantees this by
	/// passing true to GameObjectize. The force is an impulse of 5 from this object's position,
	/// with radius 15 and upward modifier 1.
	/// </summary>
	public void Explode ()
	{
		m_BrokenObjects = BreakMeshDynamic ();
		
		//Add explosive force
		foreach (var brokenObject in m_BrokenObjects)
		{
			brokenObject.GetComponent<Rigidbody>().AddExplosionForce(5, transform.position, 15, 1f, ForceMode.Impulse);
		}
	}
	
	/// <summary>
	/// Fixed variant with four triangles (12 indices) per piece. The loop bound keeps i + 11 inside
	/// the array, and fewer than 12 trailing indices are skipped.
	/// </summary>
	GameObject[] BreakMesh ()
	{
		List<GameObject> tempList = new List<GameObject>();
		
		//Iterate through the mesh triangles.
		for (int i = 0; i < m_Triangles.Length - 11; i += 12)
		{
			//create our new mesh object
			Mesh newMesh = new Mesh();
			
			newMesh.Clear();
			
			//set the vertices
			newMesh.vertices = new Vector3[]{m_Vertices[m_Triangles[i]], m_Vertices[m_Triangles[i + 1]], m_Vertices[m_Triangles[i + 2]],
				m_Vertices[m_Triangles[i + 3]], m_Vertices[m_Triangles[i + 4]], m_Vertices[m_Triangles[i + 5]],
				m_Vertices[m_Triangles[i + 6]], m_Vertices[m_Triangles[i + 7]], m_Vertices[m_Triangles[i + 8]],
				m_Vertices[m_Triangles[i + 9]], m_Vertices[m_Triangles[i + 10]], m_Vertices[m_Triangles[i + 11]]
			};
			
			//Expensive function to renumber the triangles
			newMesh.triangles = new int[]{0,1,2,3,4,5,6,7,8,9,10,11};
			
			//set the UV coordinates. (this can also be expensive on cpu...but a hundred triangles just means accessing one UV pair.
			newMesh.uv = new Vector2[]{m_UVs[m_Triangles[i]], m_UVs[m_Triangles[i + 1]], m_UVs[m_Triangles[i + 2]], m_UVs[m_Triangles[i + 3]], m_UVs[m_Triangles[i + 4]],
				m_UVs[m_Triangles[i + 5]], m_UVs[m_Triangles[i + 6]], m_UVs[m_Triangles[i + 7]], m_UVs[m_Triangles[i + 8]], m_UVs[m_Triangles[i + 9]],
				m_UVs[m_Triangles[i + 10]], m_UVs[m_Triangles[i + 11]]
			};
			
			newMesh.tangents = new Vector4[]{m_MeshObject.tangents[m_Triangles[i]], m_MeshObject.tangents[m_Triangles[i + 1]], m_MeshObject.tangents[m_Triangles[i + 2]],
				m_MeshObject.tangents[m_Triangles[i + 3]], m_MeshObject.tangents[m_Triangles[i + 4]], m_MeshObject.tangents[m_Triangles[i + 5]],
				m_MeshObject.tangents[m_Triangles[i + 6]], m_MeshObject.tangents[m_Triangles[i + 7]], m_MeshObject.tangents[m_Triangles[i + 8]],
				m_MeshObject.tangents[m_Triangles[i + 9]], m_MeshObject.tangents[m_Triangles[i + 10]], m_MeshObject.tangents[m_Triangles[i + 11]]
			};
			
			//recalculate our normals
			newMesh.RecalculateNormals();
			
			//recalculate the bounds
			newMesh.RecalculateBounds();
			
			//create the object
			GameObject brokenObject = new GameObject("DTroyOjet_1234_XYZS_PSS1_" + i);
			
			//add a mesh filter
			brokenObject.AddComponent<MeshFilter>().mesh = newMesh;
			
			//add our material
			brokenObject.AddComponent<MeshRenderer>().material = m_Material;
			
			//add colliders
			brokenObject.AddComponent<BoxCollider>();
			
			//add a physics script
			brokenObject.AddComponent<PhysicsManager>();
			
			brokenObject.isStatic = true;
			brokenObject.transform.localScale = gameObject.transform.localScale;
			brokenObject.transform.localScale = new Vector3(1, 1, 1);
			
			//now, because each piece of our object is facing a different orientation, we should calculate where it should move.
			Vector3 center = (m_Vertices[m_Triangles[i]] +m_Vertices[m_Triangles[i + 1]] + m_Vertices[m_Triangles[i + 2]] +
				m_Vertices[m_Triangles[i + 3]] + m_Vertices[m_Triangles[i + 4]] + m_Vertices[m_Triangles[i + 5]] + m_Vertices[m_Triangles[i + 6]] +
				m_Vertices[m_Triangles[i + 7]] + m_Vertices[m_Triangles[i + 8]] + m_Vertices[m_Triangles[i + 9]] + m_Vertices[m_Triangles[i + 10]] +
				m_Vertices[m_Triangles[i + 11]])/(float)m_Triangles.Length;
			
			//this is in local coordinates, so we need to convert that to world coordinates.
			brokenObject.transform.position = transform.localToWorldMatrix.MultiplyPoint3x4(center);
			
			//finally, we have to orient our new object the same manner as the old.
			brokenObject.transform.eulerAngles = gameObject.transform.eulerAngles;
			
			tempList.Add(brokenObject);
		}
		
		// Remove main mesh.
		Destroy(gameObject.GetComponent<MeshRenderer>());
		Destroy(gameObject.GetComponent<MeshFilter>());
		
		// Return.
		return tempList.ToArray();
	}

	GameObject[] BreakMeshDynamic()
	{
		//use a temporary list...ordering doesn't matter here
		List<GameObject> tempList = new List<GameObject>();

		//Iterate through the mesh triangles.
		for (int i = 0; i < m_Triangles.Length - (m_SegmentIterator - 1); i += m_SegmentIterator)
		{
			//create our new mesh object
			Mesh newMesh = new Mesh();
			
			//used to calculate their new center point
			Vector3 center = Vector3.zero;
			
			newMesh.Clear();

			//Our new mesh modifications
			Vector3[] newVertices = new Vector3[m_SegmentIterator];
			int[] newTriangles = new int[m_SegmentIterator];
			Vector2[] newUVS = new Vector2[m_SegmentIterator];
			Vector4[] newTangents = new Vector4[m_SegmentIterator];
		

			// Each piece gets its own copy of its vertices, so its triangle indices are simply 0
			// to n-1, in the same winding order as the source.
			for (int j = 0; j < m_SegmentIterator; ++j)
			{
				//set the vertices
				newVertices[j] = m_Vertices[m_Triangles[i + j]];
				
				//renumber the triangles
				newTriangles[j] = j;
				
				//set the UV coordinates. (this can also be expensive on cpu...but a hundred triangles just means accessing one UV pair.
				newUVS[j] = m_UVs[m_Triangles[i + j]];
				
				//Tangents
				newTangents[j] = m_MeshObject.tangents[m_Triangles[i + j]];
			
				//Sum the vertices for the center
				center += m_Vertices[m_Triangles[i + j]];
			}
			center = center / m_SegmentIterator;

			newMesh.vertices = newVertices;
			newMesh.triangles = newTriangles;
			newMesh.uv = newUVS;
			newMesh.tangents = newTangents;
			
			//recalculate our normals
			newMesh.RecalculateNormals();
			
			//recalculate the bounds
			newMesh.RecalculateBounds();
			
			// Pieces made here get a Rigidbody, which Explode depends on.
			tempList.Add(GameObjectize(newMesh, center, i, true));
		}
		// Remove main mesh.
		Destroy(gameObject.GetComponent<MeshRenderer>());
		Destroy(gameObject.GetComponent<MeshFilter>());
		
		// Return.
		return tempList.ToArray();
	}

	/// <summary>
	/// Rounds up to the next multiple, for example roundUp(10, 3) = 12 and roundUp(9, 3) = 9. A
	/// multiple of 0 returns the input unchanged.
	/// </summary>
	int roundUp(int numToRound, int multiple) 
	{ 
		if (multiple == 0)
		{ 
			return numToRound; 
		}
		
		int remainder = numToRound % multiple; 
		if (remainder == 0)
		{
			return numToRound; 
		}
		
		return numToRound + multiple - remainder; 
	}

	/// <summary>
	/// The parameter named transform is a local-space point. It hides the component's transform,
	/// hence this.transform below.
	/// </summary>
	GameObject GameObjectize(Mesh mesh, Vector3 transform, int i, bool addRigidBody = false)
	{
		GameObject brokenObject = new GameObject("DTroyOjet_1234_XYZS_PSS1_" + i);

		//add a mesh filter
		brokenObject.AddComponent<MeshFilter>().mesh = mesh;
		
		//add our material
		brokenObject.AddComponent<MeshRenderer>().material = m_Material;

		// Add RigidBody
		if (addRigidBody)
		{
			brokenObject.AddComponent<Rigidbody>().useGravity = true;
			brokenObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
			// A single solver iteration keeps many small pieces cheap, at the cost of less
			// accurate stacking.
			brokenObject.GetComponent<Rigidbody>().solverIterations = 1;
		}

		//add colliders
		brokenObject.AddComponent<BoxCollider>();
		
		//add a physics script
		brokenObject.AddComponent<PhysicsManager>();
		
		brokenObject.isStatic = true;
		brokenObject.transform.localScale = gameObject.transform.localScale;		
			
		//this is in local coordinates, so we need to convert that to world coordinates.
		brokenObject.transform.position = this.transform.localToWorldMatrix.MultiplyPoint3x4(transform);
		
		//finally, we have to orient our new object the same manner as the old.
		brokenObject.transform.eulerAngles = gameObject.transform.eulerAngles;
		return brokenObject;
	}



}
