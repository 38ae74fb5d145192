// Stand-in for the destruction library's base parts (namespace Destruction.Standard): the fracture
// base class that BoxFracture extends, shards and their pool. No geometry is computed here:
// GetVerticesInPlane finds no cell vertices and ConvexHull builds no hull, so a fracture runs
// through and makes no shards.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Destruction.Standard
{
    public abstract class BaseFracture : MonoBehaviour
    {
        public int shardsPerFrame = 4;

        protected readonly List<Vector3> _vertices = new List<Vector3>();
        protected readonly List<Vector4> _planes = new List<Vector4>();
        protected readonly List<int> planeIndices = new List<int>();

        // The six faces of the bounds box (+x, +y, +z, -x, -y, -z); w is set for each seed point.
        protected readonly Vector4[] initPlanes =
        {
            new Vector4(1f, 0f, 0f, 0f), new Vector4(0f, 1f, 0f, 0f), new Vector4(0f, 0f, 1f, 0f),
            new Vector4(-1f, 0f, 0f, 0f), new Vector4(0f, -1f, 0f, 0f), new Vector4(0f, 0f, -1f, 0f)
        };

        protected Vector3[] _newVertices;
        protected int[] _newTriangles;
        protected Vector3 minBounds;
        protected Vector3 maxBounds;

        protected abstract void ImmediateFracture(Vector3[] points);

        protected abstract IEnumerator SpreadFracture(Vector3[] points);

        // The bounds box is the object's mesh bounds.
        protected void InitializeDestruction()
        {
            MeshFilter meshFilter = GetComponent<MeshFilter>();
            Bounds bounds = meshFilter != null && meshFilter.mesh != null ? meshFilter.mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
            minBounds = bounds.min;
            maxBounds = bounds.max;
        }

        protected void GetVerticesInPlane()
        {
            _vertices.Clear();
            planeIndices.Clear();
        }

        // A child object holding the shard's mesh around the seed point.
        protected void CreateShardMesh(Vector3 point)
        {
            GameObject shard = new GameObject("Shard");
            shard.transform.parent = transform;
            shard.transform.localPosition = point;
            shard.AddComponent<MeshFilter>().mesh = new Mesh { vertices = _newVertices, triangles = _newTriangles };
            shard.AddComponent<Shard>();
        }

        protected void FinalizeDestruction()
        {
        }
    }

    public class Shard : MonoBehaviour
    {
    }

    public static class ShardPool
    {
        // The shard leaves its object and waits, inactive, to be used again.
        public static void FreeShard(Shard shard)
        {
            shard.transform.parent = null;
            shard.gameObject.SetActive(false);
        }
    }

    public static class ConvexHull
    {
        // Null means no hull could be built.
        public static int[] ComputeIncremental(Vector3[] points)
        {
            return null;
        }
    }
}
