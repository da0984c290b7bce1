/*
 * Base game-world object that owns a position, a rotation and a list of ActorParts, moves itself
 * each frame, and passes update, draw, debug-draw and hit tests on to those parts. Update adds
 * velocity and a decaying impulse. It then does one of three things: snaps to the level floor
 * found by a short downward probe, falls under gravity, or runs a fixed-length jump rise. Parts
 * are updated after this movement. The Location and Rotation setters mark a cached matrix dirty,
 * so WorldMatrix rebuilds it only when it is next read. Subclasses override Update and the damage
 * methods, and set the collision height and bounding-circle fields in their constructors.
 */
#region Using statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

/*
 * Actor (base class for all moving game actors, both animate & inanimated)
 * 
 * This class provides a common framework for in-game actors, including
 * position, rotation, navigation, collisions & drawing.
 */

namespace ZombieP
{
    public class Actor
    {
        /// <summary>
        /// When false, Update skips movement, floor snapping and gravity, but the parts are still
        /// updated.
        /// </summary>
        protected bool m_bNavigationEnabled = true;
        protected bool m_bVisible = true;
        protected bool m_bRemoveFromWorld;

        /// <summary>
        /// True whenever Location or Rotation has changed since WorldMatrix last rebuilt
        /// m_LocalMatrix; it starts true so the first read builds the matrix.
        /// </summary>
        protected bool m_bLocalMatrixDirty = true;
        protected Matrix m_LocalMatrix = Matrix.Identity;

        protected Vector2 m_Location = Vector2.Zero;
        protected float m_Rotation = 0;
        protected bool m_bFlipped = false;

        protected bool m_bOnFloor = false;
        /// <summary>
        /// While true, Update runs the jump rise instead of the floor probe; Update clears it once
        /// m_fJumpTime reaches 0.21 seconds.
        /// </summary>
        protected bool m_bJumping = false;
        /// <summary>
        /// Upward speed at the very start of a jump, scaled down by a cosine over the 0.21 second
        /// rise.
        /// </summary>
        protected float m_fJumpForce = 1150f;
        public const float GravityAccel = 1500f;
        /// <summary>
        /// Fall speed kept apart from m_Velocity; it is reset to zero on landing, during a jump and
        /// by ResetGravity.
        /// </summary>
        protected float m_fGravityVel = 0;

        protected Vector2 m_Velocity = new Vector2();
        /// <summary>
        /// Extra velocity added to m_Velocity when moving, then worn away each frame in Update.
        /// </summary>
        protected Vector2 m_Impulse = new Vector2();
        protected float m_fJumpTime = 0;

        protected float m_fHealth = 100;

        /// <summary>
        /// Bounding-circle centre as an offset from Location; a radius of 0 makes DrawDebug skip
        /// the circle.
        /// </summary>
        protected Vector2 m_bSphereOrigin = new Vector2();
        protected float m_bSphereRadius = 0;
        /// <summary>
        /// Height above Location, drawn upward from the feet in DrawDebug.
        /// </summary>
        protected float m_fCollisionHeight = 0;

        protected List<ActorPart> m_Parts = new List<ActorPart>();

        protected bool m_bForegroundDraw = false;
        /// <summary>
        /// Stored for callers only; this class never reads it.
        /// </summary>
        protected object m_DrawCoordinator = null;

        public Vector2 Location
        {
            get { return m_Location; }
            set 
            {
                m_Location = value;
                m_bLocalMatrixDirty = true;
            }
        }

        public float Rotation
        {
            get { return m_Rotation; }
            set
            {
                m_Rotation = value;
                m_bLocalMatrixDirty = true;
            }
        }

        public Matrix WorldMatrix
        {
            get 
            {
                if (m_bLocalMatrixDirty)
                {
                    m_bLocalMatrixDirty = false;
                    // Rotation is applied before translation, so the actor turns about its own
                    // Location and not about the world origin.
                    m_LocalMatrix = Matrix.CreateRotationZ(m_Rotation) * Matrix.CreateTranslation(m_Location.X, m_Location.Y, 0);
                }

                return m_LocalMatrix;
            }
        }

