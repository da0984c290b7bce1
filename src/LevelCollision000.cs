using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP {
    /// <summary>
    /// Collision map 0, used by levels that set m_levelCollision to 0.
    /// </summary>
    public class LevelCollision000 : LevelCollision {
        public LevelCollision000() {

            // floor segments ( zombies will collide with this and also bullets )
            m_floorSegments = new List<Line>();
            m_floorSegments.Add(new Line(new Vector2(185, 744), new Vector2(737, 744)));
            m_floorSegments.Add(new Line(new Vector2(1313, 744), new Vector2(1785, 744)));
            m_floorSegments.Add(new Line(new Vector2(409, 520), new Vector2(1529, 520)));

            // Player floor segments ( player will collide with this and also bullets )
            m_playerFloorSegments = new List<Line>();
            // Runs from right to left, unlike the zombie floors above it.
            m_playerFloorSegments.Add(new Line(new Vector2(1785, 1000), new Vector2(185, 1000)));

            // blocking segments ( bullets will collide with this )
            m_blockingSegments = new List<Line>();
            m_blockingSegments.Add(new Line(new Vector2(185, 1250), new Vector2(185, 32)));
            m_blockingSegments.Add(new Line(new Vector2(1785, 32), new Vector2(1785, 1250)));
            m_blockingSegments.Add(new Line(new Vector2(185, 296), new Vector2(1785, 296)));
            // Sits 8 pixels below the player floor at y 1000, so bullets that pass the floor are
            // stopped just under it.
            m_blockingSegments.Add(new Line(new Vector2(1785, 1008), new Vector2(185, 1008)));

            // block character segments ( character will collide with this )
            m_blockCharacterSegments = new List<Line>();

            // Covers the whole level extent used by Level005 (1970 x 1110), so splatter is allowed
            // anywhere.
            AddSplatterArea(0, 0, 1970, 1110);
		}
    }
}
