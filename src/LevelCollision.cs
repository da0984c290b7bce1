/*
 * Holds a level's collision geometry as line segments and answers sweep queries against it. Each
 * query tests the segment from v1 to v2 against one or more segment sets and reports the nearest
 * hit as a parameter t and a point p. Static lists of floors, player floors, blocking and
 * block-character lines, plus splatter rectangles, are filled by subclass constructors such as
 * LevelCollision000. Init creates the dictionaries of dynamic segments, which callers add, move
 * and remove by the integer id they get back, so Init must run before any dynamic call or any
 * query that reads those sets. ClipCheckSplatterRectangle and ClipDecal test decal rectangles
 * against the splatter rectangles, and DrawDebug draws all of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP {
    public class LevelCollision {
        public struct Line {
            public Vector2 v1;
            public Vector2 v2;

            public Line(Vector2 _v1, Vector2 _v2) {
                v1 = _v1; v2 = _v2;
            }
        }

        /// <summary>
        /// A segment that also stores a unit normal, found by rotating the unit direction from v1
        /// to v2 by +90 degrees about Z. For v1 (0, 0) and v2 (10, 0) the direction (1, 0) becomes
        /// a normal of about (0, 1), pointing toward larger y. The normal is fixed at construction,
        /// so moving the ends means building a new struct.
        /// </summary>
        public struct LineNormal {
            public Vector2 v1;
            public Vector2 v2;
            public Vector2 normal;

            public LineNormal(Vector2 _v1, Vector2 _v2) {
                v1 = _v1;
                v2 = _v2;
                Vector2 direction = v2 - v1;
                // When v1 equals v2 the direction is zero and normalizing it gives NaN components,
                // so the normal is NaN as well.
                direction.Normalize();
                normal = Vector2.TransformNormal(direction, Matrix.CreateRotationZ(MathHelper.PiOver2));
            }
        }

        /// <summary>
        /// The base constructor leaves these static lists null, so a subclass must assign every one
        /// of them. Each query that loops over a null list throws, while an empty list is enough,
        /// as LevelCollision000 does for m_blockCharacterSegments.
        /// </summary>
        protected List<Line> m_floorSegments;
        protected List<Line> m_playerFloorSegments;
        protected List<Line> m_blockingSegments;
        protected List<Line> m_blockCharacterSegments;

        /// <summary>
        /// The list is created on the first AddSplatterArea call and stays null until then.
        /// </summary>
        protected List<Rectangle> m_SplatterAreas;

        /// <summary>
        /// One counter serves all three dynamic dictionaries, so an id is unique across floor,
        /// blocking and zombie-blocking segments.
        /// </summary>
        protected int m_lastDynamicId;
        protected Dictionary<int, Line> m_dynamicFloorSegments;
        protected Dictionary<int, Line> m_dynamicBlockingSegments;
        /// <summary>
        /// These segments carry normals because ZombieBlockIntersection counts them from only one
        /// side.
        /// </summary>
        protected Dictionary<int, LineNormal> m_dynamicZombieBlockingSegments;

        public LevelCollision() {
            
		}

        /// <summary>
        /// Creates empty dynamic sets and restarts ids, so the first Add after it returns 1.
        /// Calling it again discards every dynamic segment, and ids handed out earlier are later
        /// reused for new segments.
        /// </summary>
        public void Init() {
            // Init Dynamic Fields
            m_lastDynamicId = 0;
            m_dynamicFloorSegments = new Dictionary<int, Line>();
            m_dynamicBlockingSegments = new Dictionary<int, Line>();
            m_dynamicZombieBlockingSegments = new Dictionary<int, LineNormal>();
        }

        /// <summary>
        /// Finds the nearest crossing of the sweep from v1 to v2 with static floors, player floors
        /// and dynamic floors, in that order. t starts at -1 to mean no hit; the first hit is
        /// always taken, and later ones only when their t is smaller, so hits at 0.7 then 0.3 yield
        /// 0.3 and its point. On equal t the earlier hit stays. Returns true when t ends
        /// non-negative.
        /// </summary>
        public bool FloorIntersection(Vector2 v1, Vector2 v2, out float t, out Vector2 p) {
            t = -1;
            p = Vector2.Zero;

            float currentT;
            Vector2 currentP;
            // normal level segments
            foreach (Line segment in m_floorSegments) {
                currentT = 0;
                currentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out currentT, out currentP)) {
                    if (t < 0 || currentT < t) {
                        t = currentT;
                        p = currentP;
                    }
                }
            }
            float playerCurrentT;
            Vector2 playerCurrentP;
            // player level segments
            foreach (Line segment in m_playerFloorSegments) {
                playerCurrentT = 0;
                playerCurrentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out playerCurrentT, out playerCurrentP)) {
                    if (t < 0 || playerCurrentT < t) {
                        t = playerCurrentT;
                        p = playerCurrentP;
                    }
                }
            }
            float dinCurrentT;
            Vector2 dynCurrentP;
            // dynamic segments
            foreach (Line segment in m_dynamicFloorSegments.Values) {
                dinCurrentT = 0;
                dynCurrentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out dinCurrentT, out dynCurrentP)) {
                    if (t < 0 || dinCurrentT < t) {
                        t = dinCurrentT;
                        p = dynCurrentP;
                    }
                }
            }

            return (t >= 0);
        }

        /// <summary>
        /// Runs the same nearest-hit search over player floor lines only, ignoring the other floors
        /// and every dynamic segment.
        /// </summary>
        public bool PlayerFloorIntersection(Vector2 v1, Vector2 v2, out float t, out Vector2 p) {
            t = -1;
            p = Vector2.Zero;

            float currentT;
            Vector2 currentP;
            // player level segments
            foreach (Line segment in m_playerFloorSegments) {
                currentT = 0;
                currentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out currentT, out currentP)) {
                    if (t < 0 || currentT < t) {
                        t = currentT;
                        p = currentP;
                    }
                }
            }

            return (t >= 0);
        }

        /// <summary>
        /// Finds the nearest hit among blocking lines, block-character lines and dynamic blocking
        /// segments. Floor lines are not checked here.
        /// </summary>
        public bool BlockIntersection(Vector2 v1, Vector2 v2, out float t, out Vector2 p)
        {
            t = -1;
            p = Vector2.Zero;

            float currentT;
            Vector2 currentP;
            // normal blocking level segments
            foreach (Line segment in m_blockingSegments) {
                currentT = 0;
                currentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out currentT, out currentP)) {
                    if (t < 0 || currentT < t) {
                        t = currentT;
                        p = currentP;
                    }
                }
            }
            // Block character blocking level segments
            float blockCharCurrentT;
            Vector2 blockCharCurrentP;
            foreach (Line segment in m_blockCharacterSegments) {
                blockCharCurrentT = 0;
                blockCharCurrentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out blockCharCurrentT, out blockCharCurrentP)) {
                    if (t < 0 || blockCharCurrentT < t) {
                        t = blockCharCurrentT;
                        p = blockCharCurrentP;
                    }
                }
            }
            // dynamic blocking segments
            float dynCurrentT;
            Vector2 dynCurrentP;
            foreach (Line segment in m_dynamicBlockingSegments.Values) {
                dynCurrentT = 0;
                dynCurrentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out dynCurrentT, out dynCurrentP)) {
                    if (t < 0 || dynCurrentT < t) {
                        t = dynCurrentT;
                        p = dynCurrentP;
                    }
                }
            }

            return (t >= 0);
        }

        /// <summary>
        /// Checks only dynamic zombie blocking segments, and only those the sweep moves against,
        /// where the dot product of normal and sweep direction is negative. With normal (0, 1), a
        /// move from (5, 5) to (5, -5) has direction (0, -1) and dot -1, so it is stopped, while
        /// the reverse move has dot +1 and passes. A parallel sweep gives 0 and is ignored.
        /// </summary>
        public bool ZombieBlockIntersection(Vector2 v1, Vector2 v2, out float t, out Vector2 p) {
            t = -1;
            p = Vector2.Zero;

            Vector2 direction = v2 - v1;
            // A zero-length sweep normalizes to NaN, so no dot product is below zero and the
            // method returns false.
            direction.Normalize();

            float currentT;
            Vector2 currentP;
            foreach (LineNormal segment in m_dynamicZombieBlockingSegments.Values) {
                currentT = 0;
                currentP = Vector2.Zero;
                // The dot test comes first, so SegmentIntersection is skipped for segments facing
                // away.
                if ((Vector2.Dot(segment.normal, direction) < 0) && MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out currentT, out currentP)) {
                    if (t < 0 || currentT < t) {
                        t = currentT;
                        p = currentP;
                    }
                }
            }

            return (t >= 0);
        }

        /// <summary>
        /// Tests only the static blocking lines and also returns the normal of the closest one hit;
        /// the normal stays zero when nothing is hit.
        /// </summary>
        public bool BulletIntersection(Vector2 v1, Vector2 v2, out float t, out Vector2 p, out Vector2 normal) {
            t = -1;
            p = Vector2.Zero;
            normal = Vector2.Zero;

            float currentT;
            Vector2 currentP, direction;
            float dir;
            foreach (Line segment in m_blockingSegments) {
                currentT = 0;
                currentP = Vector2.Zero;
                if (MathUtils.SegmentIntersection(v1, v2, segment.v1, segment.v2, out currentT, out currentP)) {
                    if (t < 0 || currentT < t) {
                        t = currentT;
                        p = currentP;
                        direction = segment.v2 - segment.v1;
                        direction.Normalize();
                        // The normal is the line's angle plus 90 degrees, the same turn LineNormal
                        // uses. For a line from (0, 10) to (0, 0) the direction is (0, -1), the
                        // angle -pi/2 becomes 0, and the normal is (1, 0). It is recomputed only
                        // when a closer hit replaces t, so it always belongs to the segment at p.
                        dir = (float)Math.Atan2(direction.Y, direction.X);
                        dir += (float)Math.PI / 2;
                        normal = new Vector2((float)Math.Cos(dir), (float)Math.Sin(dir));
                    }
                }
            }
            return (t >= 0);
        }

        /// <summary>
        /// Returns true only when some splatter area wholly contains testRect; partial overlap is
        /// not enough.
        /// </summary>
        public bool ClipCheckSplatterRectangle(Rectangle testRect) {
            bool clip = false;
            foreach (Rectangle rect in m_SplatterAreas) {
                if (rect.Intersects(testRect) && rect.Contains(testRect)) {
                    return true;
                }
            }
            return clip;
        }

        /// <summary>
        /// Returns the part of decalRect inside each splatter area it touches, one rectangle per
        /// overlapping area. The list is empty when no area overlaps.
        /// </summary>
        public List<Rectangle> ClipDecal(Rectangle decalRect) {
            List<Rectangle> rectangles = new List<Rectangle>();

            foreach (Rectangle rect in m_SplatterAreas) {
                if (rect.Intersects(decalRect)) {
                    if (rect.Contains(decalRect)) {
                        rectangles.Add(decalRect);
                    } else {
                        // Takes the larger left and top edges and the smaller right and bottom
                        // edges. Area (0, 0, 100, 100) and decal (90, 90, 20, 20) give left 90,
                        // top 90, right min(100, 110) = 100 and bottom 100, so the clipped
                        // rectangle is (90, 90, 10, 10).
                        int newLeft = Math.Max(rect.X, decalRect.X);
                        int newTop = Math.Max(rect.Y, decalRect.Y);
                        int newRight = Math.Min(rect.X + rect.Width, decalRect.X + decalRect.Width);
                        int newBottom = Math.Min(rect.Y + rect.Height, decalRect.Y + decalRect.Height);
                        Rectangle newRect = new Rectangle(newLeft, newTop, newRight - newLeft, newBottom - newTop);
                        rectangles.Add(newRect);
                    }
                }
            }
            return rectangles;
        }

        /// <summary>
        /// Each call takes the next id from the shared counter, and the segment stays stored under
        /// that id until removed.
        /// </summary>
        public int AddDynamicFloorSegment(Vector2 v1, Vector2 v2) {
            m_lastDynamicId++;
            m_dynamicFloorSegments.Add(m_lastDynamicId, new Line(v1, v2));
            return m_lastDynamicId;
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        public void RemoveDynamicFloorSegment(int id) {
            m_dynamicFloorSegments.Remove(id);
        }

        /// <summary>
        /// The indexer replaces the stored line, or inserts it if the id is absent.
        /// </summary>
        public void UpdateDynamicFloorSegment(int id, Vector2 v1, Vector2 v2) {
            m_dynamicFloorSegments[id] = new Line(v1, v2);
        }

        public int AddDynamicBlockingSegment(Vector2 v1, Vector2 v2) {
            m_lastDynamicId++;
            m_dynamicBlockingSegments.Add(m_lastDynamicId, new Line(v1, v2));
            return m_lastDynamicId;
        }

        public void RemoveDynamicBlockingSegment(int id) {
            m_dynamicBlockingSegments.Remove(id);
        }

        public void UpdateDynamicBlockingSegment(int id, Vector2 v1, Vector2 v2) {
            m_dynamicBlockingSegments[id] = new Line(v1, v2);
        }

        /// <summary>
        /// The normal is computed here from the order of v1 and v2, so swapping them flips which
        /// side blocks.
        /// </summary>
        public int AddDynamicZombieBlockingSegment(Vector2 v1, Vector2 v2) {
            m_lastDynamicId++;
            m_dynamicZombieBlockingSegments.Add(m_lastDynamicId, new LineNormal(v1, v2));
            return m_lastDynamicId;
        }

        public void RemoveDynamicZombieBlockingSegment(int id) {
            m_dynamicZombieBlockingSegments.Remove(id);
        }

        /// <summary>
        /// The normal is rebuilt from the new ends, since a LineNormal is never changed in place.
        /// </summary>
        public void UpdateDynamicZombieBlockingSegment(int id, Vector2 v1, Vector2 v2) {
            m_dynamicZombieBlockingSegments[id] = new LineNormal(v1, v2);
        }

        /// <summary>
        /// Draws splatter areas as half-transparent green quads and segments as lines shifted by
        /// ViewLocation into screen space. Floors are red, player floors orange, blocking lines
        /// green, block-character lines cyan and zombie blocking lines fuchsia. Dynamic sets use
        /// the same colour as their static kind.
        /// </summary>
        public void DrawDebug(Vector2 ViewLocation, SpriteBatch batch) {
            foreach (Rectangle rect in m_SplatterAreas) {
                // ViewLocation is truncated to integers for the rectangles, while the lines use
                // the float offset.
                Game1.Instance.DrawQuad(new Color(0, 1f, 0f, 0.5f), new Rectangle(rect.X - (int)ViewLocation.X, rect.Y - (int)ViewLocation.Y, rect.Width, rect.Height), batch);
            }

            // normal level segments
            foreach (Line segment in m_floorSegments) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Red);
            }
            // player level segments
            foreach (Line segment in m_playerFloorSegments) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Orange);
            }
            // normal blocking level segments
            foreach (Line segment in m_blockingSegments) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Green);
            }
            // normal block character level segments
            foreach (Line segment in m_blockCharacterSegments) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Cyan);
            }
            // dynamic segments
            foreach (Line segment in m_dynamicFloorSegments.Values) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Red);
            }
            // dynamic blocking segments
            foreach (Line segment in m_dynamicBlockingSegments.Values) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Green);
            }
            // dynamic zombie blocking segments
            foreach (LineNormal segment in m_dynamicZombieBlockingSegments.Values) {
                Game1.Instance.LineDrawer.AddLine(segment.v1 - ViewLocation, segment.v2 - ViewLocation, Color.Fuchsia);
                // Adds a 32-unit tick from the midpoint along the normal, marking the side from
                // which sweeps are stopped.
                Vector2 vm = (segment.v1 + segment.v2) * 0.5f;
                Game1.Instance.LineDrawer.AddLine(vm - ViewLocation, vm - ViewLocation + segment.normal * 32, Color.Fuchsia);
            }
        }

        /// <summary>
        /// Corners are inclusive, so width and height each add one: (10, 20) to (19, 29) gives a 10
        /// by 10 rectangle at (10, 20).
        /// </summary>
        protected void AddSplatterArea(int x1, int y1, int x2, int y2) {
            if (m_SplatterAreas == null) {
                m_SplatterAreas = new List<Rectangle>();
            }
            m_SplatterAreas.Add(new Rectangle(x1, y1, x2 - x1 + 1, y2 - y1 + 1));
        }
    }
}
