/*
 * Defines a collision layout as line segments in level coordinates, split into separate lists by
 * use: enemy floors, the player floor, blocking lines and character walls. It also registers
 * rectangular splatter areas. Everything is built in the constructor, and the lists are replaced
 * rather than appended to. The playable span runs from x = 181 to x = 1863.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP {
    public class LevelCollision001 : LevelCollision {
        public LevelCollision001() {
            m_floorSegments = new List<LevelCollision.Line>();
            // The sums give these x spans at y 540: 181–557, 1488–1863 and 700–1345. At y 320 the
            // spans are 181–942 and 1103–1863. The gaps between the upper spans leave openings
            // between the ledges.
            m_floorSegments.Add(new LevelCollision.Line(new Vector2(0 + 181, 540), new Vector2(0 + 557, 540)));
            m_floorSegments.Add(new LevelCollision.Line(new Vector2(1307 + 181, 540), new Vector2(1307 + 556, 540)));
            m_floorSegments.Add(new LevelCollision.Line(new Vector2(875 - 175, 540), new Vector2(875 + 470, 540)));
            m_floorSegments.Add(new LevelCollision.Line(new Vector2(0 + 181, 320), new Vector2(759 + 183, 320)));
            m_floorSegments.Add(new LevelCollision.Line(new Vector2(920 + 183, 320), new Vector2(1864 - 1, 320)));

            m_playerFloorSegments = new List<LevelCollision.Line>();
            // The player gets one floor line at y 810, running across the full span from 181 to
            // 1863.
            m_playerFloorSegments.Add(new LevelCollision.Line(new Vector2(181, 810), new Vector2(1721 + 142, 810)));

            m_blockingSegments = new List<LevelCollision.Line>();
            // These form a box: two vertical lines at x 181 and x 1863 from y 732 down to 1250,
            // and a horizontal line at y 812 joining them.
            m_blockingSegments.Add(new LevelCollision.Line(new Vector2(181, 1250), new Vector2(181, 732)));
            m_blockingSegments.Add(new LevelCollision.Line(new Vector2(1864 - 1, 732), new Vector2(1864 - 1, 1250)));
            m_blockingSegments.Add(new LevelCollision.Line(new Vector2(1864 - 1, 812), new Vector2(181, 812)));

            m_blockCharacterSegments = new List<LevelCollision.Line>();
            // These are full-height walls at the two span edges, running from y 0 to 1250.
            m_blockCharacterSegments.Add(new LevelCollision.Line(new Vector2(181, 1250), new Vector2(181, 0)));
            m_blockCharacterSegments.Add(new LevelCollision.Line(new Vector2(1864 - 1, 0), new Vector2(1864 - 1, 1250)));

            // In every call the second pair of numbers is larger than the first. Some areas are
            // only a few pixels thick, such as 899–907 wide or 545–553 high.
            this.AddSplatterArea(230, 120, 609, 319);
            this.AddSplatterArea(235 - 55, 320, 306 + 396, 899);
            this.AddSplatterArea(1440, 120, 1819, 319);
            this.AddSplatterArea(1343, 320, 1864, 899);
            this.AddSplatterArea(754, 665, 879, 809);
            this.AddSplatterArea(1165, 665, 1289, 809);
            this.AddSplatterArea(899, 287, 907, 899);
            this.AddSplatterArea(1126, 287, 1134, 899);
            this.AddSplatterArea(0 + 701, 328 - 2, 242 + 700, 334);
            this.AddSplatterArea(761 + 341, 328, 1341, 334);
            this.AddSplatterArea(553 + 175, 545, 1329, 553);
        }
    }
}
