/*
 * Drives the head of a segmented worm enemy, which holds the health for the whole chain of
 * WormSection bodies behind it. Update runs a mouth cycle: closed for about 7 seconds while the
 * worm crawls, then open for about 10 seconds with the chain stopped while up to five crawlers are
 * fired at the player. Bullet and radial hits on any section end up here. This class lowers its
 * own health, copies it into every child section and tints all sections through SetDamageColor. On
 * death it bursts every section. StopSounds ends the walk cue started in the constructor.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
	public class WormHead: WormSection
	{
		/// <summary>
		/// Current pulse amplitude and speed of the open-mouth tentacles; a crawler spawn spikes
		/// them and Update eases them back to these starting values.
		/// </summary>
		protected float				m_fMouthAmplitude = 0.05f;
        protected float				m_fMouthSinSpeed = 8.0f;

		protected bool				m_bOpenMouth;
		/// <summary>
		/// Seconds left to show the damaged head sprite; hits set it to 0.1.
		/// </summary>
		protected float				m_fDamageTime;
		protected float				m_fHeadSinOffset;
		/// <summary>
		/// Open-mouth timers: seconds toward the next crawler, seconds since the mouth last opened
		/// or closed, and the count of crawlers spawned during the current opening.
		/// </summary>
		protected float				m_fSplitTime;
		protected float				m_fMouthTime;
		protected int				m_iNumSplits;

		protected ActorPart			m_TentaclesPart;

		protected Rectangle			m_normalSrcPart;
		protected Rectangle			m_damageSrcRect;
		protected Rectangle			m_ClosedMouthSrcRect;
		protected Rectangle			m_OpenMouthSrcRect;

		protected float				m_fMouthSinOffset;
		protected float				m_fDamageColorTime;
		protected float				m_fDamageColorValue;

		/// <summary>
		/// Seconds since the last hit scream; bullet hits scream only once this reaches 2, and
		/// radial hits reset it.
		/// </summary>
		protected float				m_fLastHitScreamSound;

		/// <summary>
		/// Kept so StopSounds can stop this cue.
		/// </summary>
		protected Cue				m_WalkCue;


		/// <summary>
		/// Passes no phase and no head reference to the base, because the head handles its own hits
		/// instead of forwarding them. It then replaces the base section's pivot, location and
		/// collision, adds the tentacles as a child part, and starts with the mouth closed.
		/// </summary>
		public WormHead(Rectangle srcRectangle):
			base(srcRectangle, 0, null)
		{
			m_moneyReward				= 1000;

			m_normalSrcPart				= srcRectangle;
			m_damageSrcRect				= new Rectangle(231, 165, 113, 101);
			m_ClosedMouthSrcRect		= new Rectangle(0, 267, 69, 77);
			m_OpenMouthSrcRect			= new Rectangle(348, 163, 163, 162);

			// With zero speed the base breathing phase stays at 0, so sin adds nothing and the
			// head's accumulated scale stays at one.
			m_fSinOffsetSpeed			= 0;

			// Pivot at the sprite centre, raised by 45% of its height, unlike body sections, which
			// pivot near the bottom.
			m_SectionPart.Pivot			= new Vector2(srcRectangle.Width >> 1, srcRectangle.Height >> 1);
			m_SectionPart.Location		= new Vector2(0, (float)srcRectangle.Height * -0.45f);

			// The base constructor's collision box is discarded, so the head has only this centred
			// one.
			m_SectionPart.Collision.Clear();
			m_SectionPart.Collision.Add(new Rectangle((int)m_SectionPart.Pivot.X, (int)m_SectionPart.Pivot.Y, (int)((float)srcRectangle.Width * 0.7f), (int)((float)srcRectangle.Height * 0.7f)));
			m_SectionPart.DamagePerHit = 0.25f;

			// Tentacles share the section texture and hang off the head part as a child part.
			m_TentaclesPart = new ActorPart();
			m_TentaclesPart.Texture = m_SectionPart.Texture;
			m_TentaclesPart.SourceRectangle = m_ClosedMouthSrcRect;
			m_TentaclesPart.Pivot = new Vector2(32, 15);
			m_TentaclesPart.Location = new Vector2(-4, -4);
			m_SectionPart.AddChildPart(m_TentaclesPart);

			Game1.Instance.Audio.PlayCue("MonsterScream");
			m_WalkCue					= Game1.Instance.Audio.GetCue("ZombieWalk");
			m_WalkCue.Play();

			// Sets the closed sprite, resets the mouth timer and calls Resume, so the chain starts
			// moving.
			CloseMouth();
		}


		/// <summary>
		/// Runs only the head behaviour; base.Update is called last so movement, floor checks and
		/// part updates use the values set here.
		/// </summary>
		public override void Update(float fDeltaTime)
		{
			//Set the damage if still alive
			if (Health > 0)
			{
				m_fLastHitScreamSound += fDeltaTime;
				if (m_fDamageTime > 0)
				{
					// The damaged sprite shows while the timer stays positive. On the frame it
					// runs out, the normal sprite and tentacle offset are restored once. After
					// that this block is skipped until the next hit.
					m_fDamageTime -= fDeltaTime;
					if (m_fDamageTime > 0)
					{
						m_SectionPart.SourceRectangle = m_damageSrcRect;
						m_TentaclesPart.Location = m_bOpenMouth ? new Vector2(-4, 4) : new Vector2(-4, -8);
					}
					else
					{
						m_SectionPart.SourceRectangle = m_normalSrcPart;
						m_TentaclesPart.Location = m_bOpenMouth ? new Vector2(-4, 12) : new Vector2(-4, -4);
					}
				}

				//Head sin offset
				m_fHeadSinOffset += fDeltaTime * 6.0f;
				// Adds a small vertical delta each frame instead of setting a position, so the
				// head bobs around its current location.
				m_SectionPart.Location += new Vector2(0, (float)(Math.Sin(m_fHeadSinOffset)) * 0.25f);
				m_SectionPart.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.1f;

				//Mouth sin offset
				m_TentaclesPart.Rotation = (float)Math.Cos(m_fHeadSinOffset) * 0.1f;
				// Hit pop scale for the tentacles; while the mouth is open it is overwritten by
				// the pulse below.
				m_TentaclesPart.Scale = Vector2.One + m_damageScale;

				m_fMouthTime			+= fDeltaTime;
				if (m_bOpenMouth)
				{
					// Eases amplitude and speed back toward 0.05 and 8 after a spawn sets them to
					// 0.25 and 90, giving a short fast throb for each crawler.
					m_fMouthAmplitude = MathHelper.SmoothStep(m_fMouthAmplitude, 0.05f, fDeltaTime * 14.0f);
					m_fMouthSinSpeed = MathHelper.SmoothStep(m_fMouthSinSpeed, 8.0f, fDeltaTime * 14.0f);
					m_fMouthSinOffset	+= m_fMouthSinSpeed * fDeltaTime;

					m_TentaclesPart.Scale = Vector2.One + Vector2.One * (float)Math.Sin(m_fMouthSinOffset) * m_fMouthAmplitude;

					//Automatic spawn a crawler while mouth is open
					if (m_iNumSplits < 5)
					{
						// A crawler spawns every 1.5 s of open time, up to five. If the mouth
						// opens at 0 s, crawlers appear at 1.5, 3.0, 4.5, 6.0 and 7.5 s, and none
						// after that before the close at 10 s.
						m_fSplitTime		+= fDeltaTime;
				
						if (m_fSplitTime >= 1.5f)
						{
							m_fSplitTime		= 0;
							m_iNumSplits++;
							m_fMouthSinSpeed = 90;
							m_fMouthAmplitude = 0.25f;

							//Spawn a crawler
							SplitActor actor = new SplitActor();
							// The crawler starts at the tentacles' pivot in world space and is
							// launched at 500 units per second toward a point 32 units above the
							// player's location.
							actor.Location = m_TentaclesPart.LocalToWorld(m_TentaclesPart.Pivot);
							Vector2 heading = Game1.Instance.CurrentGameLevel.Player.Location - new Vector2(0, 32) - actor.Location;
							heading.Normalize();
							actor.Velocity = heading * 500;
							Game1.Instance.CurrentGameLevel.AddActor(actor);

							//Effect
							SplitExplosion splitEffect = new SplitExplosion(actor.Location, new Color(1, 1, 1), new Color(0.75f, 0.75f, 0.75f));
							Game1.Instance.CurrentGameLevel.AddEffect(splitEffect);
						}
					}

					//Aproximately after 10 seconds close the mouth
					if (m_fMouthTime >= 10)
					{
						// Restores the base pulse speed before closing, so the next opening does
						// not begin at a spawn's spike.
						m_fMouthSinSpeed	= 8;
						CloseMouth();
					}
				}
				//Aproximately each 7 seconds open the mouth
				else if (m_fMouthTime >= 7)
				{
					// Opening resets the split counter and timers and stops the whole chain.
					OpenMouth();
				}
			}
			else
			{
				//Close the mouth when die
				CloseMouth();
			}


			//Damage color time
			if (m_fDamageColorTime > 0)
			{
				// Tint strength is capped at 0.75. A bullet with DamagePerHit 0.25 and multiplier
				// 1 gives 0.875, which shows as 0.75, and a radial hit's 40 is capped the same
				// way. White is applied once when the timer ends, clearing the tint on every
				// section.
				Color damageColor = Color.Lerp(Color.White, Color.Red, Math.Min(m_fDamageColorValue, 0.75f));
				m_fDamageColorTime -= fDeltaTime;
				if (m_fDamageColorTime <= 0)
				{
					m_fDamageColorTime = 0;
					damageColor = Color.White;
				}
				SetDamageColor(damageColor);
				
			}


			base.Update(fDeltaTime);
		}

		public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
		{
			base.Draw(batch, ViewLocation);

			if (Health > 0)
			{
				// The bar sits 120 units above the head and reads health out of 100; it turns red
				// once health is 25 or less.
				Game1.Instance.DrawProgressBar(Location - ViewLocation - new Vector2(0, 120),
												Health / 100.0f,
												Health > 25.0f ? new Color(0, 200, 0) : new Color(200, 0, 0),
												batch);
			}

		}


		/// <summary>
		/// Sections forward their hits here with the part that was struck. Only the head's
		/// m_fHealth is lowered, and every child section's Health is then overwritten with it.
		/// </summary>
		public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
		{
			if (Health <= 0)
				return;

			// With the section DamagePerHit of 0.25 and a multiplier of 1, each hit removes 0.25
			// health.
			m_fHealth -= part.DamagePerHit * fDamageMultiplier;
			m_fDamageColorTime = 0.08f;
			m_fDamageColorValue = part.DamagePerHit * fDamageMultiplier * 3.5f;

			//Update all worm chunks health
			WormSection child			= m_ChildSection;
			while(child != null)
			{
				child.Health		= m_fHealth;
				child				= child.Child;
			}
			// Shows the damaged head sprite for 0.1 s and pops the struck section's scale by 0.06,
			// which WormSection.Update drains at one unit per second. The part's Owner is cast to
			// WormSection.
			m_fDamageTime				= 0.1f;
			(part.Owner as WormSection).DamageScale = Vector2.One * 0.06f;

			//Play scream sound
			if (m_fLastHitScreamSound >= 2)
			{
				m_fLastHitScreamSound	= 0;
				Game1.Instance.Audio.PlayCue("MonsterScream");
			}

			//Play blood sound
			Game1.Instance.Audio.PlayBloodCue();

			//Add blood effect
			Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 12),
																				GameGlobals.WormBloodColor1,
																				2));

			Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation,
																		GameGlobals.WormBloodColor1,
																		GameGlobals.WormBloodColor2));

			//Check if is dead
			if (Health <= 0)
			{
				//Play scream sound
				Game1.Instance.Audio.PlayCue("MonsterScream");

				// On death, each section from the head down gets a burst and an upward velocity
				// between 100 and 850. The dead branch of WormSection.Update then adds gravity and
				// removes each section after 5 s.
				Die();
				child = this;
				while(child != null)
				{//Burst every section when the monster dies
					SplitExplosion e	= new SplitExplosion(child.Location, new Color(0, 1, 0), new Color(0, 0.7f, 0));
					Game1.Instance.CurrentGameLevel.AddEffect(e);
					child.Velocity		= new Vector2(0, -750 * (float)Game1.Instance.Rand.NextDouble() - 100.0f);
					child = child.Child;
				}
			}
		}


		/// <summary>
		/// Applies a unstopable damage for the worm body chunk
		/// </summary>
		public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
		{
			if (Health <= 0)
				return;

			//Find the closest (to center) section
			float closestDistance		= 0;
			// Scans the whole chain, head included, for the section nearest the blast centre; on a
			// tie the earlier section is kept.
			WormSection closestSection	= null;
			WormSection current			= this;
			while (current != null)
			{
				float distance			= (current.Location - center).Length();
				if (closestSection == null || distance < closestDistance)
				{
					closestSection		= current;
					closestDistance		= distance;
				}

				current = current.Child;
			}

			if (closestSection != null)
			{
				//Apply damege
				fDamageRadius *= 0.5f;
				// Only half the radius counts. With a radius of 200, a section 40 units away gives
				// a factor of 1 - 40/100 = 0.6 and removes 1.5 health; a section 100 or more away
				// takes nothing.
				if (closestDistance < fDamageRadius)
				{
					//Effect
					SplitExplosion e			= new SplitExplosion(closestSection.Location, GameGlobals.WormBloodColor1, GameGlobals.WormBloodColor2);
					Game1.Instance.CurrentGameLevel.AddEffect(e);

					//Health
					m_fDamageTime				= 0.1f;
					closestSection.DamageScale	= Vector2.One * 0.1f;

					float damageFactor			= 1 - MathHelper.Clamp(closestDistance / fDamageRadius, 0, 1);
					m_fHealth					-= 2.5f * damageFactor;
					current						= m_ChildSection;

					//Update all worm chunks health
					while (current != null)
					{
						current.Health = m_fHealth;
						current = current.Child;
					}
					// A longer, stronger tint than a bullet hit. The scream here is not throttled,
					// and it restarts the bullet scream timer.
					m_fDamageColorTime			= 0.5f;
					m_fDamageColorValue			= 40;
					m_fLastHitScreamSound		= 0;
					Game1.Instance.Audio.PlayCue("MonsterScream");
					Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(closestSection.Location - new Vector2(0, 12),
																						GameGlobals.WormBloodColor1,
																						2));
				}
			}

			//Check if is dead
			if (Health <= 0)
			{
				//Play scream sound
				Game1.Instance.Audio.PlayCue("MonsterScream");

				// Death is checked even when the blast was out of range.
				Die();
				current = this;
				while (current != null)
				{//Burst every section when the monster dies
					SplitExplosion e = new SplitExplosion(current.Location, new Color(0, 1, 0), new Color(0, 0.7f, 0));
					Game1.Instance.CurrentGameLevel.AddEffect(e);
					current.Velocity = new Vector2(0, -750 * (float)Game1.Instance.Rand.NextDouble() - 100.0f);
					current = current.Child;
				}
			}
		}


		public override void StopSounds()
		{
			// The cue is cleared after stopping, so repeat calls skip it.
			if(m_WalkCue != null)
			{
				m_WalkCue.Stop(AudioStopOptions.Immediate);
				m_WalkCue = null;
			}

			base.StopSounds();
		}



		/// <summary>
		/// Switches the tentacles to the open sprite and pivot, resets the mouth timer and spawn
		/// count, screams, and halts the whole chain through Stop.
		/// </summary>
		private void OpenMouth()
		{
			m_bOpenMouth							= true;
			m_fMouthTime							= 0;
			m_fSplitTime							= 0;
			m_iNumSplits							= 0;
			m_TentaclesPart.SourceRectangle			= m_OpenMouthSrcRect;
			m_TentaclesPart.Pivot					= new Vector2(75, 78);
			m_TentaclesPart.Location				= new Vector2(-4, 12);
			Game1.Instance.Audio.PlayCue("MonsterScream");
			Stop();
		}

		/// <summary>
		/// Restores the closed sprite and offsets and resets the mouth timer. Update calls this
		/// every frame while dead, and Resume lets the chain move again.
		/// </summary>
		private void CloseMouth()
		{
			m_bOpenMouth					= false;
			m_fMouthTime							= 0;
			m_TentaclesPart.SourceRectangle			= m_ClosedMouthSrcRect;
			m_TentaclesPart.Pivot					= new Vector2(32, 15);
			m_TentaclesPart.Location				= new Vector2(-4, -4);
			Resume();
		}

		private void SetDamageColor(Color color)
		{
			// Walks from the head through Child links so one colour covers the whole body.
			WormSection section = this;
			while (section != null)
			{
				section.SetPartsColor(color);
				section = section.Child;
			}
		}

	}

}
