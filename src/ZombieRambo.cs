/*
 * Defines a zombie variant built from separate sprite parts that sway, step and bob on sine waves.
 * It swaps to a damaged head sprite briefly after being shot and reacts to explosion and bullet
 * damage in its own way. The constructor assembles the part hierarchy from one template texture.
 * Update drives the animation, then passes the real frame time to the base zombie. The damage
 * overrides tilt parts, spawn blood effects, and switch to state 1 or remove the zombie when
 * health runs out.
 */
using System;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class ZombieRambo : Zombie
	{
		public ZombieRambo()
		{
			//REWARD
			m_moneyReward = 30;

			//SETUP COLLISION
			m_fCollisionHeight = 96.0f;
			// The collision sphere centre sits 48 units above the actor's origin, half the 96-unit
			// collision height.
			m_bSphereOrigin = new Vector2(0.0f, -48.0f);
			m_bSphereRadius = 56.0f;

			int skibilla = 6;

			//RIGHT SHOE
			m_RightShoe = new ActorPart();
			// All parts come from the same template texture, indexed by skibilla.
			m_RightShoe.Texture = Game1.ZombieTemplates[skibilla];
			m_RightShoe.SourceRectangle = new Rectangle(27, 201, 25, 14);
			m_RightShoe.Pivot = new Vector2(14.0f, 1.0f);
			m_RightShoe.Location = new Vector2(-14.0f, -13.0f);
			AddPart(m_RightShoe);

			//RIGHT ARM
			m_RightArm = new ActorPart();
			m_RightArm.Texture = Game1.ZombieTemplates[skibilla];
			m_RightArm.SourceRectangle = new Rectangle(0, 251, 64, 26);
			m_RightArm.Pivot = new Vector2(54.0f, 10.0f);
			m_RightArm.Location = new Vector2(0.0f, -60.0f);
			AddPart(m_RightArm);

			//BODY
			m_Body = new ActorPart();
			m_Body.Texture = Game1.ZombieTemplates[skibilla];
			m_Body.SourceRectangle = new Rectangle(206, 86, 68, 56);
			m_Body.Pivot = new Vector2(30.0f, 39.0f);
			m_Body.Location = new Vector2(0.0f, -22.0f);
			// Hit boxes are placed relative to the part's pivot; the arms and shoes get none here.
			m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X, (int)m_Body.Pivot.Y + 36, 64, 54));
			m_Body.DamagePerHit = 5.0f;
			AddPart(m_Body);

			//HEAD
			m_Head = new ActorPart();
			m_Head.Texture = Game1.ZombieTemplates[skibilla];
			m_Head.SourceRectangle = new Rectangle(0, 0, 79, 70);
			m_Head.Pivot = new Vector2(45.0f, 55.0f);
			m_Head.Location = new Vector2(-5.0f, -23.0f);
			m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 30, 62, 54));
			m_Head.DamagePerHit = 5.0f;
			// The head and left arm are children of the body, so they follow its sway and bob; the
			// shoes and right arm attach to the actor directly.
			m_Body.AddChildPart(m_Head);

			//LEFT ARM
			m_LeftArm = new ActorPart();
			m_LeftArm.Texture = Game1.ZombieTemplates[skibilla];
			m_LeftArm.SourceRectangle = new Rectangle(0, 223, 64, 26);
			m_LeftArm.Pivot = new Vector2(54.0f, 15.0f);
			m_LeftArm.Location = new Vector2(16.0f, -8.0f);
			m_Body.AddChildPart(m_LeftArm);

			//LEFT SHOE
			m_LeftShoe = new ActorPart();
			m_LeftShoe.Texture = Game1.ZombieTemplates[skibilla];
			m_LeftShoe.SourceRectangle = new Rectangle(0, 201, 25, 14);
			m_LeftShoe.Pivot = new Vector2(14.0f, 1.0f);
			m_LeftShoe.Location = new Vector2(8.0f, -13.0f);
			AddPart(m_LeftShoe);

			// Random starting phases between 0 and 5 radians keep several of these zombies from
			// swaying in step.
			m_fHeadSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
			m_fBodySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
			m_fDamageHeadTime = 0.0f;
			m_DamageHeadSrcRect = new Rectangle(83, 0, 81, 84);
		}

		public override void Update(float fDeltaTime)
		{
			float fRealDeltaTime = fDeltaTime;

			// A dead zombie keeps its last pose because the animation clock stops, while
			// base.Update still gets the real time.
			if (Health <= 0.0f)
			{
				fDeltaTime = 0.0f;//effectivly let him finish the animation
			}

			m_fHeadSinOffset += fDeltaTime * 8.0f;
			m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.15f;

			m_fBodySinOffset += fDeltaTime * 4.0f;
			m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.2f;

			m_fLeftArmSinOffset += fDeltaTime * 12.0f;
			m_LeftArm.Rotation = ((float)Math.Sin(m_fLeftArmSinOffset) * 0.1f) - 0.2f;

			m_fRightArmSinOffset += fDeltaTime * 12.0f;
			m_RightArm.Rotation = ((float)Math.Sin(m_fRightArmSinOffset) * 0.1f);

			m_fShoeSinOffset += fDeltaTime * 10.0f;

			//LEFT
			Vector2 shoeOffset = new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6.0f;
			m_LeftShoe.Location = new Vector2(20.0f + shoeOffset.X, Math.Min((-13.0f + shoeOffset.Y), -13.0f));
			// Tilt is applied only while the foot is raised; on the ground it lies flat.
			if (shoeOffset.Y <= 0.0f)
			{
				m_LeftShoe.Rotation = (-shoeOffset.X * 0.05f);
			}
			else
			{
				m_LeftShoe.Rotation = 0.0f;
			}


			//RIGHT
			float OffsetVal = m_fShoeSinOffset + MathHelper.Pi;
			shoeOffset = new Vector2((float)-Math.Cos(OffsetVal), (float)Math.Sin(OffsetVal)) * 6.0f;
			m_RightShoe.Location = new Vector2(-14.0f + shoeOffset.X, Math.Min((-13.0f + shoeOffset.Y), -13.0f));
			if (shoeOffset.Y <= 0.0f)
			{
				m_RightShoe.Rotation = (-shoeOffset.X * 0.05f);
			}
			else
			{
				m_RightShoe.Rotation = 0.0f;
			}

			// The body bobs twice per step cycle. Adding only the change since last frame keeps
			// Location equal to its base plus the current offset; for example, moving from 1.5 to
			// 2.0 adds 0.5.
			float off = (float)Math.Sin(m_fShoeSinOffset * 2.0f) * 3.0f;
			m_Body.Location += new Vector2(0.0f, off - m_fPrevBodyOffset);
			m_fPrevBodyOffset = off;

			// The timer runs on the frozen clock, so a zombie killed while flashing keeps the
			// damaged head.
			if (m_fDamageHeadTime > 0.0f)
			{
				m_fDamageHeadTime -= fDeltaTime;
				if (m_fDamageHeadTime <= 0.0f)
				{
					m_Head.SourceRectangle = new Rectangle(0, 0, 81, 84);
				}
				else
				{
					m_Head.SourceRectangle = m_DamageHeadSrcRect;
				}
			}

			base.Update(fRealDeltaTime);
		}

		protected float m_fHeadSinOffset;
		protected float m_fBodySinOffset;
		protected float m_fShoeSinOffset;
		protected float m_fPrevBodyOffset;

		protected ActorPart m_Head;
		protected ActorPart m_Body;
		protected ActorPart m_LeftArm;
		protected ActorPart m_RightArm;
		protected ActorPart m_LeftShoe;
		protected ActorPart m_RightShoe;

		protected float m_fLeftArmSinOffset;
		protected float m_fRightArmSinOffset;

		protected float m_fDamageHeadTime;
		protected Rectangle m_DamageHeadSrcRect;

		public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
		{
			if (Health > 0.0f)
			{
				Vector2 v = Location - center;
				float l = v.Length();
				v.Normalize();

				float multiplier = 1.0f;
				// Damage falls off linearly between the two radii. With a critical radius of 50,
				// an outer radius of 150 and a distance of 100, the multiplier is 0.5, giving 50
				// damage and a 400 upward impulse; beyond the outer radius it is 0.
				if (l > fCriticalDamageRadius)
				{
					multiplier = 1.0f - MathHelper.Clamp((l - fCriticalDamageRadius) / (fDamageRadius-fCriticalDamageRadius), 0.0f, 1.0f);
				}

				m_Impulse += (new Vector2(0.0f, -1.0f) * 800.0f * multiplier);
				float damage = 100.0f * multiplier;
				m_fHealth -= damage;

				m_Head.DamageAngle = 1.25f;
				m_Body.DamageAngle = 0.5f;
				m_RightArm.DamageAngle = 1.0f;

				Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(Location - new Vector2(0.0f, 8.0f), Game1.ZombieBloodSplatterColor, 1.0f));

				// Only a blast within the critical radius gibs the zombie and removes it from the
				// world. A weaker blast that still kills it switches to state 1 and leaves a body.
				if (multiplier >= 1.0f)
				{
					Die();
					m_bRemoveFromWorld = true;
					AddExplosionGibs();
					Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0.0f, 8.0f + 8.0f * (float)Game1.Instance.Rand.NextDouble()), Game1.ZombieBloodSplatterColor));
				}
				else
				{
					if (Health <= 0.0f)
					{
						GotoState(1);
						Die();
					}
				}
			}
		}

		/// <summary>
		/// Ignores hits on an already dead zombie, so blood, sounds and death run only once.
		/// </summary>
		public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
		{
			if (Health > 0.0f)
			{
				base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);

				if (part == m_Head)
				{
					m_Head.DamageAngle = 1.25f;
				}
				else
				{
					m_Body.DamageAngle = 0.5f;
					m_RightArm.DamageAngle = 1.0f;
				}
				// Shows the damaged head for 0.15 seconds; Update restores the normal head
				// afterward.
				m_fDamageHeadTime = 0.15f;
				Game1.Instance.Audio.PlayBloodCue();
				Game1.Instance.Audio.PlayZombieHitCue();
				Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0.0f, 8.0f), Game1.ZombieBloodSplatterColor, 1.0f));
				Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));

				if (Health <= 0.0f)
				{
					GotoState(1);
					// Death velocity takes X from the impact direction and uses a fixed Y, so a
					// hit along (1,0) gives (300,450).
					Velocity = new Vector2(impactDirection.X, 1.5f) * 300.0f;
					Die();
				}
			}
		}

		/// <summary>
		/// Returns this class's own type rather than the base zombie's.
		/// </summary>
		public override Type GetKillClass()
		{
			return typeof(ZombieRambo);
		}
	}
}
