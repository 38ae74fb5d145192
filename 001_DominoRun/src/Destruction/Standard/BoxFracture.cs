/*
 * Splits a mesh into convex shards, one per seed point, by clipping the bounds box around each
 * point with half-way planes toward its nearest neighbouring points. For each point, the plane
 * list is reset to the six box planes and all seeds are sorted by distance from it. CalculateVerts
 * then adds one plane per neighbour and prunes unneeded planes until the next neighbour is too far
 * away to matter. A cell with at least four vertices and a valid hull becomes a shard mesh.
 * ImmediateFracture handles all points at once, while SpreadFracture spreads them across frames as
 * a coroutine; both reuse the same instance lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Destruction.Standard
{
    [AddComponentMenu("Destruction/Box Fracture")]
    public sealed class BoxFracture : BaseFracture
    {
        // cached reference to sorted voronoi points
        List<Vector3> _sortedVoronoiPoints;

        void CalculateVerts( Vector3 point )
        {
            // Starts unbounded so that the first neighbours are always considered. Afterwards it
            // holds GetMaxDistance's result, twice the farthest vertex's distance, which is
            // squared before being compared with squared distances.
            var largestDistSqr = Mathf.Infinity;

            // cached plane and magnitude variable.
            Vector4 plane;
            float magSqr;

            for( var i = 0 ; i < _sortedVoronoiPoints.Count ; i++ )
            {
                var v = _sortedVoronoiPoints[i] - point;

                magSqr = v.sqrMagnitude;

                // if our current distance is larger than the ones we know
                // we can break the loop, since this means all future distances
                // will be larger.
                if( magSqr > largestDistSqr * largestDistSqr )
                    break;

                // The half-way plane between the point and this neighbour: its normal points
                // toward the neighbour and w places it at half the distance. Example: a neighbour
                // 4 units away gives w = -2.
                plane = v.normalized;
                plane.w = -Mathf.Sqrt( magSqr ) * 0.5f;

                _planes.Add( plane );

                // The vertex list is refreshed after each added plane. Fewer than four vertices
                // means the cell no longer encloses a volume, so clipping stops.
                GetVerticesInPlane();

                if( _vertices.Count <= 3 )
                    break;

                // Keeps only the planes listed in planeIndices, so later vertex passes skip planes
                // that no longer bound the cell.
                ReorderPlanes();

                // Tightens the cutoff. Because neighbours are sorted, a later neighbour farther
                // than twice the farthest vertex has its half-way plane beyond every vertex, so
                // the loop can stop there.
                largestDistSqr = GetMaxDistance();
            }
        }


        void CreateInitialPlanes( Vector3 point )
        {
            // get the min/max values of our bounds
            var p1 = point - maxBounds;
            var p2 = minBounds - point;

            // apply the point values to our planes
            initPlanes[0].w = p1.x;
            initPlanes[1].w = p1.y;
            initPlanes[2].w = p1.z;

            initPlanes[3].w = p2.x;
            initPlanes[4].w = p2.y;
            initPlanes[5].w = p2.z;

            // Clearing discards every half-way plane left over from the previous point.
            _planes.Clear();
            _planes.AddRange( initPlanes );
        }

        // Gets the largest magnitude from our vertices
        float GetMaxDistance()
        { 
            // This needs at least one vertex; CalculateVerts reaches it only after confirming
            // there are more than three.
            var mag = _vertices[0].sqrMagnitude;

            for( var i = 1 ; i < _vertices.Count ; i++ )
            { 
                var val = _vertices[i].sqrMagnitude;

                if( mag < val )
                    mag = val;
            }

            // Example: a farthest vertex with squared magnitude 9 gives 3 × 2 = 6.
            return Mathf.Sqrt( mag ) * 2;
        }


        protected override void ImmediateFracture( Vector3[] points )
        {
            var t = Time.realtimeSinceStartup;

            InitializeDestruction();

            // Copies the seeds so that sorting leaves the caller's array in order, since the loop
            // indexes that array by position.
            _sortedVoronoiPoints = new List<Vector3>( points ); ;

            for( var p = 0 ; p < points.Length ; p++ )
            {
                CreateInitialPlanes( points[p] );

                // Nearest-first order is what allows CalculateVerts to stop early. The comparer
                // reads points[p] while Sort runs, which is the current point because the sort
                // finishes before p advances.
                _sortedVoronoiPoints.Sort(
                    ( Vector3 p1, Vector3 p2 ) =>
                    {
                        var val = p1 - points[p];

                        return val.sqrMagnitude.CompareTo( ( p2 - points[p] ).sqrMagnitude );
                    } );

                CalculateVerts( points[p] );

                // Should only create meshes for objects that have four points or more;
                if( _vertices.Count > 3 )
                {
                    // The convex hull gets an array copy of the cell's vertices to triangulate.
                    _newVertices = _vertices.ToArray();
                    _newTriangles = ConvexHull.ComputeIncremental( _newVertices );

                    // If the ConvexHull failed (happens when all _newVertices are on a plane
                    // Null will be returned.
                    if( _newTriangles != null )
                        CreateShardMesh( points[p] );
                }
            }

            FinalizeDestruction();
        }

        void ReorderPlanes()
        {
            // When every plane is still listed, nothing was pruned and no work is needed.
            if( planeIndices.Count == _planes.Count )
                return;

            // Compacts the list in place by moving each kept plane down to the next free slot.
            // This relies on planeIndices listing ascending indices without repeats, so a slot is
            // never overwritten before it is read. Example: six planes with indices {0, 2, 5}
            // leave planes 0, 2 and 5 in slots 0 to 2, and the other three are removed.
            var s = 0;

            // many changes may happen at once, even well before our last index
            foreach( var k in planeIndices )
            {
                if( s != k )
                    _planes[s] = _planes[k];

                s++;
            }

            // remove extra planes.
            var diff = _planes.Count - s;
            if( diff > 0 )
                _planes.RemoveRange( s, diff );
        }


        protected override System.Collections.IEnumerator SpreadFracture( Vector3[] points )
        {
            InitializeDestruction();
            _sortedVoronoiPoints = new List<Vector3>( points );

            var u = 0;
            var r = points.Length;

            while( r > 0 )
            {
                // The bound is re-read after r drops, so batches shrink near the end: 10 points at
                // 4 per frame run as 4, 3, 2 and 1. shardsPerFrame must be at least 1, or no point
                // is processed and the loop never ends.
                for( var sf = 0 ; sf < Mathf.Min( shardsPerFrame, r ) ; sf++ )
                {
                    r--;

                    var point = points[u++];

                    CreateInitialPlanes( point );

                    _sortedVoronoiPoints.Sort(
                        ( Vector3 p1, Vector3 p2 ) =>
                        {
                            var val = p1 - point;

                            return val.sqrMagnitude.CompareTo( ( p2 - point ).sqrMagnitude );
                        } );

                    CalculateVerts( point );

                    if( _vertices.Count > 3 )
                    {
                        _newVertices = _vertices.ToArray();
                        _newTriangles = ConvexHull.ComputeIncremental( _newVertices );

                        if( _newTriangles != null )
                            CreateShardMesh( point );
                    }
                }
                // Waits one frame between batches; FinalizeDestruction runs only after the last
                // batch.
                yield return null;
            }


            FinalizeDestruction();
        }
    }
}
