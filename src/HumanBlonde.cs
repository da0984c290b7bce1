/*
 * Concrete human made of six sprite parts from spritesheet 7 of the zombie templates. The right
 * arm, the body and both shoes are top-level parts; the head and left arm are children of the
 * body. Update moves the parts with phase-shifted sine waves before the base Human update. Once
 * health is 0 it freezes that animation, but it still passes the real delta to movement. Bullet
 * and blast damage lower health, tilt parts through DamageAngle and spawn blood. A death switches
 * to state 1 and calls Die. A full-strength blast removes the human and throws gibs instead.
 */
#region Using statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

/*
 * HumanBlonde
 *
 * Female human 01: Blond.
 */

namespace ZombieP
{
    public class HumanBlonde : Human
    {
        protected ActorPart m_Head;
        protected ActorPart m_Body;
        protected ActorPart m_LeftArm;
        protected ActorPart m_RightArm;
        protected ActorPart m_LeftShoe;
        protected ActorPart m_RightShoe;

        protected float m_fHeadSinOffset = 0;
        protected float m_fBodySinOffset = 0;
        protected float m_fShoeSinOffset = 0;
        protected float m_fPrevBodyOffset = 0;
        protected float m_fLeftArmSinOffset = 0;
        protected float m_fRightArmSinOffset = 0;

        protected bool m_bPlayLandSound = false;

        public HumanBlonde()
        {
            // The 48-radius circle is centred 48 above the feet, so it spans the 96-unit collision
            // height.
            m_fCollisionHeight = 96;
            m_bSphereOrigin = new Vector2(0, -48);
            m_bSphereRadius = 48;

            int Spritesheet = 7;

            // AddPart order sets the order of m_Parts, which Actor's update and draw loops follow,
            // so this shoe comes first.
            m_RightShoe = new ActorPart();
            m_RightShoe.Texture = Game1.ZombieTemplates[Spritesheet];
            m_RightShoe.SourceRectangle = new Rectangle(28, 139, 26, 16);
            m_RightShoe.Pivot = new Vector2(16, 1);
            m_RightShoe.Location = new Vector2(0, 0);
            AddPart(m_RightShoe);

            m_RightArm = new ActorPart();
            m_RightArm.Texture = Game1.ZombieTemplates[Spritesheet];
            m_RightArm.SourceRectangle = new Rectangle(34, 157, 32, 35);
            m_RightArm.Pivot = new Vector2(27, 14);
            m_RightArm.Location = new Vector2(-14, -45);
            AddPart(m_RightArm);

            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[Spritesheet];
            m_Body.SourceRectangle = new Rectangle(0, 82, 60, 55);
            m_Body.Pivot = new Vector2(26, 37);
            m_Body.Location = new Vector2(0, -22);
            // Hit rectangle placed from the body pivot, 8 units higher.
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X, (int)m_Body.Pivot.Y - 8, 56, 50));
            m_Body.DamagePerHit = 50;
            AddPart(m_Body);

