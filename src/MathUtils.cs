using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class MathUtils
	{
		/// <summary>
		/// Twice the signed area of triangle abc: positive for one winding, negative for the other,
		/// zero when collinear. E.g. (0,0),(1,0),(0,1) gives 1.
		/// </summary>
		public static float Signed2DTriArea(Vector2 a, Vector2 b, Vector2 c)
		{
			return (a.X - c.X) * (b.Y - c.Y) - (a.Y - c.Y) * (b.X - c.X);
		}

		/// <summary>
		/// Squared distance from point c to segment ab; squared to avoid a square root.
		/// </summary>
		public static float SqDistPointSegment(Vector2 a, Vector2 b, Vector2 c)
		{
			Vector2 ac = b - a;
			Vector2 ab = c - a;
			Vector2 bc = c - b;
			// e is the projection of c onto ab scaled by |ab|; e <= 0 means the nearest point is
			// a.
			float e = Vector2.Dot(ab, ac);

			if (e <= 0.0f)
				return Vector2.Dot(ab, ab);

			float f = Vector2.Dot(ac, ac);
			// e >= |ab|^2 means the projection falls past b, so b is nearest.
			if (e >= f)
				return Vector2.Dot(bc, bc);

			// Pythagoras: |ac|^2 minus the squared projection length. E.g. a=(0,0), b=(4,0),
			// c=(2,3): 13 - 64/16 = 9.
			return Vector2.Dot(ab, ab) - e * e / f;
		}

		// Returns the t value for the intersection point of segment ab and
		// the intersection point p between the two segments, if any
		public static bool SegmentIntersection(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out float t, out Vector2 p)
		{
			t = 0.0f;
			p = Vector2.Zero;
			float a1 = Signed2DTriArea(a, b, d); // Compute winding of abd (+ or -)
			float a2 = Signed2DTriArea(a, b, c); // To intersect, must have sign opposite of a2

			// The strict < 0 tests mean touching at an endpoint or collinear overlap counts as no
			// intersection.
			if (a1 * a2 < 0.0f)
			{
				float a3 = Signed2DTriArea(c, d, a);          // Compute winding of cda (+ or -)
				float a4 = a3 + a2 - a1;    // Since area is constant a1 - a2 = a3 - a4, or a4 = a3 + a2 - a1
				if (a3 * a4 < 0.0f) // Segments intersect
				{
					// t is in (0,1) along ab; e.g. a3 = 2, a4 = -2 gives t = 0.5.
					t = a3 / (a3 - a4);                     // Solve for t
					p = a + t * (b - a);                   // Intersection p
					return true;
				}
			}
			return false;
		}

		// Returns the intersection of segment ab with the rectangle that is closest to a, if any
		public static bool SegmentRectangleIntersection(Vector2 a, Vector2 b, Rectangle r, out float t, out Vector2 p)
		{
			// -1 marks "no hit yet"; a real t is always positive, so the final t >= 0 test means
			// at least one edge was hit.
			t = -1;
			p = Vector2.Zero;
			Vector2 topLeft = new Vector2(r.X, r.Y);
			Vector2 topRight = topLeft + new Vector2(r.Width, 0.0f);
			Vector2 bottomLeft = topLeft + new Vector2(0, r.Height);
			Vector2 bottomRight = topLeft + new Vector2(r.Width, r.Height);

			float t1 = 0.0f;
			Vector2 p1 = Vector2.Zero;
			if (SegmentIntersection(a, b, topLeft, topRight, out t1, out p1))
			{
				t = t1;
				p = p1;
			}

			float t2 = 0.0f;
			Vector2 p2 = Vector2.Zero;
			if (SegmentIntersection(a, b, topLeft, bottomLeft, out t2, out p2))
			{
				// Keeps the smallest t, i.e. the hit nearest to a; "t < 0" takes the first hit
				// when none is stored yet.
				if (t2 < t || t < 0)
				{
					t = t2;
					p = p2;
				}
			}

			float t3 = 0.0f;
			Vector2 p3 = Vector2.Zero;
			if (SegmentIntersection(a, b, topRight, bottomRight, out t3, out p3))
			{
				if (t3 < t || t < 0)
				{
					t = t3;
					p = p3;
				}
			}

			float t4 = 0.0f;
			Vector2 p4 = Vector2.Zero;
			if (SegmentIntersection(a, b, bottomLeft, bottomRight, out t4, out p4))
			{
				if (t4 < t || t < 0)
				{
					t = t4;
					p = p4;
				}
			}

			return t >= 0;
		}

		/// <summary>
		/// Replaces only the alpha, keeping RGB; alpha is a 0 to 1 float, e.g. 0.5 for half.
		/// </summary>
		public static Color CreateColor(Color color, float alpha)
		{
			Vector3 c = color.ToVector3();
			return new Color(c.X, c.Y, c.Z, alpha);
		}
	}
}
