/*
 * Builds boxes centred on the origin, with 24 vertices so that each face has its own normal and
 * texture coordinates, and 12 triangles. CreatePlatform, CreateBlock and CreateRemotePusher differ
 * only in the texture-coordinate function they pass, which maps three texture rectangles: one for
 * front and back, one for the two sides, and one for top and bottom. The vertex, normal, UV and
 * index arrays are parallel. All four must keep the face order bottom, left, front, back, right,
 * top, with face n at entries 4n to 4n+3.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DominoRun
{
	public static class MeshCreator
	{
		/// <summary>
		/// createTexCoords must return 24 coordinates in the same face order as the vertices.
		/// RecalculateBounds derives the bounds from the vertices.
		/// </summary>
		public static Mesh CreateCuboid(float width, float height, float depth, Func<Vector2[]> createTexCoords)
		{
			var mesh = new Mesh
			{
				name = "Cuboid",
				vertices = CreateVertices(width, height, depth),
				normals = CreateNormals(width, height, depth),
				uv = createTexCoords(),
				triangles = CreateIndices()
			};

			mesh.RecalculateBounds();
			mesh.Optimize();

			return mesh;
		}

		public static Mesh CreatePlatform(Vector3 dimensions)
		{
			return CreateCuboid(dimensions.x, dimensions.y, dimensions.z, CreatePlatformTexCoords);
		}

		public static Mesh CreateBlock(Vector3 dimensions)
		{
			return CreateCuboid(dimensions.x, dimensions.y, dimensions.z, CreateBlockTexCoords);
		}

		public static Mesh CreateRemotePusher(Vector3 dimensions)
		{
			return CreateCuboid(dimensions.x, dimensions.y, dimensions.z, CreateRemotePusherTexCoords);
		}

		/// <summary>
		/// In the corner names, the first letter is bottom or top, the second left or right, and
		/// the third b for +z or f for -z. For example, blf is (-w/2, -h/2, -d/2).
		/// </summary>
		private static Vector3[] CreateVertices(float width, float height, float depth)
		{
			// bottom
			Vector3 blb = new Vector3(-width * 0.5f, -height * 0.5f, depth * 0.5f);
			Vector3 brb = new Vector3(width * 0.5f, -height * 0.5f, depth * 0.5f);
			Vector3 brf = new Vector3(width * 0.5f, -height * 0.5f, -depth * 0.5f);
			Vector3 blf = new Vector3(-width * 0.5f, -height * 0.5f, -depth * 0.5f);

			// top
			Vector3 tlb = new Vector3(-width * 0.5f, height * 0.5f, depth * 0.5f);
			Vector3 trb = new Vector3(width * 0.5f, height * 0.5f, depth * 0.5f);
			Vector3 trf = new Vector3(width * 0.5f, height * 0.5f, -depth * 0.5f);
			Vector3 tlf = new Vector3(-width * 0.5f, height * 0.5f, -depth * 0.5f);

			// ordered in such way that traihgtes are clockwise
			Vector3[] vertices = new Vector3[]
			{
				// bottom
				blb, brb, brf, blf, 

				// left
				tlf, tlb, blb, blf,

				// front 
				tlb, trb, brb, blb,

				// back
				trf, tlf, blf, brf,

				// right
				trb, trf, brf, brb,

				// top
				tlf, trf, trb, tlb,
			}; 

			return vertices;
		}

		/// <summary>
		/// The four vertices of each face share one outward normal, so faces are lit flat and edges
		/// stay hard.
		/// </summary>
		private static Vector3[] CreateNormals(float width, float height, float depth)
		{
			Vector3 up = Vector3.up;
			Vector3 down = Vector3.down;
			Vector3 front = Vector3.forward;
			Vector3 back = Vector3.back;
			Vector3 left = Vector3.left;
			Vector3 right = Vector3.right;


			Vector3[] normals = new Vector3[]
			{
				// bottom
				down, down, down, down, 

				// left
				left, left, left, left,

				// front 
				front, front, front, front,

				// back
				back, back, back, back,

				// right
				right, right, right, right,

				// top
				up, up, up, up,
			};

			return normals;
		}

		/// <summary>
		/// Each rect is given as xMin, yMin, xMax, yMax in 0 to 1; here the values are pixel
		/// positions over 1024, such as 524/1024 ≈ 0.512. The first two rects have yMin above yMax,
		/// so their coordinates run the other way vertically.
		/// </summary>
		private static Vector2[] CreatePlatformTexCoords()
		{
			return CreateTexCoords(
				CreateTexCoordRect(0, 524/1024.0f, 0.73f, 475/1024.0f), 
				CreateTexCoordRect(0, 474/1024.0f, 998/1024.0f, 425/1024.0f), 
				CreateTexCoordRect(0, 525/1024.0f, 0.73f, 1));	
		}

		/// <summary>
		/// Front and back use the strip right of u 0.76, and the sides use the part left of it. Top
		/// and bottom both fall into the 0.01-sized square at the corner, so they show one nearly
		/// uniform colour.
		/// </summary>
		private static Vector2[] CreateBlockTexCoords()
		{
			return CreateTexCoords(
				CreateTexCoordRect(0.76f, 0, 1, 1), 
				CreateTexCoordRect(0, 0, 0.76f, 1), 
				CreateTexCoordRect(0, 0, 0.01f, 0.01f));
		}

		/// <summary>
		/// Front, back, top and bottom share the part right of u 0.6524869, and the sides use the
		/// part left of it.
		/// </summary>
		private static Vector2[] CreateRemotePusherTexCoords()
		{
			return CreateTexCoords(
				CreateTexCoordRect(0.6524869f, 0, 1, 1), 
				CreateTexCoordRect(0, 0, 0.6524869f, 1), 
				CreateTexCoordRect(0.6524869f, 0, 1, 1));
		}

		/// <summary>
		/// Each face's four vertices get the corners right-top, left-top, left-bottom,
		/// right-bottom, in the same order as in CreateVertices. Front and back use the same rect,
		/// and so do left and right.
		/// </summary>
		private static Vector2[] CreateTexCoords(Rect frontBackRect, Rect sidesRect, Rect topBottom)
		{
			//front-back
			Vector2 fbLb = new Vector2(frontBackRect.xMin, frontBackRect.yMin);
			Vector2 fbRt = new Vector2(frontBackRect.xMax, frontBackRect.yMax);
			Vector2 fbRb = new Vector2(fbRt.x, fbLb.y);
			Vector2 fbLt = new Vector2(fbLb.x, fbRt.y);

			//sides
			Vector2 sLb = new Vector2(sidesRect.xMin, sidesRect.yMin);
			Vector2 sRt = new Vector2(sidesRect.xMax, sidesRect.yMax);
			Vector2 sRb = new Vector2(sRt.x, sLb.y);
			Vector2 sLt = new Vector2(sLb.x, sRt.y);

			// top-bottom
			Vector2 tbLb = new Vector2(topBottom.xMin, topBottom.yMin);
			Vector2 tbRt = new Vector2(topBottom.xMax, topBottom.yMax);
			Vector2 tbRb = new Vector2(tbRt.x, tbLb.y);
			Vector2 tbLt = new Vector2(tbLb.x, tbRt.y);

			Vector2[] uv = new Vector2[]
			{
				// bottom
				tbRt, tbLt, tbLb, tbRb,

				// left
				sRt, sLt, sLb, sRb,

				// Front
				fbRt, fbLt, fbLb, fbRb,

				// Back
				fbRt, fbLt, fbLb, fbRb,

				// Right
				sRt, sLt, sLb, sRb,

				// Top
				tbRt, tbLt, tbLb, tbRb,
			};

			return uv;
		}

		/// <summary>
		/// Starting from an empty Rect, setting xMin and then xMax gives exactly these edges,
		/// because the xMax setter changes only the width; y works the same way.
		/// </summary>
		private static Rect CreateTexCoordRect(float xMin, float yMin, float xMax, float yMax)
		{
			var result = new Rect();
			result.xMin = xMin;
			result.yMin = yMin;
			result.xMax = xMax;
			result.yMax = yMax;
			return result;
		}

		/// <summary>
		/// Each face uses the triangles (3,1,0) and (3,2,1), offset by 4 per face. Unity treats
		/// clockwise winding as front-facing, so the vertex order in CreateVertices decides which
		/// side of each face is visible.
		/// </summary>
		private static int[] CreateIndices()
		{
			int[] indices = new int[]
			{
				// bottom
				3, 1, 0, 
				3, 2, 1,

				// Left
				7, 5, 4, 
				7, 6, 5,

				// front
				11, 9, 8, 
				11, 10, 9,

				// back
				15, 13, 12,
				15, 14, 13,
				
				// right
				19, 17, 16, 
				19, 18, 17,

				// top
				23, 21, 20, 
				23, 22, 21,
			}; 

			return indices;
		}
	}
}
