using System.Collections.Generic;

using System.Linq;
using DxLibDirect3D;

namespace XTile
{
	/// <summary>
	/// Ear-clipping triangulation. It appends three contour indices per triangle to result, which
	/// is not cleared first.
	/// </summary>
	class Triangulate
	{
		static readonly float EPSILON = (float)0.0000000001;

		/// <summary>
		/// 三角形分割
		/// </summary>
		/// <param name="contour"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		public static bool Process(DxVector2[] contour, ref List<int> result)
		{
			/* allocate and initialize list of Vertices in polygon */

			int n = contour.Length;
			// V maps positions in the shrinking polygon to contour indices. It is reversed when
			// the area is zero or negative, so the loop can assume counter-clockwise order.
			if (n < 3) 
				return false;

			int[] V = new int[n];

			/* we want a counter-clockwise polygon in V */

			if (0.0f < Area(contour))
			{
				for (int v = 0; v < n; v++) V[v] = v;
			}
			else
			{
				for (int v = 0; v < n; v++) V[v] = (n - 1) - v;
			}

			int nv = n;

			/*  remove nv-2 Vertices, creating 1 triangle every time */
			int count = 2 * nv;   /* error detection */

			int nResultCount = 0;
			// If 2*nv steps pass without clipping an ear, the method returns false. Triangles
			// already appended stay in result.
			for (int v = nv - 1; nv > 2; )
			{
				/* if we loop, it is probably a non-simple polygon */
				if (0 >= (count--))
				{
					//** Triangulate: ERROR - probable bad polygon!
					return false;
				}

				/* three consecutive vertices in current polygon, <u,v,w> */
				int u = v; if (nv <= u) u = 0;     /* previous */
				v = u + 1; if (nv <= v) v = 0;     /* new v    */
				int w = v + 1; if (nv <= w) w = 0;     /* next     */

				if (Snip(contour, u, v, w, nv, V))
				{
					int a, b, c, s, t;

					/* true names of the vertices */
					a = V[u]; b = V[v]; c = V[w];

					/* output Triangle */
					result.Add(c);
					// Indices are written c, b, a, which reverses the counter-clockwise order.
					result.Add(b);
					result.Add(a);

					nResultCount++;

					/* remove v from remaining polygon */
					for (s = v, t = v + 1; t < nv; s++, t++)
						V[s] = V[t];
					nv--;

					/* resest error detection counter */
					count = 2 * nv;
				}
			}

			return true;
		}

		/// <summary>
		/// Shoelace signed area, positive for counter-clockwise in y-up coordinates. For example,
		/// the square (0,0),(1,0),(1,1),(0,1) gives 1.
		/// </summary>
		static float Area(DxVector2[] contour)
		{
			int n = contour.Length;
			float A = 0.0f;

			for (int p = n - 1, q = 0; q < n; p = q++)
			{
				A += contour[p].X * contour[q].Y - contour[q].X * contour[p].Y;
			}
			return (A * 0.5f);
		}

		/*
			InsideTriangle decides if a point P is Inside of the triangle
			defined by A, B, C.
		*/
		static bool InsideTriangle(float Ax, float Ay,
							float Bx, float By,
							float Cx, float Cy,
							float Px, float Py)
		{
			float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
			float cCROSSap, bCROSScp, aCROSSbp;

			ax = Cx - Bx; ay = Cy - By;
			bx = Ax - Cx; by = Ay - Cy;
			cx = Bx - Ax; cy = By - Ay;
			apx = Px - Ax; apy = Py - Ay;
			bpx = Px - Bx; bpy = Py - By;
			cpx = Px - Cx; cpy = Py - Cy;

			aCROSSbp = ax * bpy - ay * bpx;
			cCROSSap = cx * apy - cy * apx;
			bCROSScp = bx * cpy - by * cpx;

			// Points on an edge count as inside, so a vertex touching the candidate triangle
			// blocks the ear.
			return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
		}

		static bool Snip(DxVector2[] contour, int u, int v, int w, int n, int[] V)
		{
			int p;
			float ax, ay, bx, by;
			float cx, cy, px, py;

			ax = contour[V[u]].X;
			ay = contour[V[u]].Y;

			bx = contour[V[v]].X;
			by = contour[V[v]].Y;

			cx = contour[V[w]].X;
			cy = contour[V[w]].Y;

			// Reflex or nearly collinear corners, with a cross product below EPSILON, are not
			// ears.
			if (EPSILON > (((bx - ax) * (cy - ay)) - ((by - ay) * (cx - ax))))
				return false;

			for (p = 0; p < n; p++)
			{
				if ((p == u) || (p == v) || (p == w))
					continue;

				px = contour[V[p]].X;
				py = contour[V[p]].Y;

				if (InsideTriangle(ax, ay, bx, by, cx, cy, px, py))
					return false;
			}

			return true;
		}
	}
}
