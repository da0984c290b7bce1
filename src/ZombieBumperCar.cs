/*
 * Implements a zombie riding a bumper car that sways and bobs its parts, crushes ordinary zombies,
 * breaks barricades and bounces off other bumper cars. Update drives the animation, the hurt-head
 * and red-tint timers, and the world interactions. ApplyBulletHit and ApplyRadialDamage add spark
 * effects and route damage through TakeDamage, which explodes the car when Health reaches zero.
 * The timers set by hits are run down by later Update calls, and StopSounds releases the looping
 * engine cue.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class ZombieBumperCar : Zombie
    {
        /// <summary>
        /// Radius for crushing other zombies. Bumper cars react at this radius squared times 8,
        /// which is within about 158 pixels.
        /// </summary>
        protected float m_fDamageRadius;
        /// <summary>
        /// Counts up past 2 seconds between spark bursts, then restarts at a random value from 0 to
        /// 1.75, so bursts come 0.25 to 2 seconds apart.
        /// </summary>
        protected float m_fSparksTime;
        /// <summary>
        /// Size of the last hit; it sets the red tint strength while m_fDamageTime runs.
        /// </summary>
        protected float m_fDamageValue;
        protected float m_fDamageTime;

        protected float m_fCarSinOffset;
        protected float m_fHeadSinOffset;
        protected float m_fBodySinOffset;
        protected float m_fLeftArmSinOffset;

        public ActorPart m_BumperCar;
        protected ActorPart m_Head;
        protected ActorPart m_Body;
        protected ActorPart m_LeftArm;
        /// <summary>
        /// While positive, the head shows its hurt sprite. Bullets set it to 0.15 seconds and
        /// blasts set it to 2 seconds.
        /// </summary>
        protected float m_fDamageHeadTime;

        protected Rectangle m_DamageHeadSrcRect;

        public static float ZombieBumperCarSpeed = 140;

        protected bool m_bShowHealth = true;
        public bool ShowHealth { get { return m_bShowHealth; } set { m_bShowHealth = value; } }
        
        protected Microsoft.Xna.Framework.Audio.Cue m_EngineSound;

        public ZombieBumperCar()
        {
            m_moneyReward = 100;

            m_fCollisionHeight = 96;

            m_bSphereOrigin = new Vector2(0, -48);
            m_bSphereRadius = 96;

            m_fDamageRadius = 56;

            SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.BumperCar01);

            // Body
            m_Body = new ActorPart();
            m_Body.Texture = spr.texture;
            m_Body.SourceRectangle = new Rectangle(194, 138, 63, 66);
            m_Body.Pivot = new Vector2(22, 48);
            m_Body.Location = new Vector2(0, -50);
            AddPart(m_Body);

            // Bumper Car
            m_BumperCar = new ActorPart(spr);
            m_BumperCar.Location = new Vector2(0, -4);
            m_BumperCar.DamagePerHit = 0.5f;
            m_BumperCar.Collision.Add(new Rectangle((int)m_BumperCar.Pivot.X + 8, (int)m_BumperCar.Pivot.Y - 36, 132, 60));
            AddPart(m_BumperCar);

            // Arm
            m_LeftArm = new ActorPart();
            m_LeftArm.Texture = spr.texture;
            m_LeftArm.SourceRectangle = new Rectangle(194, 76, 65, 26);
            m_LeftArm.Pivot = new Vector2(56, 6);
            m_LeftArm.Location = new Vector2(25, -70);
            m_BumperCar.AddChildPart(m_LeftArm);

            // Head
            m_Head = new ActorPart();
            m_Head.Texture = spr.texture;
            m_Head.SourceRectangle = new Rectangle(194, 0, 78, 74);
            m_Head.Pivot = new Vector2(37, 57);
            m_Head.Scale = Vector2.One * 1.1f;
            m_Head.Location = new Vector2(5, -75);
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 22, 62, 64));
            m_BumperCar.AddChildPart(m_Head);

            m_fCarSinOffset = 0;
            m_fHeadSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
            m_fBodySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;

            m_fDamageHeadTime = 0;
            m_DamageHeadSrcRect = new Rectangle(89, 0, 86, 80);
        }

        public override void Update(float fDeltaTime)
        {
            if (Health > 0.0f)
            {
                // Play sound
                if (m_EngineSound == null)
                {
                    // The cue is fetched and started on the first live update where
                    // m_bPlayTalkSound is set. After that m_EngineSound is non-null, so this block
                    // is skipped.
                    if (m_bPlayTalkSound)
                    {
                        m_EngineSound = Game1.Instance.Audio.GetCue("BumperCarEngine");
                        if (m_EngineSound != null)
                        {
                            m_EngineSound.SetVariable("Volume", 1.5f); 
                            m_EngineSound.Play();
                        }
                    }
                    else
                    {
                        if (m_EngineSound != null)
                        {
                            m_EngineSound.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.Immediate);
                            m_EngineSound = null;
                        }
                    }
                }

                // Head
                m_fHeadSinOffset += fDeltaTime * 8.0f;
                // Head, body and arm sway at rates of 8, 4 and 6 per second with amplitudes of
                // 0.2, 0.1 and 0.15 radians. Head and body start at random phases so that separate
                // cars do not move in step.
                m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.2f;

                // Body
                m_fBodySinOffset += fDeltaTime * 4.0f;
                m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.1f;

                // Left arm
                m_fLeftArmSinOffset += fDeltaTime * 6.0f;
                m_LeftArm.Rotation = (float)Math.Sin(m_fLeftArmSinOffset) * 0.15f;


                // Eases any tilt back toward zero. At dt 0.016 the factor is 0.16, so a tilt
                // shrinks by about a sixth each frame.
                m_BumperCar.Rotation = MathHelper.Lerp(m_BumperCar.Rotation, 0, fDeltaTime * 10.0f);

                // Total 
                m_fCarSinOffset += fDeltaTime * 30.0f;
                // The bob adds sin(phase) to each part's Location every frame instead of setting
                // it, so parts drift up and back as the sine changes sign. The phase gains 30 per
                // second, about one cycle every 0.21 seconds.
                m_BumperCar.Location += new Vector2(0, (float)Math.Sin(m_fCarSinOffset) * 0.4f);
                m_Body.Location += new Vector2(0, (float)Math.Sin(m_fCarSinOffset) * 0.6f);
                m_LeftArm.Location += new Vector2(0, (float)Math.Sin(m_fCarSinOffset) * 0.6f);
                m_Head.Location += new Vector2(0, (float)Math.Sin(m_fCarSinOffset) * 0.6f);

                // The hurt sprite is reapplied every frame while time remains, and the normal head
                // is restored on the frame the time runs out.
                if (m_fDamageHeadTime > 0)
                {
                    m_fDamageHeadTime -= fDeltaTime;

                    if (m_fDamageHeadTime <= 0)
                    {
                        m_Head.SourceRectangle = new Rectangle(194, 0, 78, 74);
                    }
                    else
                    {
                        m_Head.SourceRectangle = new Rectangle(274, 0, 81, 74);
                    }
                }

                Color DamageColor;
                if (m_fDamageTime > 0)
                {
                    // Tint strength is the last damage capped at 0.75. A 0.5 bullet hit gives half
                    // red; a 40 point blast gives the 0.75 maximum.
                    DamageColor = Color.Lerp(Color.White, Color.Red, Math.Min(m_fDamageValue, 0.75f));
                    m_fDamageTime -= fDeltaTime;

                    // On the final frame the colour is forced back to white so that no tint is
                    // left behind.
                    if (m_fDamageTime <= 0)
                    {
                        m_fDamageTime = 0;
                        DamageColor = Color.White;
                    }

                    foreach (ActorPart part in m_Parts)
                    {
                        part.ChangeColorRecursive(DamageColor);
                    }
                }

                if (Game1.Instance.CurrentGameLevel != null && Game1.Instance.CurrentGameLevel.Actors != null)
                {
                    // Levels with walls
                    float fCloseIntersection = 0;
                    Vector2 IntersectionPoint = Vector2.Zero;
                    Vector2 olpt = Location - new Vector2(0, 32);
                    Actor close = null;
                    Vector2 Direction = Velocity;
                    Direction.Normalize();
                    // Probes 80 pixels along the direction of travel, starting 32 pixels above the
                    // car's location.
                    if (Game1.Instance.CurrentGameLevel.BlockIntersection(this, olpt, olpt + Direction * 80, out fCloseIntersection, out IntersectionPoint, out close))
                    {
                        if (close is Barricade && close.Health > 0)
                        {
                            // A live barricade loses its Health divided by
                            // BarricadeStrengthMultiplier: at 1 that is all of it, at 2 half of
                            // it. With a multiplier of zero or less the barricade is spared, but
                            // the car still takes 8 damage for each frame of contact.
                            if (Game1.Instance.BarricadeStrengthMultiplier > 0)
                            {
                                ((Barricade)close).TakeDamage(((Barricade)close).Health * (1 / Game1.Instance.BarricadeStrengthMultiplier));
                            }

                            TakeDamage(8, 0.08f);
                        }
                    }

	                foreach (Actor anAct in Game1.Instance.CurrentGameLevel.Actors)
	                {
		                if (anAct != this && anAct is Zombie && anAct.Health > 0)
		                {
                            if (!(anAct is ZombieBumperCar))
                            {
                                // Ordinary zombies within 56 pixels (3136 squared) are damaged at
                                // their own location, so the distance inside ApplyRadialDamage is
                                // zero. Each crush costs the car 4 health.
                                float fDist = Vector2.DistanceSquared(anAct.Location, this.Location);
                                if (fDist <= m_fDamageRadius*m_fDamageRadius)
                                {
                                    anAct.ApplyRadialDamage(100, 100, anAct.Location);
                                    Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(anAct.Location, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));
                                    Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(anAct.Location - new Vector2(0, 32), Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));
                                    TakeDamage(4, 0.08f);
                                }
                            }
                            else
                            {
                                // Bumper cars colide
                                float fDist = Vector2.DistanceSquared(anAct.Location, this.Location);
                                if (fDist <= m_fDamageRadius * m_fDamageRadius * 8)
                                {
                                    Vector2 aVelDir = this.Velocity;
                                    aVelDir.Normalize();
                                    Vector2 bVelDir = anAct.Velocity;
                                    bVelDir.Normalize();
                                    // Bounces only when the cars head opposite ways and are
                                    // closing. Example: this car at X 0 moving +140 and the other
                                    // at X 100 moving -140 gives 100 * 280 > 0, so both X
                                    // velocities flip. On the other car's turn the flipped pair
                                    // gives -100 * 280 < 0, so the same contact is not undone.
                                    if (Vector2.Dot(aVelDir, bVelDir) < 0 &&
                                        (anAct.Location.X - Location.X) * (Velocity.X - anAct.Velocity.X) > 0)
                                    {
                                        Velocity *= new Vector2(-1, 1);
                                        anAct.Velocity *= new Vector2(-1, 1);
                                    }
                                }
                            }
		                }
	                }

                    // Sparks
                    m_fSparksTime += fDeltaTime;
                    if (m_fSparksTime > 2.0f)
                    {
                        m_fSparksTime = (float)Game1.Instance.Rand.NextDouble() * 1.75f;

                        // Right
                        Vector2 SparkPos = new Vector2(163, 4);
                        // (163, 4) is in the car part's local space; the spark effect uses the
                        // part directly, and the impact effect gets the matching world position.
                        Game1.Instance.Audio.PlayCue("Spark");
                        Game1.Instance.CurrentGameLevel.AddEffect(new SparkEffect(SparkPos, m_BumperCar, 3, 15, MathUtils.CreateColor(Color.Cyan, 0.5f)));
                        Game1.Instance.CurrentGameLevel.AddEffect(new BullectImpactEffect(15, m_BumperCar.LocalToWorld(SparkPos),
                            new Vector2(0, -1), 3, Color.LightCyan, 1.0f, 200, 300, 3));
                    }
                }
            }

            base.Update(fDeltaTime);
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            base.Draw(batch, ViewLocation);

            if (Health > 0.0f && m_bShowHealth)
            {
                // The bar sits 170 pixels above the car, filled to Health/100, and turns red at 25
                // health or below.
                Game1.Instance.DrawProgressBar(Location - ViewLocation - new Vector2(0, 170), Health / 100.0f, Health > 25.0f ? new Color(0, 200, 0) : new Color(200, 0, 0), batch);
            }
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            if (part == m_BumperCar)
            {
                m_Head.DamageAngle = 1.25f;
                m_fDamageHeadTime = 0.15f;

                // Sparks
                Vector2 NormVel = -impactDirection + new Vector2(0, -0.5f);
                // The spray direction reverses the shot and tilts it up by 0.5 before it is
                // normalised.
                NormVel.Normalize();
                // Sparks start up to 64 pixels further along the shot and are converted to the car
                // part's local space so they move with it.
                Vector2 SparkPos = impactLocation + impactDirection * (float)Game1.Instance.Rand.NextDouble() * 64;
                Vector2 LocalSparkPos = m_BumperCar.WorldToLocal(SparkPos);
                Game1.Instance.CurrentGameLevel.AddEffect(new SparkEffect(LocalSparkPos, m_BumperCar, 2, 20, Color.WhiteSmoke));
                Game1.Instance.CurrentGameLevel.AddEffect(new BullectImpactEffect(10, SparkPos, NormVel, 1.0f, Color.WhiteSmoke, 1.0f, 200, 300, 3));
            }
            else if (part == m_Head)
            {
                m_Head.DamageAngle = 1.25f;
                m_fDamageHeadTime = 0.15f;

                // Sparks
                Vector2 LocalSparkPos = m_BumperCar.WorldToLocal(impactLocation);
                // Head hits still anchor their sparks to the car part, not to the head.
                Game1.Instance.CurrentGameLevel.AddEffect(new SparkEffect(LocalSparkPos, m_BumperCar, 2, 20, Color.WhiteSmoke));
                Game1.Instance.CurrentGameLevel.AddEffect(new BullectImpactEffect(10, impactLocation, -impactDirection, 1.0f, Color.WhiteSmoke, 1.0f, 200, 300, 3));
            }

            // Both sounds play for any part. Damage is the part's DamagePerHit times the
            // multiplier, for example 0.5 for the car part at multiplier 1.
            Game1.Instance.Audio.PlayZombieHitCue();
            Game1.Instance.Audio.PlayRicochetMetalCue();

            TakeDamage(part.DamagePerHit * fDamageMultiplier, 0.08f);
        }

        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                float fDist = Vector2.Distance(Location, center);
                // Any blast whose damage radius reaches the car costs a flat 40 health, shows the
                // hurt head for 2 seconds and sets an upward impulse.
                if (fDist < fDamageRadius)
                {
                    m_Head.DamageAngle = 1.25f;
                    m_fDamageHeadTime = 2.0f;
                    TakeDamage(40, 1.0f);
                    Impulse = new Vector2(0, -1000);
                }
            }
        }

        private void Explode()
        {
            Die();

            m_bRemoveFromWorld = true;
            Game1.Instance.CurrentGameLevel.Explosion(Location, 192, 320);
        }

        public void TakeDamage(float damage, float damageTime)
        {
            // A dead car ignores further damage, so Explode runs only once even when several hits
            // land in one frame.
            if (m_fHealth > 0)
            {
                m_fHealth -= damage;
                m_fDamageValue = damage;
                m_fDamageTime = damageTime;

                // Die
                if (m_fHealth <= 0)
                {
                    Explode();
                }
            }
        }

        public override void StopSounds()
        {
            if (m_EngineSound != null)
            {
                // Stops the cue with its authored stop behaviour and clears the field, so a second
                // call does nothing.
                m_EngineSound.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
                m_EngineSound = null;
            }

            base.StopSounds();
        }

        public override Type GetKillClass()
        {
            return typeof(ZombieBumperCar);
        }
    }
}
