/*
 * Keeps player lives, a running score, per-game high scores and per-game speeds in PlayerPrefs
 * under string keys, so the values outlast the session. Lives and the running score follow a read,
 * change, write-back pattern on the single keys "LIFE" and "SCORE". High scores have two routes:
 * the string methods build "HIGHSCORE_" plus a caller-given name, and the TypeGame methods map
 * each enum member to a fixed key. The two routes share a key only when the name matches the enum
 * key's suffix, such as "TETRIS".
 */
using UnityEngine;


namespace Assets.Scripts.Singleton
{
    public class StorageLocal : Singleton<StorageLocal>
    {
       
        /// <summary>
        /// Each member picks one fixed key suffix in the high-score and speed methods below, for
        /// example Tank maps to "HIGHSCORE_TANK" and "SPEED_TANK".
        /// </summary>
        public  enum TypeGame
        {
            RacingsCar,
            Tank,
            SnakeHunter,
            CrossTheRoad,
            FireFlies,
            BrickShot,
            Tetris
        }
        /// <summary>
        /// A game selection held in memory, starting at RacingsCar; the methods below take the game
        /// as a parameter instead.
        /// </summary>
        public TypeGame _type = TypeGame.RacingsCar;

        /// <summary>
        /// Private, so code outside the class cannot create an instance with new.
        /// </summary>
        private StorageLocal() :  base() { }

        /// <summary>
        /// Score and NumberCar live only in memory; the persisted score is the separate "SCORE" key
        /// used by getScore and setScore.
        /// </summary>
        public int Score = 0;
        public int NumberCar = 0;

        public int getNumberLifeOfPlayer()
        {
            // PlayerPrefs.GetInt returns 0 for a key never set, so a fresh install reads 0 lives.
            return PlayerPrefs.GetInt("LIFE");
        }

        /// <summary>
        /// Cong so mang trong truong hop thua ket  qua hay out game 
        /// </summary>
        /// <param name="number"></param>
        public bool AddLifeToPlayer(int number)
        {
            int LifeOfPlayer = getNumberLifeOfPlayer();

            if (number > 0)
            {
               
                // The limit is tested on the stored value before adding: stored 100 plus 50 saves
                // 150, and only a stored value of 101 or more is refused.
                if(LifeOfPlayer <=100)
                {
                    LifeOfPlayer = LifeOfPlayer + number;
                    SetNumberLifeOfPlayer(LifeOfPlayer);
                    return true;
                }
                else
                {
                    print("tong so mang ko duoc vuot qua 5");
                    return false;
                   
                }
               
            }
            else
            {
                print("so mang cong phai >0");
                return false;
            }
        }


        /// <summary>
        ///Tru so mang trong truong hop thua ket  qua hay out game 
        /// </summary>
        public bool SubLifeToPlayer(int number)
        {
            int LifeOfPlayer = getNumberLifeOfPlayer();

           
            if (number > 0)
            {
                

                // Subtracts only while stored life is at least 1. A result of 0 or less is
                // not saved and returns false: 2 minus 3 leaves 2.
                if (LifeOfPlayer >= 1)
                {
                    LifeOfPlayer = LifeOfPlayer - number;

                    if(LifeOfPlayer <=0)
                    {
                        return false;
                    }

                    SetNumberLifeOfPlayer(LifeOfPlayer);


                    return true;
                }
                // Reached when stored life is 0 or negative; nothing is written.
                return false;
                   
            }
            else
            {
                print("so mang cong phai >0");
                return false;
            }
        }


        /// <summary>
        /// Writes the value as given, with no range check; AddLifeToPlayer and SubLifeToPlayer both
        /// save through here.
        /// </summary>
        public void SetNumberLifeOfPlayer(int numberset)
        {
            PlayerPrefs.SetInt("LIFE", numberset);
        }



        public int getHighScore(string NameGame)
        {
            // Passing "TETRIS" reads "HIGHSCORE_TETRIS", the same key GetHighScoreByNameGame uses
            // for TypeGame.Tetris.
            return PlayerPrefs.GetInt("HIGHSCORE_" + NameGame);
        }

