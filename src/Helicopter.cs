using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// A helicopter out of control and full of zombies. It flies in from its spawn point to the
    /// middle of the level, drops its zombies one by one while it drifts, then flies off the other
    /// side. Bullets only ricochet off it; explosions, such as a rocket hitting one of its parts,
    /// bring it down.
    /// </summary>
    public class Helicopter : Zombie
    {
        public static float FlySpeed = 300.0f;
        public static float ReleaseTime = 1.0f;

        /// <summary>
        /// The zombies on board, in the order they jump out. Each one is added to the level
        /// through AddSpawnedZombie, so the level counts it only once it is out; zombies still on
        /// board when the helicopter is shot down are lost with it.
        /// </summary>
        protected static Type[] PassengerClasses =
        {
            typeof(ZombieBase), typeof(ZombieHeavy), typeof(ZombieBase), typeof(ZombieSoldierShotgun),
            typeof(ZombieHeavy), typeof(ZombieRamboRocketLauncher), typeof(ZombieBase), typeof(ZombieHeavy),
            typeof(ZombieSoldierUzi), typeof(ZombieBase), typeof(ZombieHeavy), typeof(ZombieSoldierShotgun),
            typeof(ZombieBase), typeof(ZombieHeavy), typeof(ZombieRamboRocketLauncher), typeof(ZombieBase),
            typeof(ZombieHeavy), typeof(ZombieSoldierUzi)
        };

        protected int m_iState; //0 - fly in, 1 - release zombies, 2 - fly away
        protected ActorPart m_Body;
        protected ActorPart m_Rotor;
        protected ActorPart m_TailRotor;

        protected float m_fSpeed;
        protected float m_fSwaySinOffset;
        protected float m_fRotorSinOffset;
        protected float m_fReleaseTime;
        protected int m_iPassengersReleased;
        protected float m_fSmokeTime;

        protected float m_fDamageTime;
        protected float m_fDamageValue;

        public Helicopter()
        {
            m_moneyReward = 1000;

            // Location is the middle of the cabin, so explosions on any part are measured from
            // there.
            m_fCollisionHeight = 80;

            m_bSphereOrigin = new Vector2(0, 0);
            m_bSphereRadius = 230;

            int iTexture = 8;

            // Cabin and tail boom; the sprite faces left, so the tail is on the right.
            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[iTexture];
            m_Body.SourceRectangle = new Rectangle(0, 0, 384, 160);
            m_Body.Pivot = new Vector2(192, 80);
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X - 60, (int)m_Body.Pivot.Y + 10, 240, 130));
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X + 120, (int)m_Body.Pivot.Y - 20, 130, 50));
            AddPart(m_Body);

            // Main rotor, on top of the cabin.
            m_Rotor = new ActorPart();
            m_Rotor.Texture = Game1.ZombieTemplates[iTexture];
            m_Rotor.SourceRectangle = new Rectangle(0, 162, 448, 24);
            m_Rotor.Pivot = new Vector2(224, 12);
            m_Rotor.Location = new Vector2(-40, -84);
            m_Body.AddChildPart(m_Rotor);

            // Tail rotor, at the end of the boom.
            m_TailRotor = new ActorPart();
            m_TailRotor.Texture = Game1.ZombieTemplates[iTexture];
            m_TailRotor.SourceRectangle = new Rectangle(386, 0, 72, 72);
            m_TailRotor.Pivot = new Vector2(36, 36);
            m_TailRotor.Location = new Vector2(176, -40);
            m_Body.AddChildPart(m_TailRotor);

            m_fSwaySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;

            // It flies by itself: no gravity, floor or blocks.
            NavigationEnabled = false;

            m_iState = 0;
        }

        public override void Update(float fDeltaTime)
        {
            if (Health > 0)
            {
                // The spawner's velocity gives the direction it flies in, and is the slow drift
                // while the zombies jump out.
                float fDirection = Velocity.X < 0 ? -1.0f : 1.0f;
                Flipped = fDirection > 0;

                if (m_iState == 0)
                {
                    // Flies at full speed and brakes over the last 200 units before the middle of
                    // the level.
                    float fDistance = (Game1.Instance.CurrentGameLevel.LevelSize.X * 0.5f - Location.X) * fDirection;
                    m_fSpeed = MathHelper.Clamp(fDistance * 1.5f, 0, FlySpeed);
                    Location += new Vector2(fDirection * m_fSpeed * fDeltaTime, 0);

                    if (fDistance < 8.0f)
                    {
                        m_iState = 1;
                        m_fSpeed = 0;
                        m_fReleaseTime = 0;
                    }
                }
                else if (m_iState == 1)
                {
                    Location += Velocity * fDeltaTime;

                    m_fReleaseTime += fDeltaTime;
                    if (m_fReleaseTime >= ReleaseTime)
                    {
                        m_fReleaseTime = 0;
                        ReleasePassenger();

                        if (m_iPassengersReleased >= PassengerClasses.Length)
                        {
                            m_iState = 2;
                        }
                    }
                }
                else if (m_iState == 2)
                {
                    // Speeds up again and leaves on the far side; it is gone once 512 units past
                    // the level's edge.
                    m_fSpeed = Math.Min(m_fSpeed + 100.0f * fDeltaTime, FlySpeed);
                    Location += new Vector2(fDirection * m_fSpeed * fDeltaTime, 0);

                    if (Location.X > Game1.Instance.CurrentGameLevel.LevelSize.X + 512 || Location.X < -512)
                    {
                        m_bRemoveFromWorld = true;
                    }
                }

                // Out of control: it rolls and bobs all the time.
                m_fSwaySinOffset += fDeltaTime * 2.5f;
                Rotation = (float)Math.Sin(m_fSwaySinOffset) * 0.15f;
                Location += new Vector2(0, (float)Math.Cos(m_fSwaySinOffset * 2.0f) * 30.0f * fDeltaTime);

                // The main rotor is drawn narrowing and widening to look as if it turns.
                m_fRotorSinOffset += fDeltaTime * 30.0f;
                m_Rotor.Scale = new Vector2(0.1f + Math.Abs((float)Math.Sin(m_fRotorSinOffset)) * 0.9f, 1.0f);
                m_TailRotor.Rotation += fDeltaTime * 25.0f;

                // Smoke from the engine.
                m_fSmokeTime += fDeltaTime;
                if (m_fSmokeTime >= 0.4f)
                {
                    m_fSmokeTime = 0;
                    Game1.Instance.CurrentGameLevel.AddEffect(new SmokeEffect(m_Body.LocalToWorld(new Vector2(250, 20))));
                }

                if (m_fDamageTime > 0)
                {
                    Color DamageColor = Color.Lerp(Color.White, Color.Red, Math.Min(m_fDamageValue, 0.75f));
                    m_fDamageTime -= fDeltaTime;
                    if (m_fDamageTime <= 0)
                    {
                        m_fDamageTime = 0;
                        DamageColor = Color.White;
                    }
                    SetPartsColor(DamageColor);
                }
            }

            base.Update(fDeltaTime);
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            base.Draw(batch, ViewLocation);

            if (Health > 0)
            {
                Game1.Instance.DrawProgressBar(Location - ViewLocation - new Vector2(0, 120), Health / 100.0f, Health > 25.0f ? new Color(0, 200, 0) : new Color(200, 0, 0), batch);
            }
        }

        /// <summary>
        /// Bullets only ricochet off the hull.
        /// </summary>
        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            Vector2 NormVel = -impactDirection + new Vector2(0, -0.5f);
            NormVel.Normalize();
            Game1.Instance.CurrentGameLevel.AddEffect(new SparkEffect(part.WorldToLocal(impactLocation), part, 2, 20, Color.WhiteSmoke));
            Game1.Instance.CurrentGameLevel.AddEffect(new BullectImpactEffect(10, impactLocation, NormVel, 1.0f, Color.WhiteSmoke, 1.0f, 200, 300, 3));
            Game1.Instance.Audio.PlayRicochetMetalCue();
        }

        /// <summary>
        /// Any blast in range takes a flat 25, so four rockets bring it down.
        /// </summary>
        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                float fDist = Vector2.Distance(Location, center);
                if (fDist < fDamageRadius)
                {
                    TakeDamage(25, 0.5f);
                }
            }
        }

        private void TakeDamage(float damage, float damageTime)
        {
            if (m_fHealth > 0)
            {
                m_fHealth -= damage;
                m_fDamageValue = damage;
                m_fDamageTime = damageTime;

                if (m_fHealth <= 0)
                {
                    Explode();
                }
            }
        }

        /// <summary>
        /// Health is already at zero when the blast goes off, so the helicopter is skipped by its
        /// own explosion.
        /// </summary>
        private void Explode()
        {
            Die();

            m_bRemoveFromWorld = true;
            Game1.Instance.CurrentGameLevel.Explosion(Location, 192, 320);
        }

        /// <summary>
        /// The next zombie jumps out of the door, walking left or right, and falls to the floor
        /// below.
        /// </summary>
        private void ReleasePassenger()
        {
            Zombie zombie = (Zombie)Activator.CreateInstance(PassengerClasses[m_iPassengersReleased]);
            zombie.Location = m_Body.LocalToWorld(new Vector2(150, 150));
            zombie.Velocity = new Vector2(Game1.Instance.Rand.Next(2) == 0 ? -90.0f : 90.0f, 0);
            Game1.Instance.CurrentGameLevel.AddSpawnedZombie(zombie);

            m_iPassengersReleased++;
        }
    }
}
