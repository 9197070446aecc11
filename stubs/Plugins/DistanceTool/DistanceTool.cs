// Stand-in for the DistanceTool helper component: two points set in the inspector (here by the scene builder).
using UnityEngine;

public class DistanceTool : MonoBehaviour
{
	public Vector3 startPoint;
	public Vector3 endPoint;
}
