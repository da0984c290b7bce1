/*
 * A zombie spawner that stages each spawn as a worm coming out of the ground. The first spawn
 * opens a hole: it plays a sound, adds smoke, and makes Draw render the hole sprite from then on.
 * Every spawn builds a head plus six sections chained parent to child, all starting at the spawn
 * point with the spawn velocity. The first section fades in at once and the other five stay
 * hidden. Update moves a hidden section into the fade list once it is near enough to the spawn
 * point, then raises its alpha until it is opaque. Reset clears both lists and closes the hole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class WormSpawner : ZombieSpawner
    {
        protected bool m_bHoleOpened;
        protected Texture2D m_Texture;
        protected Rectangle m_HoleSrcRect;

        /// <summary>
        /// Invisible sections waiting to come within range of the spawn point.
        /// </summary>
        protected List<WormSection> m_HiddenSections;
        /// <summary>
        /// Visible sections whose alpha is still rising toward 1.
        /// </summary>
        protected List<WormSection> m_FadeSections;

        public WormSpawner()
        {
            m_bHoleOpened = false;
            m_Texture = Game1.SpawnerTextures[0];
            m_HoleSrcRect = new Rectangle(0, 432, 198, 188);
            m_HiddenSections = new List<WormSection>();
            m_FadeSections = new List<WormSection>();
        }

        public override void Reset()
        {
            m_bHoleOpened = false;
            m_HiddenSections.Clear();
            m_FadeSections.Clear();
            base.Reset();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // Si estan ocultas comprobar la lejanía.
            int i = 0;
            // The index advances only when nothing was removed, so RemoveAt never makes the loop
            // skip the next entry.
            while (i < m_HiddenSections.Count)
            {
                // Comprobar si se debe mostrar.
                WormSection section = m_HiddenSections[i];
                float radius = section.SectionPart.SourceRectangle.Width;
                float sqrDist = Vector2.DistanceSquared(m_SpawnPoint, section.Location);
                // The threshold distance is about 0.32 of the section's source width. Example: for
                // width 139, 139² × 0.1 ≈ 1932, which is about 44 units.
                if (sqrDist < radius * radius * 0.1f)
                {
                    // Mostrar.
                    section.Visible = true;
                    // Revealed fully transparent so the fade loop below brings it in smoothly.
                    section.SectionPart.ChangeColorRecursive(MathUtils.CreateColor(Color.White, 0.0f));
                    m_HiddenSections.RemoveAt(i);
                    m_FadeSections.Add(section);
                }
                else
                    ++i;
                
            }

            // Fadein de las partes que se han mostrado.
            i = 0;
            while (i < m_FadeSections.Count)
            {
                WormSection section = m_FadeSections[i];
                // Alpha rises by 2.5 per second, so a section goes from transparent to opaque in
                // 0.4 seconds. Once it reaches 1 it is set to plain white and leaves the list.
                float alpha = section.SectionPart.Color.ToVector4().W + fDeltaTime * 2.5f;
                if (alpha >= 1.0f)
                {
                    section.SectionPart.Color = Color.White;
                    m_FadeSections.RemoveAt(i);
                }
                else
                {
                    section.SectionPart.Color = MathUtils.CreateColor(Color.White, alpha);
                    ++i;
                }
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            if (m_bHoleOpened)
            {
                // Dibujar agujero en la posición del spawner.
                Vector2 drawPos = new Vector2(m_SpawnPoint.X - ViewLocation.X, m_SpawnPoint.Y - ViewLocation.Y - 1);
                // The hole sprite is anchored at its bottom centre, one pixel above the spawn
                // point.
                Vector2 sprLocation = drawPos - new Vector2(m_HoleSrcRect.Width >> 1, m_HoleSrcRect.Height);
                batch.Draw(m_Texture, sprLocation, m_HoleSrcRect, Color.White);
            }
        }

        protected override void OnSpawnZombie(SpawnRecord r)
        {
            // Dibujar agujero sólo la primera vez.
            if (!m_bHoleOpened)
            {
                // The hole stays open for all later spawns until Reset.
                OpenHole();
            }

            // Crear atrezzo gusano.
            WormHead Head = new WormHead(new Rectangle(0, 148, 125, 111));
            Head.Location = m_SpawnPoint;

            WormSection section1 = new WormSection(new Rectangle(0, 0, 119, 117), 0, Head);
            WormSection section2 = new WormSection(new Rectangle(128, 0, 139, 136), 0.7f, Head);
            WormSection section3 = new WormSection(new Rectangle(272, 0, 164, 159), 1.4f, Head);
            WormSection section4 = new WormSection(new Rectangle(128, 0, 139, 136), 2.1f, Head);
            WormSection section5 = new WormSection(new Rectangle(0, 0, 119, 117), 2.8f, Head);
            WormSection section6 = new WormSection(new Rectangle(128, 148, 97, 98), 3.5f, Head);
            section1.Location = m_SpawnPoint;
            section2.Location = m_SpawnPoint;
            section3.Location = m_SpawnPoint;
            section4.Location = m_SpawnPoint;
            section5.Location = m_SpawnPoint;
            section6.Location = m_SpawnPoint;
            // Each section is parented to the one before it, giving a chain from the head down to
            // section six.
            section1.SetParent(Head);
            section2.SetParent(section1);
            section3.SetParent(section2);
            section4.SetParent(section3);
            section5.SetParent(section4);
            section6.SetParent(section5);

            // Añadir atrezzo al level.
            Game1.Instance.CurrentGameLevel.AddActor(section6);
            Game1.Instance.CurrentGameLevel.AddActor(section5);
            Game1.Instance.CurrentGameLevel.AddActor(section4);
            Game1.Instance.CurrentGameLevel.AddActor(section3);
            Game1.Instance.CurrentGameLevel.AddActor(section2);
            Game1.Instance.CurrentGameLevel.AddActor(section1);
            Game1.Instance.CurrentGameLevel.AddActor(Head);

            // Aplicar velocidad inicial.
            Head.Velocity = r.velocity;
            section1.Velocity = r.velocity;
            section2.Velocity = r.velocity;
            section3.Velocity = r.velocity;
            section4.Velocity = r.velocity;
            section5.Velocity = r.velocity;
            section6.Velocity = r.velocity;

            // Establecer estado visual.
            section1.SectionPart.Color = MathUtils.CreateColor(Color.White, 0.0f);
            // Only the first section starts fading immediately. It begins at zero alpha, set just
            // above.
            m_FadeSections.Add(section1);
            section2.Visible = false;
            section3.Visible = false;
            section4.Visible = false;
            section5.Visible = false;
            section6.Visible = false;

            // Dejar el resto ocultos hasta que se acerque el jugador.
            m_HiddenSections.Add(section2);
            m_HiddenSections.Add(section3);
            m_HiddenSections.Add(section4);
            m_HiddenSections.Add(section5);
            m_HiddenSections.Add(section6);
        }

        /// <summary>
        /// Marks the hole open, plays the explosion cue and places smoke half the hole's height
        /// above the spawn point.
        /// </summary>
        protected void OpenHole()
        {
            // Generar agujero.
            m_bHoleOpened = true;

            // Sonido.
            Game1.Instance.Audio.PlayCue("Explosion");

            // Efecto explosión.
            Game1.Instance.CurrentGameLevel.AddEffect(new SmokeBigEffect(m_SpawnPoint - new Vector2(0, m_HoleSrcRect.Height >> 1)));
        }
    }
}
