/*
 * A throwable obstacle actor. While it is not held, each Update casts short rays along its
 * velocity against blocks and zombies or humans, and stops horizontal motion on a hit. It then
 * applies friction and gravity and sweeps for the floor between the previous and the current
 * position, to either bounce or settle. SetGrabbed suspends that physics, and Launch resumes it
 * with a new velocity. TakeDamage lowers Health by a global multiplier and starts a short red
 * flash and swell, which Update fades out. Draw adds a health bar under the sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// Actor used to block zombies.  Also the player can toss it around.
    /// </summary>
    public class Barricade : Actor
    {
        /// <summary>
        /// Seconds left of the hit flash. TakeDamage sets it to 0.25 and Update counts it down,
        /// even while the barricade is grabbed.
        /// </summary>
        protected float m_fDamageTime = 0.0f;

        protected ActorPart m_Barricade;
        protected bool m_bGrabbed;
        /// <summary>
        /// Floor state from the previous Update, so the landing sound plays only on the frame the
        /// barricade becomes grounded.
        /// </summary>
        protected bool m_bOldOnFloor;

        /// <summary>
        /// Position at the end of the last Update, or at launch. The floor sweep runs from here to
        /// the new location, so a fast fall in one frame still meets the floor.
        /// </summary>
        protected Vector2 m_OldLocation;

        #region Accessors

        public bool IsGrabbed 
        {
            get
            {
                return m_bGrabbed;
            }
        }

        public ActorPart BarricadePart
        {
            get 
            {
                return m_Barricade;
            }
        }

        #endregion

        #region Creation, Destruction

        public Barricade()
            : base()
        {
            m_Barricade = new ActorPart();
            m_Barricade.Texture = Game1.MiscTextures[0];
            m_Barricade.SourceRectangle = new Rectangle(0, 0, 40, 55);
            // The pivot sits at the bottom center of the 40x55 sprite, so Location is the point
            // that rests on the floor.
            m_Barricade.Pivot = new Vector2(20, 55);
            m_Barricade.Location = new Vector2(0, 0);
            AddPart(m_Barricade);
        }

        public override void Update(float fDeltaTime)
        {
            if (!m_bGrabbed)
            { 
                Actor HitActor;
                float fImpactCoefficient;
                Vector2 ImpactPosition;

                // Rays start 32 units above the base.
                Vector2 RayOrigin = Location - new Vector2(0, 32);
                Vector2 Vel = Velocity;
                Vel.Normalize();
                // The block ray spans 32 units on each side of the origin. The zombie/human ray
                // reaches 64 behind and 32 ahead, and the || skips it when a block was already
                // hit. Either hit zeroes X velocity but keeps Y.
                bool bActorHit = Game1.Instance.CurrentGameLevel.BlockIntersection(this, RayOrigin - Vel * 32, RayOrigin + Vel * 32, out fImpactCoefficient, out ImpactPosition, out HitActor);
                bActorHit = bActorHit || Game1.Instance.CurrentGameLevel.ZombieHumanIntersection(this, RayOrigin - Vel * 64, RayOrigin + Vel * 32, out fImpactCoefficient, out ImpactPosition, out HitActor);
                if (bActorHit)
                {
                    Velocity = new Vector2(0, Velocity.Y);
                }

                Location += m_Velocity * fDeltaTime;
                // Each frame removes a fDeltaTime share of X speed; at 0.016 s that is 1.6%. The
                // clamp makes a frame of a second or longer stop it outright instead of reversing
                // it.
                m_Velocity.X -= m_Velocity.X * MathHelper.Clamp(fDeltaTime, 0.0f, 1.0f);
                if (!m_bOnFloor)
                {
                    m_fGravityVel += GravityAccel * fDeltaTime;
                    Location += new Vector2(0, m_fGravityVel * fDeltaTime);
                }

                // The floor is tested only while the combined vertical speed is zero or downward.
                // Moving upward always clears the grounded flag.
                if ((m_Velocity.Y + m_fGravityVel) >= 0)
                {
                    float ImpactCoefficient = 0;
                    Vector2 FloorLocation = Vector2.Zero;
                    // The sweep starts 16 units above the old location, so a barricade lying on
                    // the floor still registers a crossing.
                    if (Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(
                            m_OldLocation - new Vector2(0, 16), Location, out ImpactCoefficient, out FloorLocation))
                    {
                        if (!m_bOnFloor)
                        {
                            // Half the downward speed comes back upward. Falling at 200 gives
                            // -100, which is below -32, so it bounces up at 100 with gravity
                            // reset. Falling at 50 gives -25, so it settles instead.
                            float fBounce = -(m_Velocity.Y + m_fGravityVel) * 0.5f;
                            if (fBounce < -32.0f)
                            {
                                m_fGravityVel = 0.0f;
                                m_Velocity.Y = fBounce;
                                Game1.Instance.Audio.PlayCue("BarricadeBounce");
                            }
                            else
                            {
                                m_bOnFloor = true;
                            }
                        }
                    }
                    else
                    {
                        // With no crossing, a 3-unit probe around the current location keeps it
                        // grounded and supplies FloorLocation.
                        m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(
                            Location - new Vector2(0, 2), Location + new Vector2(0, 1), out ImpactCoefficient, out FloorLocation);
                    }

                    // Snaps onto the contact point and clears all motion, so a resting barricade
                    // does not drift.
                    if (m_bOnFloor)
                    {
                        Location = FloorLocation;
                        m_fGravityVel = 0;
                        m_Velocity = Vector2.Zero;
                    }
                }
                else
                {
                    m_bOnFloor = false;
                }

                // Parts animate only while the barricade is not held.
                foreach (ActorPart Part in m_Parts)
                {
                    Part.Update(fDeltaTime);
                }

                if (m_bOnFloor && !m_bOldOnFloor)
                {
                    Game1.Instance.Audio.PlayCue("BarricadeBounce");
                }
            }

            #region Handle Damage Time
            if (m_fDamageTime > 0.0f)
            {
                m_fDamageTime -= fDeltaTime;
                if (m_fDamageTime <= 0.0f)
                {
                    // Restores white and normal scale while keeping the current alpha.
                    m_Barricade.Color = MathUtils.CreateColor(Color.White, m_Barricade.Color.A);
                    m_Barricade.Scale = Vector2.One;
                }
                else
                {
                    // fPercent falls from 1 to 0 over the 0.25 s. At 0.125 s left, the color is
                    // halfway between white and red and the scale is 1.05.
                    float fPercent = MathHelper.Clamp(m_fDamageTime / 0.25f, 0.0f, 1.0f);
                    Vector3 Final = Vector3.Lerp(Color.White.ToVector3(), Color.Red.ToVector3(), fPercent);
                    m_Barricade.Color = new Color(Final.X, Final.Y, Final.Z, m_Barricade.Color.ToVector4().W);
                    m_Barricade.Scale = Vector2.One + new Vector2(0.1f, 0.1f) * fPercent;
                }
            }
            #endregion

            m_OldLocation = Location;
            m_bOldOnFloor = m_bOnFloor;
        }
        #endregion

        #region Implement Abstract Actor Methods
        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            base.Draw(batch, ViewLocation);

            // The bar width is Health on a 0–100 scale, and it turns red at 25 or below.
            Game1.Instance.DrawProgressBar(
                Location - ViewLocation + new Vector2(0, 4),
                Health / 100.0f,
                (Health > 25.0f) ? new Color(0, 200, 0) : new Color(200, 0, 0),
                batch);
        }

        public void TakeDamage(float damage)
        {
            // Hits on a destroyed barricade are ignored, so the destroy cue and effects fire once.
            if (Health > 0.0f)
            {
                Health -= (damage * Game1.Instance.BarricadeStrengthMultiplier);
                m_fDamageTime = 0.25f;
                Game1.Instance.Audio.PlayCue("BarricadeHit");

                if (Health <= 0.0f)
                {
                    Game1.Instance.Audio.PlayCue("BarricadeDestroy");
                    Game1.Instance.CurrentGameLevel.AddEffect(new SmokeEffect(Location));
                    Game1.Instance.CurrentGameLevel.AddEffect(new StoneExplosion(Location, 30));
                }
            }
        }

        public void SetGrabbed(Actor actor)
        {
            // The actor argument is not stored; only the flag is set.
            m_bGrabbed = true;
        }

        public void Launch(Vector2 velocity)
        {
            // m_OldLocation already tracks Location each frame while held. Setting it here makes
            // the first sweep after release start at the release point.
            m_OldLocation = Location;

            m_bGrabbed = false;
            m_fGravityVel = 0;
            m_Velocity = velocity;
        }
        #endregion
    }
}
