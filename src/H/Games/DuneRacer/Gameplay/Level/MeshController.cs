/*
 * Keeps a ground strip mesh of numOfVertices columns, each a surface point paired with the same x
 * at baseY, as a sliding window. Appending a part shifts the existing vertices left by the number
 * of new ones and writes the grounded segments' collider points at the end, so the oldest columns
 * fall off. Triangles, UVs and normals are built once in Awake; later calls rewrite only vertex
 * positions.
 */
using H.Games.DuneRacer.Paths.Parts;
using H.Games.DuneRacer.Paths.Segments;


using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Level
{
    [RequireComponent(typeof(MeshFilter))]
    public class MeshController : MonoBehaviour
    {
        [SerializeField]
        private int numOfVertices;

        [SerializeField]
        private float baseY;

        private MeshFilter meshFilter;
        private Mesh mesh;

        /// <summary>
        /// Each column is stored as surface then base vertex: index 2k is the surface point and
        /// 2k+1 its twin at baseY.
        /// </summary>
        private Vector3[] vertices;
        private Vector3[] normals;
        private int[] triangles;
        private Vector2[] uvs;

        private void Awake()
        {
            meshFilter = GetComponent<MeshFilter>();

            mesh = meshFilter.mesh;
            mesh.Clear();

            // Vertices are set before the triangles because the mesh checks triangle indices
            // against its current vertex count.
            InitVertices();
            InitNormals();
            InitUVs();
            InitTriangles();
        }

        private void InitVertices()
        {
            vertices = new Vector3[numOfVertices * 2];
            mesh.vertices = vertices;
        }

        private void InitNormals()
        {
            normals = new Vector3[numOfVertices * 2];
            for (var i = 0; i < normals.Length; ++i)
            {
                normals[i] = Vector3.back;
            }
            mesh.normals = normals;
        }

        private void InitTriangles()
        {
            triangles = new int[(numOfVertices - 1) * 6];
            for (var i = 0; i < triangles.Length; i += 6)
            {
                // vertexId steps 0, 2, 4, so each pass joins column k to column k+1; with 3
                // columns this gives 0,3,1 and 0,2,3, then 2,5,3 and 2,4,5.
                var vertexId = i / 3;
                triangles[i] = vertexId;
                triangles[i + 1] = vertexId + 3;
                triangles[i + 2] = vertexId + 1;
                triangles[i + 3] = vertexId;
                triangles[i + 4] = vertexId + 2;
                triangles[i + 5] = vertexId + 3;
            }
            mesh.triangles = triangles;
        }
        private void InitUVs()
        {
            uvs = new Vector2[numOfVertices * 2];

            // U alternates between 0 and 1 from column to column, so the texture spans two
            // columns; the bound check covers an odd column count.
            for (var i = 0; i < uvs.Length; i += 4)
            {
                uvs[i] = Vector2.up;
                uvs[i + 1] = Vector2.zero;
                if (i + 2 < uvs.Length)
                {
                    uvs[i + 2] = Vector2.one;
                    uvs[i + 3] = Vector2.right;
                }

            }

             mesh.uv = uvs;
        }

        private void Start()
        {

        }

        /// <summary>
        /// Collapses every vertex to the origin, leaving degenerate triangles while the triangle
        /// list stays unchanged.
        /// </summary>
        public void Clear()
        {
            for (var i = 0; i < vertices.Length; ++i)
            {
                vertices[i] = Vector3.zero;
            }
            // The mesh keeps its own copy, so array edits appear only after reassigning vertices,
            // and bounds are recomputed for culling.
            mesh.vertices = vertices;
            mesh.RecalculateBounds();
        }

        public void Append(Part part)
        {
            foreach (var segment in part.Segments)
            {
                if (segment.Grounded)
                {
                    Append(segment);
                }
            }
            mesh.vertices = vertices;
            mesh.RecalculateBounds();
        }

        private void Append(Segment segment)
        {
            var points = segment.GetColliderPoints();
            // Two slots per collider point plus one extra column per decorator; three points with
            // both decorators reserve 10 slots.
            var placeholderOffset = points.Length * 2;
            if (segment.HasStartDecorator())
            {
                placeholderOffset += 2;
            }
            if (segment.HasEndDecorator())
            {
                placeholderOffset += 2;
            }
            MoveVerticesLeft(placeholderOffset);

            if (segment.HasStartDecorator())
            {
                var deltaWidth = Vector2.left * segment.LineRenderer.startWidth * 0.5f;
                points[0] += deltaWidth;
                // The first point moves left by half the line's start width, and a column with
                // both vertices at baseY sits there, so the strip rises straight from the base.
                AppendBaseVertices(points[0], placeholderOffset);
                // Shrinks the offset so the surface columns begin right after the start column.
                placeholderOffset -= 2;
            }
            if (segment.HasEndDecorator())
            {
                var deltaWidth = Vector2.right * segment.LineRenderer.startWidth * 0.5f;
                points[points.Length -1] += deltaWidth;
                // The end column always takes the last two slots; the surface columns stop just
                // before it because placeholderOffset still counts it, so with 10 slots they fill
                // length-8 to length-3.
                AppendBaseVertices(points[points.Length - 1], 2);
            }

            AppendVertices(points, placeholderOffset);
        }

        private void MoveVerticesLeft(int offset)
        {
            // Copies from the low end upward, so each source is read before it is overwritten; the
            // last offset slots keep stale values until the caller writes them.
            for (var i = 0; i < vertices.Length - offset; ++i)
            {
                vertices[i] = vertices[i + offset];
            }
        }

        private void AppendVertices(Vector2[] points, int offset)
        {
            var usedVerticesCount = Mathf.Min(vertices.Length, points.Length * 2);
            var initialIndex = vertices.Length - offset;
            var initialPoint = points.Length - usedVerticesCount / 2;
            for (var i = 0; i < usedVerticesCount / 2; ++i)
            {
                var point = points[initialPoint + i];
                vertices[initialIndex + 2 * i] = point;
                vertices[initialIndex + 2 * i + 1] = new Vector3(point.x, baseY);
            }
        }

        private void AppendBaseVertices(Vector2 point, int offset)
        {
            var basePoint = new Vector3(point.x, baseY);
            vertices[vertices.Length - offset] = basePoint;
            vertices[vertices.Length - offset + 1] = basePoint;
        }
    }
}