        public bool Flipped
        {
            get { return m_bFlipped; }
            set { m_bFlipped = value; }
        }

        public Vector2 Velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public Vector2 Impulse
        {
            get { return m_Impulse; }
            set { m_Impulse = value; }
        }

        public float Health
        {
            get { return m_fHealth; }
            set { m_fHealth = value; }
        }

        public Vector2 BSphereOrigin
        {
            get { return m_bSphereOrigin; }
            set { m_bSphereOrigin = value; }
        }

        public float BSphereRadius
        {
            get { return m_bSphereRadius; }
            set { m_bSphereRadius = value; }
        }

        public List<ActorPart> ActorParts
        {
            get { return m_Parts; }
        }

        public float CollisionHeight
        {
            get { return m_fCollisionHeight; }
        }

        public bool RemoveFromWorld
        {
            get { return m_bRemoveFromWorld; }
        }

        public bool OnFloor
        {
            get { return m_bOnFloor; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public bool HasForegroundDraw
        {
            get { return m_bForegroundDraw; }
        }

        public object DrawCoordinator
        {
            get { return m_DrawCoordinator; }
            set { m_DrawCoordinator = value; }
        }

        public bool MovingDown
        {
            get
            {
                // Includes the separate gravity speed, so an actor with both speeds at zero counts
                // as moving down.
                return m_Velocity.Y + m_fGravityVel >= 0;
            }
        }

        public bool NavigationEnabled
        {
            get { return m_bNavigationEnabled; }
            set { m_bNavigationEnabled = value; }
        }

        public void AddPart(ActorPart part)
        {
            m_Parts.Add(part);
            // Parts added here are updated, drawn, hit-tested and recoloured by this actor's
            // loops.
            part.Owner = this;
        }

        public virtual void Update(float fDeltaTime)
        {
            if (m_bNavigationEnabled)
            { 
                // Goes through the Location setter so the cached matrix is marked dirty.
                Location += (m_Velocity + m_Impulse) * fDeltaTime;

                // The impulse loses 2*dt of itself each frame. For example, dt 0.1 removes 20
                // percent. The Min clamps the factor at 1, so a frame of 0.5 seconds or more
                // zeroes the impulse instead of reversing its sign.
                m_Impulse -= m_Impulse * Math.Min(2f * fDeltaTime, 1f);

                if (!m_bJumping)
                {
                    float t = 0;
                    Vector2 p = Vector2.Zero;
                    // Probes a 64-unit segment that ends at the feet; t is the hit fraction along
                    // it, so t = 1 means the floor lies exactly at Location.
                    m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(Location - new Vector2(0, 64), Location, out t, out p);

                    if (!m_bOnFloor)
                    {
                        // The speed is updated before the position within the same frame.
                        m_fGravityVel += GravityAccel * fDeltaTime;
                        Location += new Vector2(0, m_fGravityVel * fDeltaTime);
                    }
                    else
                    {
                        // Moves by (t - 1)*64, truncated to whole units, which puts the feet on
                        // the floor. For example, t = 0.75 gives -16, a 16-unit lift.
                        Location += new Vector2(0, (int)((t - 1) * 64f));
                        m_fGravityVel = 0;
                    }

                    // Reset so the next jump's cosine curve starts at full force.
                    m_fJumpTime = 0;
                }
                else
                {
                    m_fJumpTime += fDeltaTime;

                    // Rises at cos(progress*pi/2)*force, where progress is m_fJumpTime/0.21
                    // clamped to 0..1. For example, at 0.105 s cos(pi/4) is about 0.707, which
                    // gives about 813 units per second.
                    m_Location -= new Vector2(0, (float)Math.Cos(MathHelper.Clamp(m_fJumpTime/0.21f, 0, 1) * Math.PI * 0.5f)) * m_fJumpForce*fDeltaTime;

                    m_bJumping = m_fJumpTime < 0.21f;

                    m_bOnFloor = false;
                    // Fall speed is held at zero, so the fall after the jump starts from rest.
                    m_fGravityVel = 0;
                }
            }

            // Runs after the movement, so parts see this frame's position.
            foreach (ActorPart part in m_Parts)
            {
                part.Update(fDeltaTime);
            }
        }

        public virtual void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (ActorPart part in m_Parts)
            {
                part.Draw(batch, ViewLocation);
            }
        }

        public virtual void ForegroundDraw(SpriteBatch batch, Vector2 ViewLocation)
        {
        }

        public void DrawDebug(Vector2 ViewLocation)
        {
            Matrix World = WorldMatrix;
            // The matrix translation equals Location; subtracting the view offset turns it into
            // screen coordinates.
            Vector2 WorldLocation = new Vector2(World.Translation.X-ViewLocation.X, World.Translation.Y-ViewLocation.Y);

            Game1.Instance.LineDrawer.AddLine(WorldLocation-new Vector2(0,10), WorldLocation+new Vector2(0,10), Color.Red);
            Game1.Instance.LineDrawer.AddLine(WorldLocation-new Vector2(10,0), WorldLocation+new Vector2(10,0), Color.Red);
            Game1.Instance.LineDrawer.AddLine(WorldLocation, WorldLocation - new Vector2(0,CollisionHeight), Color.Yellow);

            if (m_bSphereRadius > 0)
            {
                float StartAngle = 0;
                // The circle is drawn as 16 chords, each spanning 2*pi/16 radians.
                float AngleStep = MathHelper.TwoPi / 16;

                Vector2 Origin = WorldLocation + BSphereOrigin;

                for (int i = 0; i < 16; ++i)
                {
                    Vector2 p1 = new Vector2((float)Math.Cos(StartAngle), (float)Math.Sin(StartAngle)) * BSphereRadius;
                    Vector2 p2 = new Vector2((float)Math.Cos(StartAngle + AngleStep), (float)Math.Sin(StartAngle + AngleStep)) * BSphereRadius;

                    Game1.Instance.LineDrawer.AddLine(Origin + p1, Origin + p2, Color.Blue);

                    StartAngle += AngleStep;
                }
            }

            foreach (ActorPart part in m_Parts)
            {
                part.DebugDraw(ViewLocation);
            }
        }

        /// <summary>
        /// Returns the hit part whose own test reports the smallest t, with that hit's t and p.
        /// Returns null with t and p at zero when no part is hit. On a tie the earlier part is kept
        /// because the comparison is strict.
        /// </summary>
        public ActorPart SegmentIntersection(Vector2 a, Vector2 b, out float t, out Vector2 p)
        {
            t = 0;
            p = Vector2.Zero;

            ActorPart ActorHit = null;

            foreach (ActorPart part in m_Parts)
            {
                float TempT = 0;
                Vector2 TempP = Vector2.Zero;

                ActorPart ThisHit = part.SegmentIntersection(a, b, out TempT, out TempP);

                if (ThisHit != null)
                {
                    // The null check lets the first hit win even though t starts at 0.
                    if (ActorHit == null || TempT < t)
                    {
                        t = TempT;
                        p = TempP;
                        ActorHit = ThisHit;
                    }
                }
            }

            return ActorHit;
        }

        public virtual void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            // Damage is the part's DamagePerHit times the multiplier; health may go below zero,
            // and nothing here reacts to that.
            m_fHealth -= part.DamagePerHit * fDamageMultiplier;
        }

        public virtual void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
        }

        public void ResetGravity()
        {
            // Clears only the fall speed; m_Velocity and m_Impulse keep their values.
            m_fGravityVel = 0;
        }

        public void SetPartsColor(Color color)
        {
            foreach (ActorPart part in m_Parts)
            {
                // Recursive, so child parts change colour too.
                part.ChangeColorRecursive(color);
            }
        }

        public virtual void StopSounds()
        {
        }
    }
}
