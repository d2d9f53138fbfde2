/*
 * Draws editor gizmos of each vertex's tangent space on the attached mesh: a green normal, a red
 * tangent and a blue binormal. Each is moved to world space and lifted slightly off the surface.
 */
using UnityEngine;

    public class TangentSpaceVisualizer : MonoBehaviour
    {
        public float offset = 0.01f, scale = 0.1f;

        void OnDrawGizmos()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter)
            {
                // Reading sharedMesh avoids creating a per-object mesh copy just to draw gizmos.
                Mesh mesh = filter.sharedMesh;
                if (mesh)
                {
                    ShowTangentSpace(mesh);
                }
            }
        }

        private void ShowTangentSpace(Mesh mesh)
        {
            Vector3[] vertices = mesh.vertices;
            Vector3[] normals = mesh.normals;
            Vector4[] tangents = mesh.tangents;
            for (int i = 0; i < vertices.Length; i++)
            {
                // tangents[i] is a Vector4. Its xyz is passed as the direction, and its w (±1) is
                // passed separately as the handedness for the binormal.
                ShowTangentSpace(
                    transform.TransformPoint(vertices[i]),
                    transform.TransformDirection(normals[i]),
                    transform.TransformDirection(tangents[i]), tangents[i].w
                );
            }
        }

        private void ShowTangentSpace(Vector3 vertex, Vector3 normal, Vector3 tangent, float binormalSign)
        {
            // The start point moves offset (0.01) along the normal, and each line is scale (0.1)
            // long.
            vertex += normal * offset;
            Gizmos.color = Color.green;
            Gizmos.DrawLine(vertex, vertex + normal * scale);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(vertex, vertex + tangent * scale);
            // The cross product is perpendicular to both the normal and the tangent. Multiplying
            // by the sign flips it for tangent frames with mirrored handedness.
            Vector3 binormal = Vector3.Cross(normal, tangent) * binormalSign;
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(vertex, vertex + binormal * scale);
        }
    }
