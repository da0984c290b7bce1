/*
 * A walking zombie built from six textured parts whose rotations and offsets follow sine waves
 * each Update, giving a swaying, stepping gait. A bullet hit also swaps in a damaged head frame
 * for a moment. Update animates and then passes the real delta to the base Zombie. ApplyBulletHit
 * defers damage to the base class, and ApplyRadialDamage computes its own damage from distance.
 * Both add blood effects to the current level, and when health reaches zero they switch state and
 * call Die. A full-strength blast instead flags the zombie for removal with gibs and a
 * BigBloodSplatter.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class ZombieWorker : Zombie
    {
        protected ActorPart m_Head;
        protected ActorPart m_Body;
        protected ActorPart m_LeftArm;
        protected ActorPart m_RightArm;
        protected ActorPart m_LeftShoe;
        protected ActorPart m_RightShoe;

        protected float m_fHeadSinOffset;
        protected float m_fBodySinOffset;
        protected float m_fShoeSinOffset;
        protected float m_fPrevBodyOffset;
        protected float m_fLeftArmSinOffset;
        protected float m_fRightArmSinOffset;

        protected float m_fDamageHeadTime;
        protected Rectangle m_DamageHeadSrcRect;

        public ZombieWorker()
        {
            m_moneyReward = 12;

            // The bounding sphere centre sits 48 above the location, half the 96 collision height.
            m_fCollisionHeight = 96;
            m_bSphereOrigin = new Vector2(0, -48);
            m_bSphereRadius = 56;

            // Every part is cut from the same template texture slot.
            int dict = 3;

            m_RightShoe = new ActorPart();
            m_RightShoe.Texture = Game1.ZombieTemplates[dict];
            m_RightShoe.SourceRectangle = new Rectangle(60, 105, 27, 15);
            m_RightShoe.Pivot = new Vector2(16, 3);
            m_RightShoe.Location = new Vector2(-14, -13);
            AddPart(m_RightShoe);

            m_RightArm = new ActorPart();
            m_RightArm.Texture = Game1.ZombieTemplates[dict];
            m_RightArm.SourceRectangle = new Rectangle(0, 183, 73, 29);
            m_RightArm.Pivot = new Vector2(61, 7);
            m_RightArm.Location = new Vector2(-6, -48);
            AddPart(m_RightArm);

            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[dict];
            m_Body.SourceRectangle = new Rectangle(0, 82, 56, 60);
            m_Body.Pivot = new Vector2(26, 40);
            m_Body.Location = new Vector2(0, -24);
            // Body and head carry hit rectangles and take 15 damage per hit. The arms and shoes
            // have none.
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X, (int)m_Body.Pivot.Y - 8, 56, 45));
            m_Body.DamagePerHit = 15;
            AddPart(m_Body);

            m_LeftArm = new ActorPart();
            m_LeftArm.Texture = Game1.ZombieTemplates[dict];
            m_LeftArm.SourceRectangle = new Rectangle(0, 150, 73, 29);
            m_LeftArm.Pivot = new Vector2(61, 7);
            m_LeftArm.Location = new Vector2(18, -12);
            // The left arm and head are attached under the body part, while the right arm and
            // shoes are added to the actor directly.
            m_Body.AddChildPart(m_LeftArm);

            m_Head = new ActorPart();
            m_Head.Texture = Game1.ZombieTemplates[dict];
            m_Head.SourceRectangle = new Rectangle(0, 0, 86, 80);
            m_Head.Pivot = new Vector2(40, 62);
            m_Head.Location = new Vector2(-18, -24);
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 22, 62, 64));
            m_Head.DamagePerHit = 15;
            m_Body.AddChildPart(m_Head);

            m_LeftShoe = new ActorPart();
            m_LeftShoe.Texture = Game1.ZombieTemplates[dict];
            m_LeftShoe.SourceRectangle = new Rectangle(60, 87, 27, 15);
            m_LeftShoe.Pivot = new Vector2(16, 3);
            m_LeftShoe.Location = new Vector2(16, -13);
            AddPart(m_LeftShoe);

            // Random starting phases from 0 to 5 keep head and body sway out of sync between
            // zombies. Arm and shoe phases start at 0.
            m_fHeadSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
            m_fBodySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;

            // Head damage texture settings
            m_fDamageHeadTime = 0;
            // Alternate head frame, the same size as the normal one at x 89.
            m_DamageHeadSrcRect = new Rectangle(89, 0, 86, 80);
        }

        public override void Update(float fDeltaTime)
        {
            // At zero health every phase and the head-damage timer stop advancing, so the pose
            // freezes, but the base class still receives the real delta.
            float fOriginalDelta = fDeltaTime;
            if ( Health <= 0 )
            {
                fDeltaTime = 0;
            }
            // Handle head sinuosidal angle rotation
            m_fHeadSinOffset += fDeltaTime * 4;
            m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.1f;

            // Handle body sinuosidal angle rotation
            m_fBodySinOffset += fDeltaTime * 4;
            m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.1f;

            // Handle left and right arm sinuosidal angle rotation
            m_fLeftArmSinOffset += fDeltaTime * 6;
            m_LeftArm.Rotation = (float)Math.Sin(m_fLeftArmSinOffset) * 0.15f;
            m_fRightArmSinOffset += fDeltaTime * 6;
            m_RightArm.Rotation = (float)Math.Sin(m_fRightArmSinOffset) * 0.15f;

            // Handle shoes vertical movement
            m_fShoeSinOffset += fDeltaTime * 10;
            // Each shoe circles its rest point at radius 6, and Math.Min keeps Y from going below
            // -13, so the foot lifts for half the cycle and rests flat for the other half. Tilt
            // applies only while lifted. At phase pi the offset is (6, 0), giving location (22,
            // -13) and rotation -0.3.
            Vector2 shoeOscillation = new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6 ;
            m_LeftShoe.Location = new Vector2(16 + shoeOscillation.X, Math.Min(-13 + shoeOscillation.Y, -13));
            if ( shoeOscillation.Y <= 0 )
            {
                m_LeftShoe.Rotation = -shoeOscillation.X * 0.05f;
            }
            else
            {
                m_LeftShoe.Rotation = 0;
            }
            // The right shoe runs half a cycle behind, so one foot lifts while the other rests.
            float fRightShoeStep = m_fShoeSinOffset + MathHelper.Pi;
            shoeOscillation = new Vector2((float)-Math.Cos( fRightShoeStep ), (float)Math.Sin( fRightShoeStep )) * 6;
            m_RightShoe.Location = new Vector2(-14 + shoeOscillation.X, Math.Min(-13 + shoeOscillation.Y, -13));
            if (shoeOscillation.Y <= 0)
            {
                m_RightShoe.Rotation = -shoeOscillation.X * 0.05f;
            }
            else
            {
                m_RightShoe.Rotation = 0;
            }

            // Handle Body vertical movement
            float fBodyOscillation = (float)Math.Sin(m_fShoeSinOffset * 2) * 3;
            // Adds only the change since last frame, so Location keeps its rest value plus the
            // current bob instead of being overwritten. The bob has amplitude 3 and doubles the
            // step phase, giving two bobs per stride.
            m_Body.Location += new Vector2(0, fBodyOscillation - m_fPrevBodyOffset);
            m_fPrevBodyOffset = fBodyOscillation;

            // Handle head damage texture
            if (m_fDamageHeadTime > 0)
            {
                // While the timer runs the damaged head frame shows, and when it runs out the
                // normal frame returns.
                m_fDamageHeadTime -= fDeltaTime;
                if (m_fDamageHeadTime <= 0)
                {
                    m_Head.SourceRectangle = new Rectangle(0, 0, 86, 80);
                }
                else
                {
                    m_Head.SourceRectangle = m_DamageHeadSrcRect;
                }
            }
            base.Update(fOriginalDelta);
        }

        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                // Only the distance is taken from this vector. The push below is vertical.
                Vector2 impulse = Location - center;
                float fLength = impulse.Length();
                impulse.Normalize();
                float fDamageMultiplier = 1;
                // Inside the critical radius the multiplier is 1, then it falls linearly to 0 at
                // the outer radius. With critical 50, outer 150 and distance 100, it is 1 - 50/100
                // = 0.5, so damage is 50 and the upward impulse 400. Beyond the outer radius
                // health and impulse are unchanged, but damage angles and splatter still apply.
                if (fLength > fCriticalDamageRadius)
                {
                    fDamageMultiplier = 1 - MathHelper.Clamp((fLength - fCriticalDamageRadius) / (fDamageRadius - fCriticalDamageRadius), 0, 1);
                }
                m_Impulse += new Vector2(0, -1) * 800 * fDamageMultiplier;

                float fDamage = 100 * fDamageMultiplier;
                m_fHealth -= fDamage;
                m_Head.DamageAngle = 1.25f;
                m_Body.DamageAngle = 0.5f;
                m_RightArm.DamageAngle = 1;
                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(Location - new Vector2(0, 8),
                    Game1.ZombieBloodSplatterColor, 1));

                // A full-strength blast kills whatever health remains, flags removal and adds gibs
                // and a big splatter 8 to 16 above the location.
                if ( fDamageMultiplier >= 1 )
                {
                    Die();
                    m_bRemoveFromWorld = true;
                    AddExplosionGibs();
                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - 
                        new Vector2(0,8 + 8 * (float)Game1.Instance.Rand.NextDouble()), Game1.ZombieBloodSplatterColor));
                }
                else if ( Health <= 0 )
                {
                    // A weaker blast that still empties health sets state 1 and dies without being
                    // flagged for removal.
                    GotoState(1);
                    Die();
                }
            }
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, 
            Vector2 impactDirection, float fDamageMultiplier)
        {
            if (Health > 0)
            {
                // Health is re-checked after the base call to see whether this hit was fatal.
                base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier );
                if (part == m_Head)
                {
                    m_Head.DamageAngle = 1.25f;
                }
                else
                {
                    m_Body.DamageAngle = 0.5f;
                    m_RightArm.DamageAngle = 1;
                }

                // Opens the 0.15 s window during which Update shows the damaged head frame.
                m_fDamageHeadTime = 0.15f;
                Game1.Instance.Audio.PlayBloodCue();
                Game1.Instance.Audio.PlayZombieHitCue();

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 8),
                    Game1.ZombieBloodSplatterColor, 1));
                Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation, Game1.ZombieBloodColor1,
                    Game1.ZombieBloodColor2));

                if (Health <= 0)
                {
                    GotoState(1);
                    // Death knock-back keeps the impact's horizontal direction with a fixed Y of
                    // 1.5, both times 300. An impact X of 1 gives velocity (300, 450).
                    Velocity = new Vector2(impactDirection.X, 1.5f) * 300;
                    Die();
                }
            }
        }

        public override Type GetKillClass()
        {
            // Returns this exact type rather than GetType(), so a subclass that does not override
            // it reports ZombieWorker.
            return typeof(ZombieWorker);
        }
    }
}
