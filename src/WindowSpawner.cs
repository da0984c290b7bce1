/*
 * Shows a window frame with two doors at the spawn point and lets zombies out through it. When
 * spawning is about to start, it builds every actor from the spawn list up front, tints them gray
 * and queues them. Each OnSpawnZombie then takes the front of that queue, restores its colour,
 * moves it to the spawn point and adds it to the level. Update drives the panel light and the door
 * wobble phase from the inherited state. Draw shows wobbling doors in state 1 and, in state 2,
 * doors pushed 32 pixels apart with the queued zombies visible behind the frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class WindowSpawner : ZombieSpawner
    {
        protected SpriteDef m_sprDoor;
        protected SpriteDef m_sprFrame;
        protected float m_fDoorSizeSinOffset;
        /// <summary>
        /// Null until the first OnSpawnAboutToStart, which is why Reset and Draw check it before
        /// use.
        /// </summary>
        protected List<Actor> m_Zombies;
        protected int m_PanelLightsId;
        protected PanelLightsActor m_PanelLightsActor;

        public WindowSpawner(): base()
        {
            m_sprDoor = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.WindowDoor01);
            m_sprFrame = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.WindowFrame01);

            foreach (Actor actor in Game1.Instance.CurrentGameLevel.LevelDesc.LevelActors)
            {
                if (actor is PanelLightsActor)
                {
                    m_PanelLightsActor = (PanelLightsActor)actor;
                    m_PanelLightsId = m_PanelLightsActor.RegisterLight(new Vector2(1508.0f, 581.0f),
                        Game1.Instance.SpriteDict.GetSprDef(SpriteDict.PanelLight02), "WINDOW");
                }
            }
        }

        public override void Reset()
        {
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
                // The phase grows by 20 radians per second, so the door scale in Draw completes a
                // cycle about every 0.31 seconds.
                m_fDoorSizeSinOffset += fDeltaTime * 20.0f;
                m_PanelLightsActor.EnableLight(m_PanelLightsId, 7.0f);
            }
            else if (m_iState == 2)
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, -1.0f);
            }
            else
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, 0.0f);
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Spawn point in screen space, raised one pixel; the frame offset is applied to this
            // position.
            Vector2 pos = new Vector2(m_SpawnPoint.X - ViewLocation.X, m_SpawnPoint.Y - ViewLocation.Y - 1);
            // Door anchors are fixed level coordinates shifted by half the door sprite size, so
            // they do not follow m_SpawnPoint.
            Vector2 doorPosLeft = new Vector2(145.0f, 139.0f) - ViewLocation + 
                new Vector2(m_sprDoor.srcRect.Width >> 1, m_sprDoor.srcRect.Height >> 1);
            Vector2 doorPosRight = new Vector2(181.0f, 139.0f) - ViewLocation + 
                new Vector2(m_sprDoor.srcRect.Width >> 1, m_sprDoor.srcRect.Height >> 1);

            if (m_iState == 2)
            {
                // Queued zombies are drawn first so that the frame and doors painted after them
                // cover them.
                if (m_Zombies != null)
                {
                    foreach (Actor actor in m_Zombies)
                    {
                        actor.Draw(batch, ViewLocation);
                    }
                }
                
                batch.Draw(m_sprFrame.texture, pos - new Vector2((m_sprFrame.srcRect.Width >> 1) + 22.0f, m_sprFrame.srcRect.Height - 35.0f),
                    m_sprFrame.srcRect, Color.White, 0.0f, m_sprFrame.pivot, 1.0f,
                    SpriteEffects.None, 0.0f);

                // Each door moves 32 pixels outward, the left one to the left and the right one to
                // the right.
                batch.Draw(m_sprDoor.texture, doorPosLeft - new Vector2(32.0f, 0.0f),
                    m_sprDoor.srcRect, Color.White, 0.0f, m_sprDoor.pivot, 1.0f,
                    SpriteEffects.None, 0.0f);
                batch.Draw(m_sprDoor.texture, doorPosRight + new Vector2(32.0f, 0.0f),
                    m_sprDoor.srcRect, Color.White, 0.0f, m_sprDoor.pivot, 1.0f,
                    SpriteEffects.None, 0.0f);

                return;
            }

            float fSizeModifierSin;

            if (m_iState == 1)
            {
                // Scale swings between 0.975 and 1.025; a phase of π/2 gives a sine of 1 and a
                // scale of 1.025.
                fSizeModifierSin = (float)Math.Sin(m_fDoorSizeSinOffset) * 0.025f + 1.0f;
                batch.Draw(m_sprDoor.texture, doorPosRight, m_sprDoor.srcRect, Color.White,
                    0.0f, m_sprDoor.pivot, fSizeModifierSin, SpriteEffects.None, 0.0f);

                batch.Draw(m_sprDoor.texture, doorPosLeft, m_sprDoor.srcRect, Color.White,
                    0.0f, m_sprDoor.pivot, fSizeModifierSin, SpriteEffects.None, 0.0f);
            }
            else
            {
                batch.Draw(m_sprDoor.texture, doorPosRight, m_sprDoor.srcRect, Color.White,
                    0.0f, m_sprDoor.pivot, 1.0f, SpriteEffects.None, 0.0f);

                batch.Draw(m_sprDoor.texture, doorPosLeft, m_sprDoor.srcRect, Color.White,
                    0.0f, m_sprDoor.pivot, 1.0f, SpriteEffects.None, 0.0f);
            }
            
            batch.Draw(m_sprFrame.texture, pos - new Vector2((m_sprFrame.srcRect.Width >> 1) + 22.0f, m_sprFrame.srcRect.Height - 35.0f),
                m_sprFrame.srcRect, Color.White, 0.0f, m_sprFrame.pivot, 1.0f,
                SpriteEffects.None, 0.0f);
        }

        protected override void OnSpawnAboutToStart()
        {
            base.OnSpawnAboutToStart();
            // Replaced on every call, so any actors still queued from an earlier call are dropped.
            m_Zombies = new List<Actor>();
            foreach (ZombieSpawner.SpawnRecord sr in m_SpawnList)
            {
                Actor newActor = Spawn(sr);
                // Next(100) returns 0 to 99, so the values 0 to 49 flip the actor, a 50 percent
                // chance.
                newActor.Flipped = Game1.Instance.Rand.Next(100) < 50;
                // Flipped actors start 23 units left of the spawn point, unflipped ones 15 units
                // left.
                newActor.Location = newActor.Flipped ? m_SpawnPoint + new Vector2(-(3.0f + 20.0f), 0.0f) : m_SpawnPoint + new Vector2(-(3.0f + 12.0f), 0.0f);
                m_Zombies.Add(newActor);

                foreach (ActorPart apart in newActor.ActorParts)
                {
                    apart.ChangeColorRecursive(Color.Gray);
                }
            }

            // Reversed so that index 0, which OnSpawnZombie takes first, is the actor built from
            // the last spawn record.
            m_Zombies.Reverse();
        }

        protected override void OnSpawnZombie(ZombieSpawner.SpawnRecord r)
        {
            // Requires OnSpawnAboutToStart to have filled m_Zombies with at least one queued
            // actor.
            Actor actor = m_Zombies[0];
            m_Zombies.RemoveAt(0);
            actor.Location = m_SpawnPoint;

            foreach (ActorPart apart in actor.ActorParts)
            {
                apart.ChangeColorRecursive(Color.White);
            }

            Game1.Instance.CurrentGameLevel.AddActor(actor);
        }
    }
}
