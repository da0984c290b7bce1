/*
 * Short-lived visual effects and a heavy zombie enemy that spawns them. SmokeBigEffect, FlyingArm
 * and BloodExplosion each advance their own state in Update, return false once finished, and draw
 * relative to the view location in Draw. ZombieHeavy builds a hopping body from sprite parts and
 * animates its head, body, arms and shoes procedurally every frame. It reacts to bullets and
 * radial blasts by swapping to a damaged head sprite, adding blood splatter and explosion effects,
 * and either dying or being gibbed.
 */
using System;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    /// <summary>
    /// A burst of 75 smoke puffs that spread outward, slow down, grow and fade; the effect ends
    /// once the last puff has faded.
    /// </summary>
    public class SmokeBigEffect : FXEffect
    {
        /// <summary>
        /// Per-puff state; as a class it is a reference type, so Update changes the stored
        /// instances in place.
        /// </summary>
        public class TParticle
        {
            public float                lifeTime;
            public Vector2              location;
            public Vector2              velocity;
            public Color                color;
            public float                scale;
            public float                rotation;
        }

        protected float                 m_fLifeTime;
        protected Vector2               m_location;
        protected Microsoft.Xna.Framework.Rectangle m_SrcRectangle;
        protected System.Collections.Generic.List<TParticle> m_Particles;

        public SmokeBigEffect(Vector2 location)
        {
            m_location              = location;
            m_SrcRectangle          = new Microsoft.Xna.Framework.Rectangle(504, 0, 109, 93);
            m_Particles             = new System.Collections.Generic.List<TParticle>();

            // Each puff gets a random direction, a speed between 125 and 275, a start point up to
            // 96 units out along that direction, and an initial rotation equal to that angle.
            float fSpeed            = 125;
            float fSpeedRand        = 150;
            float fPositionRandRadius = 96f;
            for (int i = 0; i < 75; i++)
            {
                TParticle particle  = new TParticle();
                particle.lifeTime   = 0;
                particle.color      = Color.White;
                particle.scale      = 0.5f;

                float fAngle        = (float)Game1.Instance.Rand.NextDouble() * 2 * (float)Math.PI;
                Vector2 dir         = new Vector2((float)Math.Cos(fAngle), (float)Math.Sin(fAngle));

                particle.velocity   = dir * (fSpeed + (float)Game1.Instance.Rand.NextDouble() * fSpeedRand);
                particle.location   = m_location + dir * (float)Game1.Instance.Rand.NextDouble() * fPositionRandRadius;
                particle.rotation   = fAngle;

                m_Particles.Add(particle);
            }
        }

        public override bool Update(float fDeltaTime)
        {
            int i = 0;
            while (i < m_Particles.Count)
            {
                TParticle particle = m_Particles[i];
                // Remaining alpha is read back from the colour itself, so a puff that starts fully
                // opaque loses 0.5 per second and lives about 2 seconds.
                float fAux = particle.color.ToVector4().W;
                fAux -= fDeltaTime * 0.5f;
                if (fAux >= 0)
                {
                    particle.color = MathUtils.CreateColor(Color.White, fAux);
                    particle.lifeTime += fDeltaTime;
                    particle.location += particle.velocity * fDeltaTime;
                    particle.scale += fDeltaTime * 0.5f;
                    particle.rotation += 5f * fDeltaTime;
                    // Velocity loses 75% per second of elapsed time in small steps, which
                    // approximates exponential slowing; scale grows from 0.5 to about 1.5 over a
                    // puff's life.
                    particle.velocity -= particle.velocity * fDeltaTime * 0.75f;
                    i++;
                }
                else
                {
                    // The index is not advanced after removal, because the next puff shifts into
                    // slot i.
                    m_Particles.RemoveAt(i);
                }
            }
            // True while any puff remains; false once all of them have faded.
            return m_Particles.Count > 0;
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (TParticle part in m_Particles)
            {
                Vector2 loc = part.location - ViewLocation;
                // The origin is the sprite centre (54, 46 after halving 109 by 93), so rotation
                // and scale pivot around the puff's location.
                batch.Draw(Game1.MiscTextures[0], loc, m_SrcRectangle, part.color, part.rotation, new Vector2(m_SrcRectangle.Width >> 1, m_SrcRectangle.Height >> 1), part.scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
        }
    }

    /// <summary>
    /// A detached limb sprite that tumbles under gravity for 5 seconds, optionally leaving a trail
    /// of blood bursts.
    /// </summary>
    public class FlyingArm : FXEffect
    {
        protected bool              m_bWithBlood;
        protected float             m_fLifeTime;
        protected Vector2           m_location;
        protected Vector2           m_velocity;
        protected float             m_fRotation;
        protected Vector2           m_pivot;
        protected Microsoft.Xna.Framework.Graphics.Texture2D m_Texture;
        protected Microsoft.Xna.Framework.Rectangle m_SrcRectangle;
        protected float             m_fBloodTime;

        public FlyingArm(Vector2 location, Vector2 velocity, Vector2 pivot, Microsoft.Xna.Framework.Rectangle srcRect, Microsoft.Xna.Framework.Graphics.Texture2D texture, bool bWithBlood)
        {
            m_location              = location;
            // Starts at a random orientation; Update then spins it at 12 radians per second.
            m_fRotation             = (float)Game1.Instance.Rand.NextDouble() * (float)Math.PI*2;
            m_velocity              = velocity;
            m_pivot                 = pivot;
            m_Texture               = texture;
            m_fLifeTime             = 0;
            m_SrcRectangle          = srcRect;
            m_bWithBlood            = bWithBlood;
        }
    
        public override bool Update(float fDeltaTime)
        {
            // Gravity here is 1500 * 0.25 = 375 units per second squared, with positive Y pointing
            // down as in the other effects.
            m_velocity += new Vector2(0, 1500) * fDeltaTime*0.25f;
            m_location += m_velocity * fDeltaTime;
            m_fRotation += fDeltaTime * 12;
            m_fLifeTime += fDeltaTime;

            if (m_bWithBlood)
            {
                // m_fBloodTime starts at zero, so the first Update spawns a burst at once and then
                // one every 0.15 s, about 34 over the 5-second life.
                m_fBloodTime -= fDeltaTime;
                if (m_fBloodTime <= 0)
                {
                    m_fBloodTime = 0.15f;
                    Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(m_location, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));
                }
            }

            return m_fLifeTime < 5;
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch batch, Vector2 ViewLocation)
        {
            Vector2 loc = m_location - ViewLocation;
            // m_pivot is both the rotation centre and the point drawn at the limb's location.
            batch.Draw(m_Texture, loc, m_SrcRectangle, Color.White, m_fRotation, m_pivot, 1.0f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
        }
    }

    /// <summary>
    /// Two jets of 25 droplets each, thrown in a narrow fan and pulled down by gravity, which fade
    /// out before the effect ends.
    /// </summary>
    public class BloodExplosion : FXEffect
    {
        public class TBloodParticle
        {
            public float                lifeTime;
            public Vector2              location;
            public Vector2              velocity;
            public Color                color;
            public float                scale;
        }

        protected float                 m_fLifeTime;
        protected Vector2               m_location;
        protected Microsoft.Xna.Framework.Rectangle m_SrcRectangle;
        protected System.Collections.Generic.List<TBloodParticle> m_Particles;

        public BloodExplosion(Vector2 location, Color color1, Color color2)
        {
            m_location              = location;
            m_fLifeTime             = 0;
            m_SrcRectangle          = new Microsoft.Xna.Framework.Rectangle(0, 254, 9, 9);
            m_Particles             = new System.Collections.Generic.List<TBloodParticle>();

            float fSpeed            = 48;
            float fSpeedRand        = 200;
            // Both batches share one base angle, so all 50 droplets travel within the same narrow
            // cone.
            float fBaseAngle        = (float)Game1.Instance.Rand.NextDouble() * 2 * (float)Math.PI;


            for (int i = 0; i < 25; i++)
            {
                TBloodParticle particle = new TBloodParticle();
                particle.lifeTime   = 0;
                particle.color      = color1;
                particle.scale      = 0.5f + 0.5f * (float)Game1.Instance.Rand.NextDouble();

                float fAngleRandRange = (float)Math.PI / 20;
                // fAngle falls in [base - π/10, base], an 18-degree fan on one side of the base
                // angle; speeds range from 48 to 248.
                float fAngle = fBaseAngle - (float)Game1.Instance.Rand.NextDouble() * 2 * fAngleRandRange;
                Vector2 dir         = new Vector2((float)Math.Cos(fAngle), (float)Math.Sin(fAngle));

                particle.velocity   = dir * (fSpeed + (float)Game1.Instance.Rand.NextDouble() * fSpeedRand);
                // The first batch starts up to 15 units out along its direction and the second up
                // to 5, so color2 droplets cluster nearer the centre.
                particle.location   = m_location + dir * (float)Game1.Instance.Rand.NextDouble() * 15;

                m_Particles.Add(particle);
            }

            for (int i = 0; i < 25; i++)
            {
                TBloodParticle particle = new TBloodParticle();
                particle.lifeTime = 0;
                particle.color = color2;
                particle.scale = 0.5f + 0.5f * (float)Game1.Instance.Rand.NextDouble();

                float fAngleRandRange = (float)Math.PI / 20;
                float fAngle = fBaseAngle - (float)Game1.Instance.Rand.NextDouble() * 2 * fAngleRandRange;
                Vector2 dir = new Vector2((float)Math.Cos(fAngle), (float)Math.Sin(fAngle));

                particle.velocity = dir * (fSpeed + (float)Game1.Instance.Rand.NextDouble() * fSpeedRand);
                particle.location = m_location + dir * (float)Game1.Instance.Rand.NextDouble() * 5;

                m_Particles.Add(particle);
            }
        }
    
        public override bool Update(float fDeltaTime)
        {
            m_fLifeTime += fDeltaTime;

            foreach (TBloodParticle particle in m_Particles)
            {
                particle.lifeTime += fDeltaTime;
                // Droplets accelerate downward at 200 units per second squared; none is removed on
                // its own, and the whole effect ends at 0.8 s.
                particle.velocity += new Vector2(0, 200) * fDeltaTime;
                particle.location += particle.velocity * fDeltaTime;
            }

            return m_fLifeTime < 0.8f;
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch batch, Vector2 ViewLocation)
        {
            // Alpha falls linearly to zero at 0.7 s (e.g. 0.5 at 0.35 s), so droplets are already
            // invisible for the last 0.1 s before Update returns false.
            float fAlpha = 1 - MathHelper.Clamp(m_fLifeTime / 0.7f, 0, 1);

            foreach (TBloodParticle part in m_Particles)
            {
                Vector2 loc = part.location - ViewLocation;
                // With a zero origin, droplets scale from the top-left corner of the 9-pixel
                // square, at between 0.5x and 1x.
                batch.Draw(Game1.MiscTextures[0], loc, m_SrcRectangle, MathUtils.CreateColor(part.color, fAlpha), 0.0f, Vector2.Zero, part.scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
        }
    }

    /// <summary>
    /// A heavy zombie with a reward of 20 that hops again each time it lands while alive, built
    /// from parts of zombie template texture 5.
    /// </summary>
    public class ZombieHeavy : Zombie
    {
        protected ActorPart     m_Head;
        public ActorPart        m_Body;
        public ActorPart        m_LeftArm;
        public ActorPart        m_RightArm;
        protected ActorPart     m_LeftShoe;
        protected ActorPart     m_RightShoe;

        protected float         m_fHeadSinOffset;
        protected float         m_fBodySinOffset;
        protected float         m_fShoeSinOffset;
        protected float         m_fPrevBodyOffset;

        protected float         m_fDamageHeadTime;

        /// <summary>
        /// Parallel lists indexed by the same m_HeadIdx: entry i of m_DamageHeads is the hit
        /// version of entry i of m_Heads, so both must keep the same length.
        /// </summary>
        protected System.Collections.Generic.List<Rectangle> m_Heads;
        protected System.Collections.Generic.List<Rectangle> m_DamageHeads;

        protected int           m_HeadIdx;
        /// <summary>
        /// Shared by all instances: each new zombie takes the next of the four heads in turn,
        /// wrapping through the modulo below.
        /// </summary>
        static int              m_LastHeadIdx;

        public ZombieHeavy() : base()
        {
            m_moneyReward       = 20;
            m_fCollisionHeight  = 64 * 1.5f;
            m_bSphereOrigin     = new Vector2(0, -64 * 0.75f);
            m_bSphereRadius     = 64 * 0.875f;

            m_Heads             = new System.Collections.Generic.List<Rectangle>();
            m_Heads.Add(new Rectangle(0, 0, 123, 103));
            m_Heads.Add(new Rectangle(126, 0, 123, 103));
            m_Heads.Add(new Rectangle(252, 0, 123, 103));
            m_Heads.Add(new Rectangle(379, 0, 123, 103));
            m_DamageHeads       = new System.Collections.Generic.List<Rectangle>();
            m_DamageHeads.Add(new Rectangle(126, 105, 123, 103));
            m_DamageHeads.Add(new Rectangle(252, 105, 123, 103));
            m_DamageHeads.Add(new Rectangle(377, 105, 123, 103));
            m_DamageHeads.Add(new Rectangle(126, 209, 123, 103));
            m_HeadIdx           = m_LastHeadIdx;
            m_LastHeadIdx++;
            m_LastHeadIdx       %= m_Heads.Count;

            int idx = 5;

            m_RightShoe             = new ActorPart();
            m_RightShoe.Texture     = Game1.ZombieTemplates[idx];
            m_RightShoe.SourceRectangle = new Rectangle(30, 184, 27, 15);
            m_RightShoe.Pivot       = new Vector2(15, 2);
            m_RightShoe.Location    = new Vector2(-14, -13);
            AddPart(m_RightShoe);

            m_RightArm              = new ActorPart();
            m_RightArm.Texture      = Game1.ZombieTemplates[idx];
            m_RightArm.SourceRectangle = new Rectangle(0, 239, 72, 29);
            m_RightArm.Pivot        = new Vector2(62, 13);
            m_RightArm.Location     = new Vector2(-6, -48);
            AddPart(m_RightArm);

            m_Body                  = new ActorPart();
            m_Body.Texture          = Game1.ZombieTemplates[idx];
            m_Body.SourceRectangle  = new Rectangle(0, 115, 56, 58);
            m_Body.Pivot            = new Vector2(21, 38);
            m_Body.Location         = new Vector2(0, -25);
            // Hit rectangles are placed relative to each part's pivot; the body and the head both
            // set DamagePerHit to 10.
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X, (int)m_Body.Pivot.Y - 8, 56, 45));
            m_Body.DamagePerHit = 10;
            AddPart(m_Body);

            m_Head                  = new ActorPart();
            m_Head.Texture          = Game1.ZombieTemplates[idx];
            m_Head.SourceRectangle  = m_Heads[m_HeadIdx];
            m_Head.Pivot            = new Vector2(64, 91);
            m_Head.Location         = new Vector2(5, -30);
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 20, 64, 64));
            m_Head.DamagePerHit     = 10;
            // The head and the left arm are attached as children of the body, while the shoes and
            // the right arm are added to the actor directly.
            m_Body.AddChildPart(m_Head);

            m_LeftArm               = new ActorPart();
            m_LeftArm.Texture       = Game1.ZombieTemplates[idx];
            m_LeftArm.SourceRectangle = new Rectangle(0, 209, 72, 29);
            m_LeftArm.Pivot         = new Vector2(62, 13);
            m_LeftArm.Location      = new Vector2(22, -15);
            m_Body.AddChildPart(m_LeftArm);

            m_LeftShoe              = new ActorPart();
            m_LeftShoe.Texture      = Game1.ZombieTemplates[idx];
            m_LeftShoe.SourceRectangle = new Rectangle(0, 184, 27, 15);
            m_LeftShoe.Pivot        = new Vector2(15, 2);
            m_LeftShoe.Location     = new Vector2(20, -20);
            AddPart(m_LeftShoe);

            // Random phases keep several zombies from swaying in step.
            m_fHeadSinOffset        = (float)(Game1.Instance.Rand.NextDouble() * 5);
            m_fBodySinOffset        = (float)(Game1.Instance.Rand.NextDouble() * 5);

            m_fDamageHeadTime       = 0;
            m_fJumpForce            = 850;
        }

        public override void Update(float fDeltaTime)
        {
            // Once health is gone the local time step is zeroed, freezing the procedural
            // animation, but base.Update still receives the real step through fDeltaTimeFinal.
            float fDeltaTimeFinal   = fDeltaTime;

            if (Health <= 0)
                fDeltaTime = 0;
        
            m_fHeadSinOffset        += fDeltaTime*8;
            // The head swings ±0.5 rad with its phase advancing at 8 per second; the body swings
            // ±0.25 rad at 4.
            m_Head.Rotation         = (float)Math.Sin(m_fHeadSinOffset) * 0.5f;

            m_fBodySinOffset        += fDeltaTime * 4;
            m_Body.Rotation         = (float)Math.Sin(m_fBodySinOffset) * 0.25f;

            // The arms ease toward -90° while jumping and toward 45° otherwise; at 60 frames per
            // second each frame closes about 6.7% of the gap.
            float fAngle           = m_bJumping ? MathHelper.ToRadians(-90) : MathHelper.ToRadians(45);
            m_RightArm.Rotation     = MathHelper.Lerp(m_RightArm.Rotation, fAngle, fDeltaTime*4);
            m_LeftArm.Rotation      = MathHelper.Lerp(m_LeftArm.Rotation, fAngle, fDeltaTime*4);

            m_fShoeSinOffset        += fDeltaTime*10;
            // Each shoe follows a circle of radius 6; Y is clamped at -13, which flattens the
            // lower half of the circle onto the ground line, and the shoe tilts only while lifted.
            Vector2 offset          = new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6;
            m_LeftShoe.Location     = new Vector2(20 + offset.X,  Math.Min(-13 + offset.Y, -13));
            if (offset.Y <= 0)
                m_LeftShoe.Rotation = -offset.X * 0.05f;
            else
                m_LeftShoe.Rotation = 0;

            float fShoeAngle        = m_fShoeSinOffset + (float)Math.PI;
            // The right shoe runs half a cycle apart from the left, so one is lifted while the
            // other is planted.
            offset                  = new Vector2(-((float)Math.Cos(fShoeAngle)), (float)Math.Sin(fShoeAngle)) * 6;
            m_RightShoe.Location    = new Vector2(-10 + offset.X, Math.Min(-13 + offset.Y, -13));
            if (offset.Y <= 0)
                m_RightShoe.Rotation = -offset.X * 0.05f;
            else
                m_RightShoe.Rotation = 0;

            // Only the change since last frame is added, so the body bobs ±3 around its built
            // location at twice the step rate without drifting; this relies on m_fPrevBodyOffset
            // matching what was last added.
            float fBodyOffset       = (float)Math.Sin(m_fShoeSinOffset*2) * 3;
            m_Body.Location         += new Vector2(0, fBodyOffset - m_fPrevBodyOffset);
            m_fPrevBodyOffset       = fBodyOffset;

            // After a bullet hit sets the timer to 0.15, the damaged head shows until the timer
            // runs out and the normal head returns.
            if (m_fDamageHeadTime > 0)
            {
                m_fDamageHeadTime   -= fDeltaTime;
                if (m_fDamageHeadTime <= 0)
                    m_Head.SourceRectangle  = m_Heads[m_HeadIdx];
                else
                    m_Head.SourceRectangle  = m_DamageHeads[m_HeadIdx];
            }

            // Landing while alive starts another jump; the cue plays only when m_bJumping changes
            // from false to true.
            if (m_bOnFloor && Health > 0)
            {
                if (!m_bJumping)
                    Game1.Instance.Audio.PlayCue("ZombieBoing");
                m_bJumping          = true;
            }

            base.Update(fDeltaTimeFinal);
        }

        /// <summary>
        /// Damage and upward impulse scale with a factor that is 1 inside fCriticalDamageRadius and
        /// falls linearly to 0 at fDamageRadius; e.g. radii 50 and 150 at distance 100 give factor
        /// 0.5, which means 50 damage and an upward impulse of 400.
        /// </summary>
        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                Vector2 vDist = Location - center;
                float fDist = vDist.Length();
                vDist.Normalize();
                float factor = 1f;
                if (fDist > fCriticalDamageRadius)
                    factor = 1 - MathHelper.Clamp((fDist - fCriticalDamageRadius) / (fDamageRadius - fCriticalDamageRadius), 0, 1);

                m_Impulse           += new Vector2(0, -1) * 800 * factor;

                float damage        = 100 * factor;
                m_fHealth           -= damage;

                m_Head.DamageAngle  = 1.25f;
                m_Body.DamageAngle  = 0.5f;
                m_RightArm.DamageAngle = 1f;

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(Location - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f));

                // Inside the critical radius the zombie is gibbed and removed whatever its
                // remaining health; outside it, a lethal blast takes the state-1 death path
                // instead.
                if (factor >= 1.0f)
                {
                    Die();
                    m_bRemoveFromWorld = true;
                    AddExplosionGibs();

                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0, 8 + 8 * (float)Game1.Instance.Rand.NextDouble()), Game1.ZombieBloodSplatterColor));
                }
                else if (Health <= 0)
                {
                    GotoState(1);
                    Die();
                }
            }
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            if (Health > 0)
            {
                base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);

                if (part == m_Head)
                    m_Head.DamageAngle = 1.25f;
                else
                    m_Body.DamageAngle = 0.5f;

                // Starts the 0.15 s damaged-head display that Update counts down.
                m_fDamageHeadTime   = 0.15f;

                Game1.Instance.Audio.PlayBloodCue();
                Game1.Instance.Audio.PlayZombieHitCue();
                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f));
                Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));

                if (Health <= 0)
                {
                    GotoState(1);
                    // The death launch takes only the horizontal part of the impact direction;
                    // e.g. X = 1 gives a velocity of (300, 450).
                    Velocity            = new Vector2(impactDirection.X, 1.5f) * 300;
                    Die();
                }
            }
        }
    
        /// <summary>
        /// Reports ZombieHeavy rather than the base Zombie type.
        /// </summary>
        public override Type GetKillClass() {
            return typeof(ZombieHeavy);
        }
    }
}
