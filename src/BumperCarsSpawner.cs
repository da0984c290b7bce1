/*
 * Spawns zombies at one point and keeps each new one in a list, drawing it itself and letting it
 * pass through blocks until it is more than 324 units from the spawn point. At that point it hands
 * the zombie back by clearing its draw coordinator and turning block checks back on. The
 * constructor registers a panel light, and Update sets that light from the inherited state and
 * from whether any cars are still held.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class BumperCarsSpawner : ZombieSpawner
    {
        protected int m_PanelLightsId;
        protected PanelLightsActor m_PanelLightsActor;

        /// <summary>
        /// Kept squared so Update can compare it with DistanceSquared without taking a square root;
        /// 324*324 = 104976.
        /// </summary>
        protected float m_fReleaseDistSq;

        protected List<Actor> m_Cars;

        public BumperCarsSpawner()
            : base()
        {
            m_Cars = new List<Actor>();
            m_fReleaseDistSq = 324.0f*324.0f;
            // Every PanelLightsActor in the level gets a light registered, and the two fields end
            // up holding the last one found.
            foreach (Actor actor in Game1.Instance.CurrentGameLevel.LevelDesc.LevelActors)
            {
                if (actor is PanelLightsActor)
                {
                    m_PanelLightsActor = (PanelLightsActor)actor;
                    m_PanelLightsId = m_PanelLightsActor.RegisterLight(new Vector2(1544.0f, 625.0f),
                        Game1.Instance.SpriteDict.GetSprDef(SpriteDict.PanelLight02), "BUMPERCARS");
                }
            }
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (m_iState == 2 || m_Cars.Count > 0)
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, -1.0f);
            }
            else if (m_iState == 1)
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, 7.0f);
            }
            else
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, 0.0f);
            }

            // The index only advances when nothing is removed, because RemoveAt shifts the next
            // car into slot i. A car at offset (324, 1) has a squared distance of 104977 and is
            // released; one at (324, 0) gives exactly 104976 and stays.
            for (int i = 0; i < m_Cars.Count; )
            {
                float fDist = Vector2.DistanceSquared(m_SpawnPoint, m_Cars[i].Location);
                if (fDist > m_fReleaseDistSq)
                {
                    m_Cars[i].DrawCoordinator = null;

                    // The cast holds because OnSpawnZombie only adds Zombie instances to m_Cars.
                    Zombie zeruga = (Zombie)m_Cars[i];
                    zeruga.IgnoreBlocks = false;

                    m_Cars.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (Actor actor in m_Cars)
            {
                actor.Draw(batch, ViewLocation);
            }
        }

        protected override void OnSpawnZombie(ZombieSpawner.SpawnRecord r)
        {
            Zombie newActor = (Zombie)Spawn(r);
            newActor.Location = m_SpawnPoint;

            // While this spawner is the draw coordinator, its Draw paints the car; Update clears
            // it once the car leaves the release radius.
            newActor.DrawCoordinator = this;
            newActor.IgnoreBlocks = true;
            Game1.Instance.CurrentGameLevel.AddActor(newActor);

            m_Cars.Add(newActor);
        }
    }
}