            m_Head = new ActorPart();
            m_Head.Texture = Game1.ZombieTemplates[Spritesheet];
            m_Head.SourceRectangle = new Rectangle(0, 0, 88, 76);
            m_Head.Pivot = new Vector2(40, 60);
            m_Head.Location = new Vector2(0, -32);
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 30, 62, 54));
            m_Head.DamagePerHit = 50;
            // The head and left arm are attached to the body, not to m_Parts, so Actor's loops do
            // not visit them directly.
            m_Body.AddChildPart(m_Head);

            m_LeftArm = new ActorPart();
            m_LeftArm.Texture = Game1.ZombieTemplates[Spritesheet];
            m_LeftArm.SourceRectangle = new Rectangle(0, 157, 32, 35);
            m_LeftArm.Pivot = new Vector2(5, 14);
            m_LeftArm.Location = new Vector2(14, -25);
            m_Body.AddChildPart(m_LeftArm);

            m_LeftShoe = new ActorPart();
            m_LeftShoe.Texture = Game1.ZombieTemplates[Spritesheet];
            m_LeftShoe.SourceRectangle = new Rectangle(0, 139, 26, 16);
            m_LeftShoe.Pivot = new Vector2(16, 1);
            m_LeftShoe.Location = new Vector2(0, 0);
            AddPart(m_LeftShoe);

            // Random phases from 0 to 5 radians, so humans spawned together do not move in step.
            m_fHeadSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
            m_fBodySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
            m_fLeftArmSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
            m_fRightArmSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
            m_fShoeSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;

            m_HumanTalkCue = "MaleTalk";
        }

        public override void Update(float fDeltaTime)
        {
            // The real delta is kept for the base movement below.
            float OrigTime = fDeltaTime;

            if (Health <= 0)
            {
                // A zero delta freezes every phase, so the pose holds while Human.Update still
                // slides and tips the body.
                fDeltaTime = 0;
            }

            // Phase speeds are 4, 6, 10 and 10 radians per second, with swing sizes of 0.1, 0.1,
            // 0.2 and 0.2 radians.
            m_fHeadSinOffset += fDeltaTime*4;
            m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.1f;

            m_fBodySinOffset += fDeltaTime*6;
            m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.1f;

            m_fLeftArmSinOffset += fDeltaTime * 10;
            m_LeftArm.Rotation = (float)Math.Sin(m_fLeftArmSinOffset) * 0.2f;

            m_fRightArmSinOffset += fDeltaTime * 10;
            m_RightArm.Rotation = (float)Math.Sin(m_fRightArmSinOffset) * 0.2f;

            m_fShoeSinOffset += fDeltaTime * 10;

            // The shoe traces a circle of radius 6 around its rest point.
            Vector2 ShoeOffset = new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6f;
            // Min clamps Y at -14 and flattens the lower half of the circle. The shoe stays down
            // while it slides back and lifts up to 6 units on the way forward. For example, offset
            // Y of 6 stays at -14, while -6 gives -20.
            m_LeftShoe.Location = new Vector2(18 + ShoeOffset.X, (float)Math.Min(-14 + ShoeOffset.Y, -14f));
            
            // Only a lifted shoe tilts, by at most 0.3 radians.
            if (ShoeOffset.Y <= 0)
                m_LeftShoe.Rotation = - ShoeOffset.X * 0.05f;
            else
                m_LeftShoe.Rotation = 0;

            // Half a cycle behind, so one foot lifts while the other is down.
            float RightShoeSinOffset = m_fShoeSinOffset + MathHelper.Pi;
            ShoeOffset = new Vector2((float)-Math.Cos(RightShoeSinOffset), (float)Math.Sin(RightShoeSinOffset)) * 6f;
            m_RightShoe.Location = new Vector2(-13 + ShoeOffset.X, (float)Math.Min(-14 + ShoeOffset.Y, -14f));

            if (ShoeOffset.Y <= 0)
                m_RightShoe.Rotation = -ShoeOffset.X * 0.05f;
            else
                m_RightShoe.Rotation = 0;

            // The body bobs 3 units at twice the step rate, once per step.
            float BodyVerticalOffset = (float)Math.Sin(m_fShoeSinOffset * 2) * 3f;
            // Only the change since last frame is added, so the base position set in the
            // constructor does not drift. For example, the offset going from 0 to 3 adds 3, and
            // going back to 0 subtracts 3.
            m_Body.Location += new Vector2(0, BodyVerticalOffset - m_fPrevBodyOffset);
            m_fPrevBodyOffset = BodyVerticalOffset;

            // Runs after the animation, so m_bOnFloor below is this frame's result.
            base.Update(OrigTime);

            // Plays the cue once per landing: it is armed while airborne and disarmed on the first
            // frame on the floor. It starts false, so spawning on the floor makes no sound.
            if (m_bOnFloor && m_bPlayLandSound)
            {
                m_bPlayLandSound = false;
                Game1.Instance.Audio.PlayCue("Land");
            }
            else if (!m_bOnFloor)
            {
                m_bPlayLandSound = true;
            }
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            // Dead humans ignore bullets, so death cannot happen twice.
            if (Health > 0)
            {
                base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);

                // A head hit tilts only the head; a hit on any other part tilts the body and right
                // arm.
                if (part == m_Head)
                {
                    m_Head.DamageAngle = 1.25f;
                }
                else
                {
                    m_Body.DamageAngle = 0.5f;
                    m_RightArm.DamageAngle = 1f;
                }

                Game1.Instance.Audio.PlayBloodCue();
                Game1.Instance.Audio.PlayFemaleHitCue();

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.HumanBloodSplatterColor, 1f));

                Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation, Game1.HumanBloodColor1, Game1.HumanBloodColor2));

                if (Health <= 0)
                {
                    GotoState(1);
                    // Gives (impactDirection.X*300, 450); positive Y points down, the same way
                    // gravity acts in Actor.Update.
                    Velocity = new Vector2(impactDirection.X, 1.5f)*300;

                    Die(null);
                }
            }
        }

        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                Vector2 ImpactDir = Location - center;
                float Distance = ImpactDir.Length();
                ImpactDir.Normalize();
                float DamageMultiplier = 1f;

                // Damage falls off in a straight line, full inside the critical radius and zero at
                // the damage radius. For example, critical 50, damage 150 and distance 100 give 1
                // - 50/100 = 0.5, which means 50 damage and a 400 upward impulse.
                if (Distance > fCriticalDamageRadius)
                {
                    DamageMultiplier = 1f - MathHelper.Clamp((Distance - fCriticalDamageRadius) / (fDamageRadius - fCriticalDamageRadius), 0f, 1f);
                }

                // The push is always straight up, whatever side the blast came from.
                m_Impulse += new Vector2(0, -1f)*800 * DamageMultiplier;

                float DamageAmt = 100f * DamageMultiplier;
                m_fHealth -= DamageAmt;
                
                m_Head.DamageAngle = 1.25f;
                m_Body.DamageAngle = 0.5f;
                m_RightArm.DamageAngle = 1f;

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(Location - new Vector2(0, 8), Game1.HumanBloodSplatterColor, 1f));

                // The multiplier is 1 only at or inside the critical radius, so only those humans
                // are removed with gibs.
                if (DamageMultiplier >= 1f)
                {
                    Die(null);
                    
                    m_bRemoveFromWorld = true;

                    AddExplosionGibs();
                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0, 8 + 8f * (float)Game1.Instance.Rand.NextDouble()), Game1.HumanBloodSplatterColor));
                }
                else if (Health <= 0)
                {
                    GotoState(1);

                    Die(null);
                }
            }
        }
    }
}
