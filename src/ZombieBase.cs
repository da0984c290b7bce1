/*
 * A zombie built from six sprite parts. The torso carries the head and left arm as child parts,
 * while the right arm and both shoes attach to the actor. Each part sways on its own sine phase,
 * randomized at creation; the shoes trace circular steps half a cycle apart, and the torso bobs in
 * step with them. Bullet hits and radial blasts lower health, tilt parts, spawn blood, advance a
 * three-frame torso damage image and may knock off the left arm. A blast at full strength removes
 * the zombie and spawns gibs; otherwise zero health leads to state 1 and Die.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class ZombieBase : Zombie
    {
        protected ActorPart m_Head;
        protected ActorPart m_Body;
        protected ActorPart m_LeftArm;
        protected ActorPart m_RightArm;
        protected ActorPart m_LeftShoe;
        protected ActorPart m_RightShoe;

        /// <summary>
        /// Phases in radians for each part's sway; Update advances each at its own rate.
        /// </summary>
        protected float m_fHeadSinOffset = 0.0f;
        protected float m_fBodySinOffset = 0.0f;
        protected float m_fLeftArmSinOffset = 0.0f;
        protected float m_fRightArmSinOffset = 0.0f;
        protected float m_fShoeSinOffset = 0.0f;
        /// <summary>
        /// Bob last added to the torso's Y. It is subtracted next frame so the bob never
        /// accumulates into drift.
        /// </summary>
        protected float m_fPrevBodyOffset = 0.0f;

        protected int m_HeadFrame;
        protected float m_fHeadFrameTime;
        /// <summary>
        /// Head cycle frames 0, 1, 2, 1, stepping every 0.1 s.
        /// </summary>
        protected List<Rectangle> m_HeadFrames;

        /// <summary>
        /// Index into m_BodyDamageFrames. It can pass the last index, so lookups clamp it.
        /// </summary>
        protected int m_BodyDamageState;
        protected float m_fBodyDamage;
        protected List<Rectangle> m_BodyDamageFrames;

        /// <summary>
        /// Seconds left showing the hurt head image instead of the cycle frame.
        /// </summary>
        protected float m_fDamageHeadTime = 0.0f;
        protected Rectangle m_DamageHeadSrcRect;

        public ZombieBase()
            : base()
        {
            m_moneyReward = 10;

            m_fCollisionHeight = 86;
            m_bSphereOrigin = new Vector2(0, -48);
            m_bSphereRadius = 56;

            //Head Stuff
            m_HeadFrame = 0;
            m_HeadFrames = new List<Rectangle>();
            m_HeadFrames.Add(new Rectangle(0, 0, 67, 73));
            m_HeadFrames.Add(new Rectangle(67, 0, 67, 73));
            m_HeadFrames.Add(new Rectangle(134, 0, 67, 73));
            m_HeadFrames.Add(new Rectangle(67, 0, 67, 73));

            m_fBodyDamage = 0.0f;
            m_BodyDamageState = 0;
            m_BodyDamageFrames = new List<Rectangle>();
            m_BodyDamageFrames.Add(new Rectangle(0, 73, 61, 48));
            m_BodyDamageFrames.Add(new Rectangle(61, 73, 61, 48));
            m_BodyDamageFrames.Add(new Rectangle(122, 73, 61, 48));

            int TemplateIndex = 1;
            //Right Shoe
            m_RightShoe = new ActorPart();
            m_RightShoe.Texture = Game1.ZombieTemplates[TemplateIndex];
            m_RightShoe.SourceRectangle = new Rectangle(0, 152, 24, 13);
            m_RightShoe.Pivot = new Vector2(15, 1);
            m_RightShoe.Location = new Vector2(-18, -13);
            AddPart(m_RightShoe);

            //Right Arm
            m_RightArm = new ActorPart();
            m_RightArm.Texture = Game1.ZombieTemplates[TemplateIndex];
            m_RightArm.SourceRectangle = new Rectangle(0, 165, 55, 18);
            m_RightArm.Pivot = new Vector2(48, 5);
            m_RightArm.Location = new Vector2(-14, -39);
            AddPart(m_RightArm);

            //Torso
            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[TemplateIndex];
            // The torso starts on damage frame 0.
            m_Body.SourceRectangle = m_BodyDamageFrames[m_BodyDamageState];
            m_Body.Pivot = new Vector2(28, 36);
            m_Body.Location = new Vector2(0, -15);
            
            // The hit rectangle is placed relative to the pivot.
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X, (int)m_Body.Pivot.Y - 8, 56, 45));
            m_Body.DamagePerHit = 30;
            AddPart(m_Body);

            //Head
            m_Head = new ActorPart();
            m_Head.Texture = Game1.ZombieTemplates[TemplateIndex];
            m_Head.SourceRectangle = m_HeadFrames[m_HeadFrame];
            m_Head.Pivot = new Vector2(47, 47);
            m_Head.Location = new Vector2(2, -28);
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X - 12, (int)m_Head.Pivot.Y - 20, 58, 50));
            m_Head.DamagePerHit = 30;
            // The head and left arm are added to the torso part rather than to the actor.
            m_Body.AddChildPart(m_Head);

            //Left Arm
            m_LeftArm = new ActorPart();
            m_LeftArm.Texture = Game1.ZombieTemplates[TemplateIndex];
            m_LeftArm.SourceRectangle = new Rectangle(0, 121, 55, 18);
            m_LeftArm.Pivot = new Vector2(48, 5);
            m_LeftArm.Location = new Vector2(12, -14);
            m_Body.AddChildPart(m_LeftArm);

            //Left Shoe
            m_LeftShoe = new ActorPart();
            m_LeftShoe.Texture = Game1.ZombieTemplates[TemplateIndex];
            m_LeftShoe.SourceRectangle = new Rectangle(0, 139, 24, 13);
            m_LeftShoe.Pivot = new Vector2(15, 1);
            m_LeftShoe.Location = new Vector2(16, -13);
            AddPart(m_LeftShoe);

            // Each phase starts at a random value from 0 to 5 radians, so zombies sway out of
            // step.
            m_fHeadSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
            m_fBodySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
            m_fLeftArmSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
            m_fRightArmSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
            m_fShoeSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;

            m_fDamageHeadTime = 0.0f;
            m_DamageHeadSrcRect = new Rectangle(202, 0, 67, 73);
        }

        public override void Update(float fDeltaTime)
        {
            float fUnmodifiedDeltaTime = fDeltaTime;

            // Once dead, animation time is zero, which freezes every phase and timer below. The
            // base still receives the real delta.
            if (Health <= 0.0f)
            {
                fDeltaTime = 0.0f;
            }

            //Update head sin-based animation
            m_fHeadSinOffset += fDeltaTime * 8;
            // The head swings ±0.15 radians, the torso ±0.125 and the arms ±0.15, at rates of 8, 1
            // and 6.
            m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.15f;

            //Update body sin-based animation
            m_fBodySinOffset += fDeltaTime;
            m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.125f;

            //Update Left Arm sin-based animation
            m_fLeftArmSinOffset += fDeltaTime * 6;
            m_LeftArm.Rotation = (float)Math.Sin(m_fLeftArmSinOffset) * 0.15f;

            //Update Right Arm sin-based animation
            m_fRightArmSinOffset += fDeltaTime * 6;
            m_RightArm.Rotation = (float)Math.Sin(m_fRightArmSinOffset) * 0.15f;

            //Update Shoes sin-based animation
            m_fShoeSinOffset += fDeltaTime * 10;

            //Left Shoe
            Vector2 Offset = new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6;
            // The offset traces a circle of radius 6. Clamping Y to at most -13 means the shoe
            // only lifts and never sinks: when sin is positive, -13 + 6 = -7 is clamped back to
            // -13.
            m_LeftShoe.Location = new Vector2(19 + Offset.X, Math.Min(-13 + Offset.Y, -13));
            // The shoe tilts only while lifted, and it lies flat while planted.
            if (Offset.Y <= 0)
            {
                m_LeftShoe.Rotation = (-Offset.X) * 0.05f;
            }
            else
            {
                m_LeftShoe.Rotation = 0;
            }

            //Right Shoe
            float fRightShoeOffset = m_fShoeSinOffset + (float)Math.PI;
            // Adding π puts the right shoe half a cycle behind the left, so one is lifted while
            // the other is planted.
            Offset = new Vector2((float)-Math.Cos(fRightShoeOffset), (float)Math.Sin(fRightShoeOffset)) * 6;
            m_RightShoe.Location = new Vector2(-14 + Offset.X, Math.Min(-13 + Offset.Y, -13));
            if (Offset.Y <= 0)
            {
                m_RightShoe.Rotation = (-Offset.X) * 0.05f;
            }
            else
            {
                m_RightShoe.Rotation = 0;
            }

            //Update body Y 
            float fBob = (float)Math.Sin(m_fShoeSinOffset * 2) * 3.0f;
            // The bob runs at twice the step rate with amplitude 3. Only the change is applied:
            // going from 2 to -1 moves the torso by -3, so its base location is kept.
            m_Body.Location = m_Body.Location + new Vector2(0, fBob - m_fPrevBodyOffset);
            m_fPrevBodyOffset = fBob;

            //Update head zombie frames
            m_fHeadFrameTime += fDeltaTime;
            // Subtracting 0.1 keeps the leftover time, and at most one frame advances per Update.
            if (m_fHeadFrameTime >= 0.1f)
            {
                m_fHeadFrameTime -= 0.1f;
                m_HeadFrame = (m_HeadFrame + 1) % m_HeadFrames.Count;
            }

            if (m_fDamageHeadTime > 0)
            {
                m_Head.SourceRectangle = m_DamageHeadSrcRect;
                // This uses the frozen delta, so a hurt head that is active at death stays shown.
                m_fDamageHeadTime -= fDeltaTime;
            }
            else
            {
                m_Head.SourceRectangle = m_HeadFrames[m_HeadFrame];
            }

            base.Update(fUnmodifiedDeltaTime);
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            // Hits on a dead zombie are ignored.
            if (Health > 0.0f)
            {
                base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);
                // Head hits tilt only the head, while other hits tilt the torso and right arm. The
                // hurt head shows for 0.15 s either way.
                if (part == m_Head)
                {
                    m_Head.DamageAngle = 1.25f;
                }
                else
                {
                    m_Body.DamageAngle = 0.5f;
                    m_RightArm.DamageAngle = 1.0f;
                }
                m_fDamageHeadTime = 0.15f;

                // The torso image damage is the part's DamagePerHit times the multiplier, for
                // example 30 at 1.0.
                ApplyBodyDamage(fDamageMultiplier * part.DamagePerHit, impactDirection);

                Game1.Instance.Audio.PlayBloodCue();
                Game1.Instance.Audio.PlayZombieHitCue();

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(
                    new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f));

                Game1.Instance.CurrentGameLevel.AddEffect(
                    new BloodExplosion(impactLocation, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));

                if (Health <= 0)
                {
                    //Go to death state
                    GotoState(1);
                    // Knockback keeps the impact's horizontal direction and a fixed vertical 1.5,
                    // both scaled by 300.
                    Velocity = new Vector2(impactDirection.X, 1.5f) * 300.0f;
                    Die();
                }
            }
        }

        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0.0f)
            {
                Vector2 Dir = (Location - center);

                float fDist = Dir.Length();
                Dir.Normalize();

                float fDamageMult = 1.0f;
                if (fDist > fCriticalDamageRadius)
                {
                    // Damage falls off linearly between the two radii. With a critical radius of
                    // 50, an outer radius of 150 and a distance of 100, the multiplier is 0.5,
                    // giving 50 damage and a 400 upward impulse.
                    fDamageMult = 1.0f - 
                        MathHelper.Clamp((fDist - fCriticalDamageRadius) / (fDamageRadius - fCriticalDamageRadius), 0.0f, 1.0f);
                }

                // The impulse always points straight up (negative Y), whatever the blast
                // direction.
                m_Impulse += new Vector2(0f, -1.0f) * 800.0f * fDamageMult;
                float fDamage = 100 * fDamageMult;
                m_fHealth -= fDamage;
                m_Head.DamageAngle = 1.25f;
                m_Body.DamageAngle = 0.5f;
                m_RightArm.DamageAngle = 1.0f;

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(
                    new BloodSplatter(Location - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f));

                ApplyBodyDamage(fDamage, Dir);

                // A multiplier of 1 occurs only within the critical radius. It deals the full 100
                // damage and gibs the zombie, removing it from the world regardless of remaining
                // health.
                if (fDamageMult >= 1.0f)
                {
                    Die();
                    m_bRemoveFromWorld = true;
                    AddExplosionGibs();
                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(
                        new BigBloodSplatter(Location - new Vector2(0, 8 + 8 * (float)Game1.Instance.Rand.NextDouble()), Game1.ZombieBloodSplatterColor));
                }
                else if (Health <= 0.0f)
                {
                    GotoState(1);
                    Die();
                }
            }
        }

        private void ApplyBodyDamage(float fDamage, Vector2 impactDirection)
        {
            // Damage accumulates, and the state is floor(3 × damage / 100). For example, 30 gives
            // state 0, 40 gives 1, 70 gives 2, and 100 or more gives 3 or above, which the lookup
            // clamps to the last frame.
            m_fBodyDamage += fDamage;
            float fPercentDamaged = m_fBodyDamage / 100.0f;
            int NewDamageState = (int)((float)m_BodyDamageFrames.Count * fPercentDamaged);

            if (NewDamageState != m_BodyDamageState)
            {
                m_BodyDamageState = NewDamageState;
                m_Body.SourceRectangle = m_BodyDamageFrames[Math.Min(m_BodyDamageState, m_BodyDamageFrames.Count - 1)];

                // The arm can fly off only on an update that lands exactly on state 1, with a 25%
                // chance. Damage that jumps straight from state 0 to 2 skips it.
                if (m_BodyDamageState == 1 && Game1.Instance.Rand.NextDouble() <= 0.25f)
                {
                    Vector2 Offset = new Vector2(32, 6);
                    Game1.Instance.CurrentGameLevel.AddEffect(
                        new FlyingArm(
                            m_LeftArm.LocalToWorld(Offset),
                            impactDirection * 300.0f, 
                            Offset, 
                            m_LeftArm.SourceRectangle,
                            m_LeftArm.Texture,
                            true));

                    // The left arm switches to another region of the template texture, next to its
                    // original rectangle.
                    m_LeftArm.SourceRectangle = new Rectangle(55, 121, 55, 18);
                }
            }
        }

        public override System.Type GetKillClass()
        {
            // Returns ZombieBase's own type, also for subclasses that do not override it.
            return typeof(ZombieBase);
        }
    }
}