        /// <summary>
        /// Writes only for a positive score strictly above the stored one: stored 120 with 150
        /// saves 150, while 120 or 0 leaves it unchanged.
        /// </summary>
        public void ReturnHighScore(int CurrentScore, string NameGame)
        {
            if (CurrentScore > 0)
            {
                int HighScore = getHighScore(NameGame);
                if (HighScore < CurrentScore)
                {
                    setHighScore(CurrentScore, NameGame);
                }

            }
        }

        //luu  lai score 
        public void setHighScore(int currentScore, string NameGame)
        {
            // Overwrites without comparing, so a lower score replaces a higher one;
            // ReturnHighScore is the compared route.
            PlayerPrefs.SetInt("HIGHSCORE_" + NameGame, currentScore);
        }

        //luu lai score hien tai cua player tinh di n tung game cu the 
        public void AddCurrentScore(int ScoreAdd)
        {

            // For example, stored 40 with ScoreAdd 10 saves 50, while ScoreAdd -5 rewrites 40
            // unchanged.
            int CurrentScore = getScore();


            if (ScoreAdd > 0)
            {

                CurrentScore = CurrentScore + ScoreAdd;
                ScoreAdd = 0;

            }
            // Runs whether or not the addition happened.
            setScore(CurrentScore);
        }


        /// <summary>
        /// trong cac game clcik vao SCORE Intro cac console tro choi
        /// /// </summary>
        /// <returns></returns>
        public int getScore()
        {
            // One key shared by every game, so scores from different games add into the same
            // total.
            return PlayerPrefs.GetInt("SCORE");
        }
        public void setScore(int currentScore)
        {
            PlayerPrefs.SetInt("SCORE", currentScore);
        }



        /// <summary>
        /// get high score by NameGame
        /// </summary>
        /// <returns></returns>
        public int GetHighScoreByNameGame(TypeGame _TypeGame)
        {
            // Checks each of the seven members in turn and returns its stored value, or 0 if that
            // key was never set.
            if (_TypeGame == TypeGame.RacingsCar)
            {

                return PlayerPrefs.GetInt("HIGHSCORE_RACINGSCAR");

            }
            else if (_TypeGame == TypeGame.Tank)
            {
                return PlayerPrefs.GetInt("HIGHSCORE_TANK");

            }
            else if (_TypeGame == TypeGame.SnakeHunter)
            {
                return PlayerPrefs.GetInt("HIGHSCORE_SNAKEHUNTER");
            }

            else if (_TypeGame == TypeGame.CrossTheRoad)
            {
                return PlayerPrefs.GetInt("HIGHSCORE_CROSSTHEROAD");

            }
            else if (_TypeGame == TypeGame.FireFlies)
            {
                return PlayerPrefs.GetInt("HIGHSCORE_FIREFLIES");

            }

            else if (_TypeGame == TypeGame.BrickShot)
            {
                return PlayerPrefs.GetInt("HIGHSCORE_BRICKSHOT");
            }
            else if (_TypeGame == TypeGame.Tetris)
            {
                return PlayerPrefs.GetInt("HIGHSCORE_TETRIS");
            }
            else
            {
                // Reached only for a TypeGame value outside the seven named members, such as a
                // cast integer.
                return 0;
            }

        }

        public void SetHighScoreByNameGame(int CurrentScore, TypeGame _TYPEGAME)
        {

            // Strictly greater wins. With an unset key reading 0, a first score of 30 is saved,
            // but a score of 0 is not.
            if (CurrentScore > GetHighScoreByNameGame(_TYPEGAME))
            {
                _SetHighScoreByNameGame(_TYPEGAME, CurrentScore);

            }
        }


        /// <summary>
        /// Overwrites without comparing; a TypeGame outside the named members writes nothing.
        /// </summary>
        public void _SetHighScoreByNameGame(TypeGame _TypeGame, int CurrentScore)
        {
            if (_TypeGame == TypeGame.RacingsCar)
            {

                PlayerPrefs.SetInt("HIGHSCORE_RACINGSCAR", CurrentScore);

            }
            else if (_TypeGame == TypeGame.Tank)
            {
                PlayerPrefs.SetInt("HIGHSCORE_TANK", CurrentScore);
            }
            else if (_TypeGame == TypeGame.SnakeHunter)
            {
                PlayerPrefs.SetInt("HIGHSCORE_SNAKEHUNTER", CurrentScore);

            }

            else if (_TypeGame == TypeGame.CrossTheRoad)
            {
                PlayerPrefs.SetInt("HIGHSCORE_CROSSTHEROAD", CurrentScore);

            }
            else if (_TypeGame == TypeGame.FireFlies)
            {
                PlayerPrefs.SetInt("HIGHSCORE_FIREFLIES", CurrentScore);
            }
            else if (_TypeGame == TypeGame.BrickShot)
            {
                PlayerPrefs.SetInt("HIGHSCORE_BRICKSHOT", CurrentScore);
            }
            else if (_TypeGame == TypeGame.Tetris)
            {
                PlayerPrefs.SetInt("HIGHSCORE_TETRIS", CurrentScore);
            }


        }

