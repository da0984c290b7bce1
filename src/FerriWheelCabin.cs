/*
 * Models one cabin of a FerriWheelActor that rides a parent part, carries actors standing on its
 * floor, and breaks when overloaded or hit by a blast. Update is called with the part the cabin
 * hangs from. It places and sways the cabin, releases last frame's passengers, then re-collects
 * zombies, humans and falling grenades near the floor and moves them with the cabin. Keeping more
 * than two zombies or humans aboard drains health and blinks the warning light. At zero health it
 * calls Destroy, which flings the passengers, removes the two collision segments and plays
 * effects. Dropping to two or fewer riders restores full health.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
   public class FerriWheelCabin
   {
      /// <summary>
      /// Health runs from 0 to 100. It drops only while overweight and snaps back to 100 otherwise.
      /// Once it reaches 0 the cabin stays destroyed, because the reset happens only in the alive
      /// branch of Update.
      /// </summary>
      protected float m_fHealth;
      protected FerriWheelActor m_FerriWheel;

      protected Vector2 m_relativeLoc;
      protected Vector2 m_location;
      protected float m_rotation;
      /// <summary>
      /// Sway phase. It starts at a random value in [0, 5), so cabins built together swing out of
      /// step.
      /// </summary>
      protected float m_fSinOffset;
      protected float m_fWarningLightIntensity = 1.0f;

      /// <summary>
      /// Ids returned by the collision system. A value of 0 means the segment has not been created
      /// yet, which Update checks before requesting one.
      /// </summary>
      protected int m_BlockSegment1Id;
      protected int m_BlockSegment2Id;

      protected Vector2 m_lastLocation;
      protected float m_fWarningLightSinOffset;
      /// <summary>
      /// Extra sway amplitude. Destroy sets it to 1 and Update decays it back to 0.
      /// </summary>
      protected float m_fCabinExtraRotation;

      /// <summary>
      /// Rebuilt from scratch in each Update, so it lists only the actors found on the floor in the
      /// latest frame.
      /// </summary>
      protected List<Actor> m_Passengers = new List<Actor>();
      public bool m_bOverweight;

      //Cue
      protected Cue m_WarningSound;

      /// <summary>
      /// Shared by every cabin. Update builds the floor and side walls from these values, and
      /// ApplyRadialDamage builds the blast test point.
      /// </summary>
      public static float CabinHalfWidth = 56.0f;
      public static float CabinHeight   = 138.0f;

      public Vector2 Location
      {
         get { return m_location; }
      }

      public float Rotation
      {
         get { return m_rotation; }
      }

      public float WarningLightIntensity
      {
         get { return m_fWarningLightIntensity; }
      }

      public float Health
      {
         get { return m_fHealth; }
      }

      public List<Actor> Passengers
      {
         get { return m_Passengers; }
      }

      public FerriWheelCabin(FerriWheelActor ferriWheel, Vector2 relLoc)
      {
         m_fHealth = 100;
         m_FerriWheel = ferriWheel;
         m_relativeLoc = relLoc;
         m_fSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f;
      }

      public void Update(ActorPart parent, float fDeltaTime)
      {
         m_location  = parent.LocalToWorld(m_relativeLoc);

         m_fSinOffset += 6.0f * fDeltaTime;
         // The amplitude is 0.075 plus the extra rotation. Right after Destroy it is 1.075; the
         // extra part then falls by 0.1 per second and is gone after 10 seconds.
         m_rotation = (float)System.Math.Sin(m_fSinOffset) * (0.075f + m_fCabinExtraRotation);

         if (m_fCabinExtraRotation > 0)
         {
            m_fCabinExtraRotation = System.Math.Max(m_fCabinExtraRotation - fDeltaTime * 0.1f, 0.0f);
         }

         //clear passengers
         List<Actor> lastPassengers = new List<Actor>();

         // Every previous passenger is released first. The draw coordinator is cleared only if it
         // still points at this wheel, and zombies regain TouchKill. Actors still on the floor are
         // taken back on below within the same frame.
         foreach (Actor passenger in m_Passengers)
         {
            lastPassengers.Add(passenger);

            if (passenger.DrawCoordinator == m_FerriWheel)
            {
               passenger.DrawCoordinator = null;
            }
            if (passenger is Zombie)
            {
               (passenger as Zombie).TouchKill = true;
            }
         }
         m_Passengers.Clear();

         if (m_fHealth > 0)
         {
            // Segments are created lazily with zero length and positioned right after. A destroyed
            // cabin has removed them and never reaches this branch again.
            if (m_BlockSegment1Id == 0)
            {
               m_BlockSegment1Id = Game1.Instance.CurrentGameLevel.Collision.AddDynamicZombieBlockingSegment(Vector2.Zero, Vector2.Zero);
            }
            if (m_BlockSegment2Id == 0)
            {
               m_BlockSegment2Id = Game1.Instance.CurrentGameLevel.Collision.AddDynamicZombieBlockingSegment(Vector2.Zero, Vector2.Zero);
            }

            Vector2 hw = new Vector2(CabinHalfWidth, CabinHeight);
            Vector2 l1 = m_location - new Vector2(hw.X, -hw.Y);
            Vector2 l2 = m_location + new Vector2(hw.X, hw.Y);
            Vector2 l3 = (m_location + new Vector2(0, 40.0f));

            // Worked numbers: with l3 = location + (0, 40), the left wall runs from location +
            // (−56, 178) to location + (−56, 103), and the right wall from location + (56, 103) to
            // location + (56, 178). These are two 75-unit vertical segments at the cabin edges.
            Game1.Instance.CurrentGameLevel.Collision.UpdateDynamicZombieBlockingSegment(m_BlockSegment1Id, l3 - new Vector2(hw.X, -hw.Y), (l3 - new Vector2(hw.X, -hw.Y + 75)));
            Game1.Instance.CurrentGameLevel.Collision.UpdateDynamicZombieBlockingSegment(m_BlockSegment2Id, l3 + new Vector2(hw.X, hw.Y - 75), (l3 + new Vector2(hw.X, hw.Y)));

            // Displacement since the last frame, added to each rider so it moves with the cabin.
            Vector2 moveDelta = (m_location - m_lastLocation);
            int passengerCount = 0;
            // The floor is the line at location.y + 138 from x −56 to 56; widening it by 10 on
            // each side makes it −66 to 66.
            l1 -= new Vector2(10, 0);
            l2 += new Vector2(10, 0);

            foreach (Actor actor in Game1.Instance.CurrentGameLevel.Actors)
            {
               // BumperCar and Clown zombies are kept out of this zombie branch.
               if (actor is Zombie && !(actor is ZombieBumperCar) && !(actor is ZombieClown))
               {
                  Zombie zombie = (Zombie)actor;

                  float dist = MathUtils.SqDistPointSegment(l1, l2, zombie.Location);
                  // Comparing the squared distance against 64 accepts actors within 8 units of the
                  // floor line.
                  if (dist < 64)
                  {
                     passengerCount++;
                     // The rider is shifted by the cabin's motion, pinned to floor height and has
                     // its gravity reset, so it stays on the floor instead of falling. TouchKill
                     // is off while riding and is restored when the rider is released.
                     zombie.Location += moveDelta;
                     zombie.Location = new Vector2(zombie.Location.X, l1.Y);
                     zombie.ResetGravity();
                     zombie.DrawCoordinator = m_FerriWheel;
                     zombie.TouchKill = false;
                     m_Passengers.Add(zombie);
                  }
               }
               else
               {
                  if (actor is Human)
                  {
                     Human human = (Human)actor;

                     float dist = MathUtils.SqDistPointSegment(l1, l2, human.Location);
                     if (dist < 64)
                     {
                        passengerCount++;
                        human.Location += moveDelta;
                        human.Location = new Vector2(human.Location.X, l1.Y);
                        human.ResetGravity();
                        human.DrawCoordinator = m_FerriWheel;
                        m_Passengers.Add(human);
                     }
                  }
                  else if (actor is Grenade && actor.MovingDown)
                  {
                     Grenade grenade = (Grenade)actor;

                     float dist = MathUtils.SqDistPointSegment(l1, l2, grenade.Location);
                     if (dist < 64)
                     {
                        grenade.Location += moveDelta;
                        grenade.Location = new Vector2(grenade.Location.X, l1.Y);
                        grenade.Velocity = Vector2.Zero;
                        grenade.ResetGravity();
                        grenade.DrawCoordinator = m_FerriWheel;

                        m_Passengers.Add(grenade);
                     }
                  }
               }
            }

            // An actor missing from last frame's list has just landed, so the landing cue plays
            // once per boarding rather than every frame.
            foreach (Actor actor in m_Passengers)
            {
               if (!lastPassengers.Contains(actor))
               {
                  Game1.Instance.Audio.PlayCue("LandMetal");
               }
            }

            bool bCriticalWeight = false;
            bool bEasyMode = Game1.Instance.PersistentData.Difficulty == 1;
            // Only zombies and humans are counted; three or more make the cabin overweight.
            m_bOverweight = (passengerCount > 2);
            
            if (m_bOverweight)
            {
               // Health drains per second by 0.5 (Difficulty 1) or 0.6, times the number of riders
               // above two. For example, four riders on normal drain 1.2 per second, so full
               // health lasts about 83 seconds.
               m_fHealth -= ((bEasyMode ? 0.5f : 0.6f) * (float)(passengerCount - 2)) * fDeltaTime;

               // The blink speed rises as health falls: 4 above 50, 8 above 25, and 12 otherwise.
               if (m_fHealth > 50)
               {
                  m_fWarningLightSinOffset += fDeltaTime * 4.0f;
               }
               else if (m_fHealth > 25)
               {
                  m_fWarningLightSinOffset += fDeltaTime * 8.0f;
               }
               else
               {
                  m_fWarningLightSinOffset += fDeltaTime * 12.0f;
               }

               // Below 5 health the light stays fully lit, and the critical flag starts the
               // warning cue below.
               if (m_fHealth < 5)
               {
                  bCriticalWeight = true;
                  m_fWarningLightIntensity = 1.0f;
               }
               else
               {
                  m_fWarningLightIntensity = (float)System.Math.Abs(System.Math.Sin(m_fWarningLightSinOffset));
               }

               if (m_fHealth <= 0)
               {
                  Destroy();
               }
            }
            else
            {
               // Any frame with two or fewer riders restores full health and turns the light off,
               // so damage builds only during an unbroken overload.
               m_fHealth = 100;
               m_fWarningLightSinOffset = 0.0f;
               m_fWarningLightIntensity = 0.0f;
            }

            if (bCriticalWeight && m_fHealth > 0)
            {
               // The cue is fetched, played once and kept, so it is not restarted every frame. It
               // is stopped as authored when the critical state ends.
               if (m_WarningSound == null)
               {
                  m_WarningSound = Game1.Instance.Audio.GetCue("CabinWarning");
                  if (m_WarningSound != null)
                  {
                     m_WarningSound.Play();
                  }
               }
            }
            else
            {
               if (m_WarningSound != null)
               {
                  m_WarningSound.Stop(AudioStopOptions.AsAuthored);
                  m_WarningSound = null;
               }
            }
         }
         else
         {
            m_fWarningLightSinOffset = 0.0f;
            m_fWarningLightIntensity = 0.0f;
         }

         // Stored after all uses, so the next frame's moveDelta measures this frame's motion.
         m_lastLocation = m_location;
      }

      public void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
      {
         // The blast test point is the cabin's mid-height, location + (0, 69). Only half the
         // critical radius is tested, and a hit destroys the cabin outright.
         Vector2 shipLoc = m_location + new Vector2(0, CabinHeight * 0.5f);

         if (Vector2.Distance(center, shipLoc) <= (fCriticalDamageRadius * 0.5f))
         {
            Destroy();
         }
      }

      private void Destroy()
      {
         m_fHealth = 0;
         m_fCabinExtraRotation = 1.0f;
         foreach (Actor actor in m_Passengers)
         {
            // The angle is random in [π/4, 3π/4]. Because the sine is negated, the 750-length
            // impulse always has negative y and at most 45° of sideways tilt; for example, π/2
            // gives (0, −750).
            float angle = (float)(Game1.Instance.Rand.NextDouble() * 0.5 * System.Math.PI + (System.Math.PI * 0.25));
            actor.Impulse += (new Vector2((float)System.Math.Cos(angle), (float)-System.Math.Sin(angle)) * 750.0f);

            if (actor.DrawCoordinator == m_FerriWheel)
            {
               actor.DrawCoordinator = null;
            }
            if (actor is Zombie)
            {
               (actor as Zombie).TouchKill = true;
            }
         }

         m_Passengers.Clear();

         // After this, health stays 0, so Update never recreates the segments.
         Game1.Instance.CurrentGameLevel.Collision.RemoveDynamicZombieBlockingSegment(m_BlockSegment1Id);
         Game1.Instance.CurrentGameLevel.Collision.RemoveDynamicZombieBlockingSegment(m_BlockSegment2Id);

         Game1.Instance.Audio.PlayCue("BarricadeDestroy");
         Game1.Instance.CurrentGameLevel.AddEffect(new SmokeEffect(Location));
         Game1.Instance.CurrentGameLevel.AddEffect(new StoneExplosion(Location, 30));

         // Stops any warning cue immediately, unlike the authored stop in Update.
         StopSounds();
      }

      /// <summary>
      /// Clearing the field lets Update fetch a fresh cue if the critical state returns.
      /// </summary>
      public void StopSounds()
      {
         if (m_WarningSound != null)
         {
            m_WarningSound.Stop(AudioStopOptions.Immediate);
            m_WarningSound = null;
         }
      }
   }
}
