/*
 * Models one body segment of the worm. Segments are linked into a chain through SetParent; each
 * keeps its own position, breathing scale and floor and wall checks, while hits are passed to the
 * owning WormHead, which holds the health. While alive, Update scales the segment, moves it unless
 * stopped, snaps it to the floor and reverses its horizontal direction against blocks. Once dead
 * it falls and is flagged for removal after 5 s. Stop and Resume recurse down Child links, so a
 * call on the head affects every segment behind it.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
	/// <summary>
	/// This class is used to build the worm body
	/// </summary>
	public class WormSection : Zombie
	{
		protected ActorPart			m_SectionPart;

		/// <summary>
		/// Phase and speed of the breathing scale; the phase passed in per section offsets the
		/// sections from one another.
		/// </summary>
		protected float				m_fSinOffset;
		protected float				m_fSinOffsetSpeed;

		protected WormSection		m_ParentSection;
		protected WormSection		m_ChildSection;

		/// <summary>
		/// Receives forwarded hits; null for the head itself.
		/// </summary>
		protected WormHead			m_WormHead;

		/// <summary>
		/// Extra scale added by hits; it decays to zero in Update.
		/// </summary>
		protected Vector2			m_damageScale;
		protected Vector2			m_scale;
		
		/// <summary>
		/// When set, the segment skips movement and block checks but still breathes and checks the
		/// floor.
		/// </summary>
		protected bool				m_bStopped;

		public ActorPart			SectionPart { get { return m_SectionPart; } }
		public WormSection			Parent { get { return m_ParentSection; } }
		public WormSection			Child { get { return m_ChildSection; } }
		public Vector2				DamageScale
		{
			get { return m_damageScale; }
			set { m_damageScale = value; }
		}

		public WormSection(Rectangle srcRectangle, float sinOffsetDesp, WormHead wormHead)
		{
			m_WormHead					= wormHead;

			// Segments give no money reward; WormHead sets its own.
			m_moneyReward				= 0;
			m_fCollisionHeight			= srcRectangle.Height - 32;
			m_bSphereOrigin				= new Vector2(0, (float)srcRectangle.Height * -0.48f);
			m_bSphereRadius				= (float)srcRectangle.Width * 0.4f;

			m_fSinOffset				= sinOffsetDesp;
			m_fSinOffsetSpeed			= 10;

			#region section part initialization
			int texIndex				= 4;
			m_SectionPart				= new ActorPart();
			m_SectionPart.Texture		= Game1.ZombieTemplates[texIndex];
			m_SectionPart.SourceRectangle = srcRectangle;
			// Pivot near the bottom centre, so the segment stands on its location.
			m_SectionPart.Pivot			= new Vector2(srcRectangle.Width >> 1, srcRectangle.Height - 8);
			m_SectionPart.Location		= new Vector2(0, 0);
			AddPart(m_SectionPart);
			m_SectionPart.Collision.Add(new Rectangle((int)m_SectionPart.Pivot.X, (int)m_SectionPart.Pivot.Y - (srcRectangle.Height >> 1), (int)((float)srcRectangle.Width * 0.7f), (int)((float)srcRectangle.Height * 0.7f)));
			m_SectionPart.DamagePerHit	= 0.25f;
			#endregion


			m_scale						= Vector2.One;
			m_damageScale				= Vector2.Zero;
			m_bStopped					= false;
		}

		/// <summary>
		/// Links the sections in both directions and places this segment half the parent's sprite
		/// width to the right of the parent. A null parent only clears the back link.
		/// </summary>
		public void SetParent(WormSection parent)
		{
			m_ParentSection				= parent;
			if (m_ParentSection != null)
			{
				parent.m_ChildSection	= this;
				Location = parent.Location + new Vector2((float)(parent.SectionPart.SourceRectangle.Width >> 1), 0);
			}
		}

		public override void Update(float fDeltaTime)
		{
			if (Health > 0)
			{
				// The sine is added to m_scale each frame rather than assigned, so the scale
				// swings around its running value and the size of the swing depends on frame time.
				m_fSinOffset				-= m_fSinOffsetSpeed * fDeltaTime;
				float scale					= (float)(Math.Sin(m_fSinOffset)) * 0.003f;
				m_scale						+= new Vector2(scale, scale);
				m_SectionPart.Scale			= m_scale + m_damageScale;

				// Clamping to the range from 0 to the current value lets the damage scale only
				// shrink toward zero; a pop of 0.06 is gone after 0.06 s.
				m_damageScale.X				= MathHelper.Clamp((m_damageScale.X - fDeltaTime), 0, m_damageScale.X);
				m_damageScale.Y				= MathHelper.Clamp((m_damageScale.Y - fDeltaTime), 0, m_damageScale.Y);

				// Off the floor, the segment drops straight down at the speed of its velocity's
				// length, ignoring direction and impulse.
				if (!m_bStopped)
				{
					if (m_bOnFloor)
						Location				+= (m_Velocity + m_Impulse) * fDeltaTime;
					else
						Location				+= new Vector2(0, m_Velocity.Length()) * fDeltaTime;
				}

				// Impulse loses min(2·dt, 1) of itself each frame, for example 3.2% at dt 0.016.
				m_Impulse					-= m_Impulse * (float)Math.Min(2.0f * fDeltaTime, 1.0f);


				//Check on floor for the chunks
				#region Chunk platform collision
				if (Visible)
				{
					float fraction				= 0;
					Vector2 normal				= Vector2.Zero;
					// Casts from 64 units above down to the location. A hit at fraction 0.5 moves
					// the segment up 32 units onto the floor edge. Invisible segments count as on
					// the floor.
					m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(Location - new Vector2(0, 64),
																					Location,
																					out fraction,
																					out normal);
					if (m_bOnFloor)
					{
						Location += new Vector2(0, (int)((fraction - 1) * 64)); //Set right in the edge
					}
				}
				else
				{
					m_bOnFloor = true;
				}
				#endregion


				//Check blocks collisions
				#region Adjust vertically
				if (!m_bStopped)
				{
					float fraction = 0;
					Vector2 normal = Vector2.Zero;
					Vector2 start = Location - new Vector2(0, 32);
					Actor hitActor = null;
					Vector2 vel = Velocity;
					vel.Normalize();
					// Probes 32 units along the heading from 32 units above the feet. A hit
					// reverses the horizontal velocity and does 4 damage to a barricade.
					if (Game1.Instance.CurrentGameLevel.BlockIntersection(this, start, start + vel * 32, out fraction, out normal, out hitActor))
					{
						if (hitActor != null && hitActor is Barricade)
						{
							(hitActor as Barricade).TakeDamage(4);
						}
						Velocity *= new Vector2(-1, 1);
					}

					// Faces right while moving right; a very small horizontal speed leaves the
					// facing unchanged.
					if (Math.Abs(Velocity.X) > 0.01f)
						Flipped = Velocity.X > 0;
				}
				#endregion
			}
			else
			{
				//Falling down
				m_Velocity						+= new Vector2(0, GravityAccel) * fDeltaTime;
				Location						+= m_Velocity * fDeltaTime;

				//Destroy when timeout
				m_fDeadTime						+= fDeltaTime;
				// Dead segments fall under gravity and are flagged for removal 5 s after death.
				if (m_fDeadTime >= 5.0f)
				{
					m_bRemoveFromWorld				= true;
				}
			}

			foreach(ActorPart part in m_Parts)
			{
				part.Update(fDeltaTime);
			}
		}

		public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
		{
			// Hits on a visible segment go to the head along with the struck part, so the head can
			// pop that section; hidden segments ignore hits.
			if(Visible)
				m_WormHead.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);
		}

		public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
		{
			if(Visible)
				m_WormHead.ApplyRadialDamage(fCriticalDamageRadius, fDamageRadius, center);
		}

		public void Stop()
		{
			m_bStopped = true;
			if (m_ChildSection != null)
				m_ChildSection.Stop();
		}

		public void Resume()
		{
			m_bStopped = false;
			if (m_ChildSection != null)
				m_ChildSection.Resume();
		}

	}
}
