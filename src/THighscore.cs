/*
 * Holds one high score entry with a name, a score and a date. The two-argument constructor stamps
 * the entry with the local DateTime.Now.
 */
using System;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
	public class THighscore
	{
		public string Gamertag;
		public int Score;
		public DateTime Date;

        public THighscore()
        {
        }

        public THighscore(DateTime _date, string _name, int _score)
        {
            Gamertag = _name;
            Score = _score;
            Date = _date;
        }

        public THighscore(string _name, int _score)
        {
            Gamertag = _name;
            Score = _score;
            Date = DateTime.Now;
        }
	}
}
