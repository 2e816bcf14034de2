/*
 * In the editor, draws a cyan wire box fitted to the assigned mesh renderer's transform, then
 * resets the gizmo matrix.
 */
using UnityEngine;

public class PlatformWithNavMesh : MonoBehaviour 
{
	[SerializeField] private MeshRenderer m_MeshRenderer = null;

	void OnDrawGizmos()
	{
		if(m_MeshRenderer)
		{
			Gizmos.color = Color.cyan;
			Gizmos.matrix = Matrix4x4.TRS(m_MeshRenderer.transform.position, m_MeshRenderer.transform.rotation,  m_MeshRenderer.transform.lossyScale);
			Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
			Gizmos.matrix = Matrix4x4.identity;
		}
	}
}
