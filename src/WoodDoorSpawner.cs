/*
 * A zombie spawner drawn as a wooden door. Its zombies are created up front as grey, hidden actors
 * and released one at a time in white through the level. The base ZombieSpawner drives m_iState
 * and the spawn hooks. In state 1 the door wobbles and plays random hit sounds. In state 2 it
 * shows an opened door with the waiting zombies behind it. The spawner also drives a "WINDOW"
 * light on the level's panel-lights actor by comparing its state with the level's window spawner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    public class WoodDoorSpawner : ZombieSpawner
    {
        protected SpriteDef m_sprDoor;
        protected SpriteDef m_sprDoorFrame;
        protected SpriteDef m_sprOpenedDoor;
        protected float m_fTimeToHitSound;
        protected float m_fDoorSizeSinOffset;
        protected List<Actor> m_Zombies;
        protected int m_PanelLightsId;
        protected PanelLightsActor m_PanelLightsActor;
        protected WindowSpawner m_WindowSpawner;

        //
        // Constructor/Destructor
        //
        public WoodDoorSpawner()
        {
            m_sprDoor = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.WoodDoor01);
            m_sprDoorFrame = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.WoodDoorFrame01);
            m_sprOpenedDoor = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.WoodDoor02);
            // If several panel-lights actors exist, the last one found wins.
            foreach(Actor actor in Game1.Instance.CurrentGameLevel.LevelDesc.LevelActors)
            {
                if (actor is PanelLightsActor)
                {
                    m_PanelLightsActor = (PanelLightsActor)actor;
                    m_PanelLightsId = m_PanelLightsActor.FindLight("WINDOW");
                }
            }
            // Likewise keeps the last WindowSpawner in the level, whose State is compared in
            // Update.
            foreach (ZombieSpawner zombieSpawner in Game1.Instance.CurrentGameLevel.LevelDesc.ZombieSpawners)
            {
                if (zombieSpawner is WindowSpawner)
                {
                    m_WindowSpawner = (WindowSpawner)zombieSpawner;
                }
            }
        }

        //
        // Operations
        //
        public override void Reset()
        {
            // The list exists only after OnSpawnAboutToStart, hence the null check.
            if (m_Zombies != null)
            {
                m_Zombies.Clear();
            }
            base.Reset();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            if (m_iState == 1)
            {
                // Door hits sound at random gaps of 0.25 to 0.75 s. The wobble phase advances 20
                // radians per second.
                m_fTimeToHitSound -= fDeltaTime;
                if (m_fTimeToHitSound <= 0)
                {
                    m_fTimeToHitSound = 0.25f + (float)Game1.Instance.Rand.NextDouble() * 0.5f;
                    Game1.Instance.Audio.PlayCue("DoorHit");
                }
                m_fDoorSizeSinOffset += fDeltaTime * 20;

                // When the window spawner is in a different state that is not 2, the light is
                // enabled with value 7.
                if (m_iState != m_WindowSpawner.State)
                {
                    if (m_WindowSpawner.State != 2)
                    {
                        m_PanelLightsActor.EnableLight(m_PanelLightsId, 7);
                    }
                }
            }
            else if (m_iState == 2)
            {
                // In state 2, a mismatch with the window spawner sets the light with value -1.
                if (m_iState != m_WindowSpawner.State)
                {
                    m_PanelLightsActor.EnableLight(m_PanelLightsId, -1);
                }
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            Vector2 drawLocation = new Vector2(m_SpawnPoint.X - ViewLocation.X, m_SpawnPoint.Y - ViewLocation.Y - 1);
            // Anchor sprites by their bottom centre on the spawn point, drawn one pixel higher.
            Vector2 sprLocation = drawLocation - new Vector2(m_sprDoor.srcRect.Width >> 1, m_sprDoor.srcRect.Height);

            if (m_iState == 2)
            {
                // Waiting zombies are drawn before the opened-door sprite, which is shifted 10
                // pixels left.
                if (m_Zombies != null)
                {
                    foreach (Actor actor in m_Zombies)
                    {
                        actor.Draw(batch, ViewLocation);
                    }
                }
                batch.Draw(m_sprOpenedDoor.texture, sprLocation - new Vector2(10, 0), m_sprOpenedDoor.srcRect, Color.White);
            }
            else if (m_iState == 1)
            {
                float scale = 1 + (float)Math.Sin(m_fDoorSizeSinOffset) * 0.02f;
                // Scale swings between 0.98 and 1.02, and the anchor offset is scaled too so the
                // bottom centre stays put. A 64 by 128 door at scale 1.02 is offset by 32.64 and
                // 130.56.
                sprLocation = drawLocation - new Vector2(m_sprDoor.srcRect.Width >> 1, m_sprDoor.srcRect.Height) * scale;
                batch.Draw(m_sprDoor.texture, sprLocation, m_sprDoor.srcRect, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            }
            else
            {
                batch.Draw(m_sprDoor.texture, sprLocation, m_sprDoor.srcRect, Color.White);
            }

            // The frame is drawn last in every state, nudged 0.5 right and 6 down.
            sprLocation = drawLocation - new Vector2(m_sprDoorFrame.srcRect.Width >> 1, m_sprDoorFrame.srcRect.Height) + new Vector2(0.5f, 6);
            batch.Draw(m_sprDoorFrame.texture, sprLocation, m_sprDoorFrame.srcRect, Color.White);
        }

        //
        // Helpers
        //
        protected override void OnSpawnAboutToStart()
        {
            base.OnSpawnAboutToStart();
            // Creates an actor for every spawn record at once. Each faces a random way with even
            // odds, is placed 8 up and 5 right unless flipped, and is tinted grey until released.
            m_Zombies = new List<Actor>();
            foreach(SpawnRecord record in m_SpawnList)
            {
                Actor actor = Spawn(record);
                actor.Flipped = (Game1.Instance.Rand.Next(100) < 50);
                actor.Location = (actor.Flipped) ? m_SpawnPoint + new Vector2(0, -8) : m_SpawnPoint + new Vector2(5, -8);
                m_Zombies.Add(actor);

                foreach(ActorPart part in actor.ActorParts)
                {
                    part.ChangeColorRecursive(Color.Gray);
                }
            }
            // Reversed so releases run from the last record to the first.
            m_Zombies.Reverse();
        }

        protected override void OnSpawnZombie(SpawnRecord r)
        {
            // Pops the front of the list, so each call needs a waiting actor left from
            // OnSpawnAboutToStart. The record argument is not consulted. The actor is moved to the
            // spawn point, restored to white and added to the level.
            Actor zombie = m_Zombies[0];
            m_Zombies.RemoveAt( 0 );
            zombie.Location = m_SpawnPoint;
            foreach (ActorPart part in zombie.ActorParts)
            {
                part.ChangeColorRecursive(Color.White);
            }
            Game1.Instance.CurrentGameLevel.AddActor(zombie);
        }

        protected override void OnStartSpawn()
        {
            base.OnStartSpawn();
            // Door sounds bracket the spawn: one cue at start and another when finished.
            Game1.Instance.Audio.PlayCue("DoorOpen");
        }

        protected override void OnSpawnFinished()
        {
            base.OnSpawnFinished();
            Game1.Instance.Audio.PlayCue("DoorClose");
        }
    }
}
