/*
 * Builds one fixed collision layout from straight Line segments in its constructor: general floor
 * lines, a single player floor, blocking lines, vertical character-blocking walls and three
 * splatter areas. Several floor lines share end points, so they join into continuous stepped or
 * sloped surfaces.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class LevelCollision002 : LevelCollision
    {
        public LevelCollision002()
        {
            m_floorSegments = new List<Line>();              
            m_floorSegments.Add(new Line(new Vector2(100, 279), new Vector2(339, 279)));
            m_floorSegments.Add(new Line(new Vector2(330, 325), new Vector2(478, 325)));
            // Starts where the previous line ends at (478, 325), so the two form one continuous
            // surface that then runs to y 336.
            m_floorSegments.Add(new Line(new Vector2(478, 325), new Vector2(577, 336)));
            
            m_floorSegments.Add(new Line(new Vector2(1830, 420), new Vector2(2300, 420)));
            m_floorSegments.Add(new Line(new Vector2(2364, 759), new Vector2(3000 , 759)));
            // Listed right to left, these three lines still chain from (1590, 200) through (1670,
            // 325) and (1750, 385) to (1830, 420), where the flat line above begins.
            m_floorSegments.Add(new Line(new Vector2(1750, 385), new Vector2(1830, 420)));
            m_floorSegments.Add(new Line(new Vector2(1670, 325), new Vector2(1750, 385)));
            m_floorSegments.Add(new Line(new Vector2(1590, 200), new Vector2(1670, 325)));
            m_playerFloorSegments = new List<Line>();                      
            m_playerFloorSegments.Add(new Line(new Vector2(0, 808), new Vector2(2560, 808)));

            m_blockingSegments = new List<Line>();
            m_blockingSegments.Add(new Line(new Vector2(2560, 812), new Vector2(0, 812)));
            // Vertical line at x 339, where the first floor line ends, spanning the height gap
            // from y 279 down to the second floor line at y 325.
            m_blockingSegments.Add(new Line(new Vector2(339, 279), new Vector2(339, 325)));

            m_blockCharacterSegments = new List<Line>();
            m_blockCharacterSegments.Add(new Line(new Vector2(185, 910), new Vector2(185, 0)));
            m_blockCharacterSegments.Add(new Line(new Vector2(2375, 910), new Vector2(2375, 0)));
            m_blockCharacterSegments.Add(new Line(new Vector2(3000, 800), new Vector2(3000, 0)));

            // The first two areas touch: the second ends at 464 and the first starts at 465.
            AddSplatterArea(0, 465, 439, 800);              
            AddSplatterArea(0, 171, 478, 464);  
            AddSplatterArea(479, 325, 576, 442);  
        }
    }
}