        public void _SetSpeedByGame(TypeGame _TypeGame, int TotalSpeed)
        {
            // Speed keys use the same suffixes as the high-score keys with the prefix "SPEED_".
            if (_TypeGame == TypeGame.RacingsCar)
            {

                PlayerPrefs.SetInt("SPEED_RACINGSCAR", TotalSpeed);

            }
            else if (_TypeGame == TypeGame.Tank)
            {
                PlayerPrefs.SetInt("SPEED_TANK", TotalSpeed);
            }
            else if (_TypeGame == TypeGame.SnakeHunter)
            {
                PlayerPrefs.SetInt("SPEED_SNAKEHUNTER", TotalSpeed);

            }

            else if (_TypeGame == TypeGame.CrossTheRoad)
            {
                PlayerPrefs.SetInt("SPEED_CROSSTHEROAD", TotalSpeed);

            }
            else if (_TypeGame == TypeGame.FireFlies)
            {
                PlayerPrefs.SetInt("SPEED_FIREFLIES", TotalSpeed);
            }
            else if (_TypeGame == TypeGame.BrickShot)
            {
                PlayerPrefs.SetInt("SPEED_BRICKSHOT", TotalSpeed);
            }
            else if (_TypeGame == TypeGame.Tetris)
            {
                PlayerPrefs.SetInt("SPEED_TETRIS", TotalSpeed);
            }
        }

        public int _GetSpeedByGame(TypeGame _TypeGame)
        {
            if (_TypeGame == TypeGame.RacingsCar)
            {
                return (PlayerPrefs.GetInt("SPEED_RACINGSCAR"));
            }
            else if (_TypeGame == TypeGame.Tank)
            {
                return (PlayerPrefs.GetInt("SPEED_TANK"));
            }
            else if (_TypeGame == TypeGame.SnakeHunter)
            {
                return (PlayerPrefs.GetInt("SPEED_SNAKEHUNTER"));
            }

            else if (_TypeGame == TypeGame.CrossTheRoad)
            {
                return (PlayerPrefs.GetInt("SPEED_CROSSTHEROAD"));

            }
            else if (_TypeGame == TypeGame.FireFlies)
            {
                return (PlayerPrefs.GetInt("SPEED_FIREFLIES"));
            }
            else if (_TypeGame == TypeGame.BrickShot)
            {
                return (PlayerPrefs.GetInt("SPEED_BRICKSHOT"));
            }
            else if (_TypeGame == TypeGame.Tetris)
            {
                return (PlayerPrefs.GetInt("SPEED_TETRIS"));
            }

            // Also returned for an unknown TypeGame; an unset known key also reads 0.
            return 0;
        }

        public void SetDefaultSpeedAll(int TotalSpeed)
        {
            // Sets all seven speed keys to one value, replacing any speed set per game by
            // _SetSpeedByGame.
            PlayerPrefs.SetInt("SPEED_RACINGSCAR", TotalSpeed);

            PlayerPrefs.SetInt("SPEED_TANK", TotalSpeed);

            PlayerPrefs.SetInt("SPEED_SNAKEHUNTER", TotalSpeed);

            // CROSSTHEROAD
            PlayerPrefs.SetInt("SPEED_CROSSTHEROAD", TotalSpeed);

            PlayerPrefs.SetInt("SPEED_FIREFLIES", TotalSpeed);

            PlayerPrefs.SetInt("SPEED_BRICKSHOT", TotalSpeed);

            PlayerPrefs.SetInt("SPEED_TETRIS", TotalSpeed);
        }





    }
}
