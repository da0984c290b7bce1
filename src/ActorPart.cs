/*
 * Builds a tree of sprite pieces that together draw, animate and hit-test an Actor. Each part's
 * WorldTransform chains its own rotation and scaled offset through its parent, up to the owner's
 * WorldMatrix. While the owner is flipped, the angle and the X offset are mirrored. Update, Draw,
 * DebugDraw, SegmentIntersection and the two recursive setters all walk m_Childs depth first, so
 * any part in that list takes part in every pass, whether or not it was reparented. Owner must be
 * assigned before any transform, draw or hit test runs, because WorldTransform reads it
 * unconditionally.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class ActorPart
    {
        protected Actor m_Owner;
        protected ActorPart m_Parent;
        /// <summary>
        /// Collision boxes in local space: X and Y are the box centre, which is fed through
        /// LocalToWorld, while Width and Height are used unrotated in world units.
        /// </summary>
        protected List<Rectangle> m_Collision = new List<Rectangle>();
        protected Texture2D m_Texture;
        protected Vector2 m_Location;
        protected float m_Rotation;
        protected Rectangle m_sourceRect;
        protected Vector2 m_Pivot;

        protected float m_fDamagePerHit;
        /// <summary>
        /// Extra angle that Update adds to Rotation on every frame until it decays to zero.
        /// </summary>
        protected float m_fDamageAngle;



        protected Color m_Color;
        protected Vector2 m_Scale;
        /// <summary>
        /// Parts that are drawn, updated and hit-tested with this one; only those added through
        /// AddChildPart have this part as Parent.
        /// </summary>
        protected List<ActorPart> m_Childs = new List<ActorPart>();
        /// <summary>
        /// When true, Draw renders the part before its parent's texture, so it appears behind it.
        /// </summary>
        protected bool m_bDrawBeforeParent;

        public Texture2D Texture { get { return m_Texture; } set { m_Texture = value; } }
        public Actor Owner { get { return m_Owner; } set { m_Owner = value; } }
        public ActorPart Parent { get { return m_Parent; } set { m_Parent = value; } }
        public Vector2 Location { get { return m_Location; } set { m_Location = value; } }
        public float Rotation { get { return m_Rotation; } set { m_Rotation = value; } }
        public Matrix WorldTransform
        {
            get
            {
                // Row-vector order: rotate about the part's own origin first, then move by
                // Location scaled by this part's Scale. With Location (10, 4), Scale (2, 1) and
                // the owner flipped, the offset becomes (-20, 4) and the angle is negated.
                Matrix world = Matrix.CreateRotationZ(Owner.Flipped ? -m_Rotation : m_Rotation) * Matrix.CreateTranslation(m_Scale.X * (Owner.Flipped ? -m_Location.X : m_Location.X), (m_Location.Y * m_Scale.Y), 0.0f);
                // Recurses upward; a root part ends the chain at the owner's world matrix.
                if (m_Parent != null)
                    return world * m_Parent.WorldTransform;

                return world * m_Owner.WorldMatrix;
            }
        }
        public Rectangle SourceRectangle { get { return m_sourceRect; } set { m_sourceRect = value; } }
        public Vector2 Pivot { get { return m_Pivot; } set { m_Pivot = value; } }
        public float DamagePerHit { get { return m_fDamagePerHit; } set { m_fDamagePerHit = value; } }
        public float DamageAngle { get { return m_fDamageAngle; } set { m_fDamageAngle = value; } }
        public Vector2 Scale { get { return m_Scale; } set { m_Scale = value; } }
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        public List<Rectangle> Collision { get { return m_Collision; } }
        public List<ActorPart> Childs { get { return m_Childs; } }
        public bool DrawBeforeParent { get { return m_bDrawBeforeParent; } set { m_bDrawBeforeParent = value; } }

        public ActorPart()
        {
            m_Color = Color.White;
            m_Scale = Vector2.One;
        }


        public ActorPart(SpriteDef spr)
        {
            m_Color = Color.White;
            m_Scale = Vector2.One;

            m_Texture = spr.texture;
            m_sourceRect = spr.srcRect;
            m_Pivot = spr.pivot;
        }

        /// <summary>
        /// Maps a point in texture pixels to world space. X is mirrored while flipped and the pivot
        /// is subtracted, so the pivot itself lands on the part's transformed origin: with pivot
        /// (16, 8), input (16, 8) becomes (0, 0) before the transform, which yields the translation
        /// of WorldTransform.
        /// </summary>
        public Vector2 LocalToWorld(Vector2 location)
        {
            Vector2 localLoc = new Vector2(Owner.Flipped ? -location.X : location.X, location.Y);

            localLoc -= new Vector2(Owner.Flipped ? -m_Pivot.X : m_Pivot.X, m_Pivot.Y);

            Matrix world = WorldTransform;
            Vector3 worldLoc = Vector3.Transform(new Vector3(localLoc, 0.0f), world);

            return new Vector2(worldLoc.X, worldLoc.Y);
        }

        public Vector2 WorldToLocal(Vector2 worldLoc)
        {
            // While flipped, the point is first rebuilt around the pivot's world position. Its
            // offset from there is turned by the inverse rotation of the transform, kept at the
            // same length, and mirrored in X before the general inverse below is applied.
            if (Owner.Flipped)
            {
                Vector2 p1 = LocalToWorld(m_Pivot);
                Vector2 dir1 = (worldLoc - p1);
                float dist = dir1.Length();
                dir1.Normalize();

                dir1 = Vector2.TransformNormal(dir1, Matrix.Invert(WorldTransform));
                dir1 *= (dist);

                worldLoc = p1 + new Vector2(-dir1.X, dir1.Y);
                
            }
            

            Matrix local = WorldTransform;


            Vector2 localLoc = Vector2.Transform(worldLoc, Matrix.Invert(local));

            // Adds the pivot back, undoing the subtraction in LocalToWorld.
            localLoc += m_Pivot;

            return localLoc;
        }

        /// <summary>
        /// Reparents the part so its transform chains to this one; Owner is copied now, so a later
        /// change to this part's Owner does not reach it.
        /// </summary>
        public void AddChildPart(ActorPart part)
        {
            m_Childs.Add(part);
            part.Parent = this;
            part.Owner = Owner;
        }

        /// <summary>
        /// Only lists the part for update, drawing, hit tests and the recursive setters; its Parent
        /// and Owner stay as they were, so it keeps its own transform chain.
        /// </summary>
        public void AddDrawPart(ActorPart part)
        {
            m_Childs.Add(part);
        }


        public void RemoveDrawPart(ActorPart part)
        {
            m_Childs.Remove(part);
        }


        public void Update(float fDeltaTime)
        {

            // Each frame adds the whole current damage angle to Rotation, then moves the damage
            // angle toward zero by fDeltaTime, clamped so it never changes sign. Starting from 0.5
            // with fDeltaTime 0.2, Rotation gains 0.5 and the damage angle drops to 0.3.
            if (m_fDamageAngle != 0.0f)
            {
                Rotation += m_fDamageAngle;
                if (m_fDamageAngle > 0.0f)
                {
                    m_fDamageAngle = Math.Max(m_fDamageAngle - fDeltaTime, 0.0f);
                }
                else
                {
                    m_fDamageAngle = Math.Min(m_fDamageAngle + fDeltaTime, 0.0f);
                }
            }
            

            foreach (ActorPart part in m_Childs)
                part.Update(fDeltaTime);
        }

        public void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Children flagged DrawBeforeParent go first so they sit under this texture; the rest
            // are drawn after it.
            foreach (ActorPart part in m_Childs)
            {
                if (part.DrawBeforeParent)
                    part.Draw(batch, ViewLocation);
            }

            // A part without a texture still draws its children, so it can act as a pure transform
            // node.
            if (m_Texture != null)
            {
                Matrix mat = WorldTransform;

                Vector3 scale;
                Quaternion rot;
                Vector3 pos;
                mat.Decompose(out scale, out rot, out pos);

                // Extracts the rotation about Z from the quaternion, because SpriteBatch takes a
                // single angle; the scale from Decompose is not used.
                float rot1 = (float)Math.Atan2((2.0f * ((rot.X * rot.Y) + (rot.W * rot.Z))), 1.0f - (2.0f * ((rot.X * rot.X) + (rot.Z * rot.Z))));
                Vector2 drawLocation = new Vector2(pos.X - ViewLocation.X, pos.Y - ViewLocation.Y);



                // The size comes from the source rectangle times this part's own Scale, truncated:
                // a 32 x 20 source at Scale (1.5, 1) becomes 48 x 20.
                Rectangle destRect = new Rectangle((int)drawLocation.X, (int)drawLocation.Y, m_sourceRect.Width, m_sourceRect.Height);
                destRect.Width = (int)(destRect.Width * m_Scale.X);
                destRect.Height = (int)(destRect.Height * m_Scale.Y);
                // Flipping mirrors the pivot inside the source width, so the sprite still turns
                // about the same pixel: pivot X 10 in a 32-wide source becomes 22.
                batch.Draw(m_Texture, destRect, m_sourceRect, m_Color, rot1, Owner.Flipped ? new Vector2(Math.Abs(m_Pivot.X - m_sourceRect.Width), m_Pivot.Y) : m_Pivot, Owner.Flipped ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0.0f);
            }

            foreach (ActorPart part in m_Childs)
            {
                if (!part.DrawBeforeParent)
                    part.Draw(batch, ViewLocation);
            }
        }


        public void DebugDraw(Vector2 ViewLocation)
        {

            foreach (Rectangle col in m_Collision)
            {
                Vector2 center = LocalToWorld(new Vector2(col.X, col.Y));
                // Width and Height are halved by shifting, which centres the box on the
                // transformed point; the box stays axis aligned whatever the part's rotation.
                Vector2 p1 = new Vector2(center.X - (col.Width >> 1), center.Y - (col.Height >> 1)) - ViewLocation; ;
                Vector2 p2 = p1 + new Vector2(col.Width, 0);
                Vector2 p3 = p1 + new Vector2(0, col.Height);
                Vector2 p4 = p2 + new Vector2(0, col.Height);

                Game1.Instance.LineDrawer.AddLine(p1, p2, Color.Blue);
                Game1.Instance.LineDrawer.AddLine(p1, p3, Color.Blue);
                Game1.Instance.LineDrawer.AddLine(p2, p4, Color.Blue);
                Game1.Instance.LineDrawer.AddLine(p3, p4, Color.Blue);


            }

            foreach (ActorPart part in m_Childs)
                part.DebugDraw(ViewLocation);
        }


        /// <summary>
        /// Returns the part whose box the segment from a to b hits with the smallest t, searching
        /// this part first and then each child subtree; t and p describe that hit. With no hit it
        /// returns null and leaves t at 0 and p at zero.
        /// </summary>
        public ActorPart SegmentIntersection(Vector2 a, Vector2 b, out float t, out Vector2 p)
        {
            t = 0.0f;
            p = Vector2.Zero;
            ActorPart result = null;

            foreach (Rectangle col in m_Collision)
            {
                // Get WorldLocation
                float t1 = 0.0f;
                Vector2 p1 = Vector2.Zero;

                Vector2 center = LocalToWorld(new Vector2(col.X, col.Y));
                Vector2 rectLoc = new Vector2(center.X - (col.Width >> 1), center.Y - (col.Height >> 1));

                if (MathUtils.SegmentRectangleIntersection(a, b, new Rectangle((int)rectLoc.X, (int)rectLoc.Y, col.Width, col.Height), out t1, out p1))
                {
                    // The strict comparison keeps the earlier hit on ties, so this part's boxes
                    // win over a child's at equal t.
                    if (result == null || t1 < t)
                    {
                        t = t1;
                        p = p1;
                        result = this;
                    }
                }
            }


            foreach (ActorPart part in m_Childs)
            {
                float t2 = 0.0f;
                Vector2 p2 = Vector2.Zero;
                ActorPart result2 = part.SegmentIntersection(a, b, out t2, out p2);
                if (result2 != null)
                {
                    if (result == null || t2 < t)
                    {
                        t = t2;
                        p = p2;
                        result = result2;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Overwrites the colour for the whole subtree, including parts added with AddDrawPart.
        /// </summary>
        public void ChangeColorRecursive(Color color)
        {
            m_Color = color;

            foreach (ActorPart part in m_Childs)
                part.ChangeColorRecursive(color);
        }


        /// <summary>
        /// Scale also multiplies the translation in WorldTransform, so this spreads child offsets
        /// as well as enlarging sprites.
        /// </summary>
        public void ChangeScaleRecursive(Vector2 scale)
        {
            m_Scale = scale;

            foreach (ActorPart part in m_Childs)
                part.ChangeScaleRecursive(scale);
        }
    }
}
