/*
 * Keeps lifetime play statistics, achievement flags and per-difficulty top-five score tables, all
 * stored in PlayerPrefs under fixed string keys. Each Increment method reads a counter, adds to
 * it, writes it back and then sets to 1 every achievement flag whose threshold the new total has
 * reached; the matching getters just read those values back. Nothing here resets a counter or
 * clears a flag. The highscore setters merge one new score into a stored list of five where lower
 * scores rank higher.
 */
using UnityEngine;

public class HighScoreManager : MonoBehaviour
{

    /// <summary>
    /// Keys for per-difficulty win counters; each Increment method raises its counter by exactly
    /// one per call.
    /// </summary>
    static string EasyWinCount = "easy_win_count";
    static string NormalWinCount = "normal_win_count";
    static string HardWinCount = "hard_win_count";

    /// <summary>
    /// Key for the counter of marked cubes, raised by one per IncrementCubesMarkedCount call.
    /// </summary>
    static string CubesMarkedCount = "cubes_marked_count";


    /// <summary>
    /// Achievement flag keys: a flag holds 1 once its threshold has been reached and reads as 0,
    /// the PlayerPrefs default, until then.
    /// </summary>
    static string Ach_5EasyWins = "ach_5_easy_wins";
    static string Ach_10EasyWins = "ach_10_easy_wins";
    static string Ach_20EasyWins = "ach_20_easy_wins";
    static string Ach_50EasyWins = "ach_50_easy_wins";
    static string Ach_100EasyWins = "ach_100_easy_wins";

    static string Ach_5NormalWins = "ach_5_normal_wins";
    static string Ach_10NormalWins = "ach_10_normal_wins";
    static string Ach_20NormalWins = "ach_20_normal_wins";
    static string Ach_50NormalWins = "ach_50_normal_wins";
    static string Ach_100NormalWins = "ach_100_normal_wins";

    static string Ach_5HardWins = "ach_5_hard_wins";
    static string Ach_10HardWins = "ach_10_hard_wins";
    static string Ach_20HardWins = "ach_20_hard_wins";
    static string Ach_50HardWins = "ach_50_hard_wins";
    static string Ach_100HardWins = "ach_100_hard_wins";

    static string Ach_200CubesMarked ="ach_200_cubes";
    static string Ach_500CubesMarked = "ach_500_cubes";
    static string Ach_1000CubesMarked = "ach_1000_cubes";
    static string Ach_2000CubesMarked = "ach_2000_cubes";
    static string Ach_10000CubesMarked = "ach_10000_cubes";
    static string Ach_100000CubesMarked = "ach_100000_cubes";

    /// <summary>
    /// Time-played flags, set by IncrementTimePlayed when the running total in seconds reaches 60,
    /// 300, 600, 900, 1800, 3600 and 18000.
    /// </summary>
    static string Ach_1MinPlayed = "ach_1m_played";
    static string Ach_5MinPlayed = "ach_5m_played";
    static string Ach_10MinPlayed = "ach_10m_played";
    static string Ach_15MinPlayed = "ach_15m_played";
    static string Ach_30MinPlayed = "ach_30m_played";
    static string Ach_1HourPlayed = "ach_1h_played";
    static string Ach_5HoursPlayed = "ach_5h_played";

    static string Ach_Welcome = "ach_welcome";

    public void SetAch_Welcome()
    {
        // Writes 1 with no condition, so calling it again changes nothing.
        PlayerPrefs.SetInt(Ach_Welcome,1);
    }

    public int GetAch_Welcome()
    {
        return PlayerPrefs.GetInt(Ach_Welcome); 
    }

    /**** ACH FOR TIME PLAYED ****/
    public int GetAch_1MinPlayed()
    {
        // Each time getter returns 1 once IncrementTimePlayed has set the flag, otherwise 0.
        return PlayerPrefs.GetInt(Ach_1MinPlayed);
    }

    public int GetAch_5MinPlayed()
    {
        return PlayerPrefs.GetInt(Ach_5MinPlayed);
    }

    public int GetAch_10MinPlayed()
    {
        return PlayerPrefs.GetInt(Ach_10MinPlayed);
    }

    public int GetAch_15MinPlayed()
    {
        return PlayerPrefs.GetInt(Ach_15MinPlayed);
    }

    public int GetAch_30MinPlayed()
    {
        return PlayerPrefs.GetInt(Ach_30MinPlayed); 
    }

    public int GetAch_1HourPlayed()
    {
        return PlayerPrefs.GetInt(Ach_1HourPlayed);
    }

    public int GetAch_5HoursPlayed()
    {
        return PlayerPrefs.GetInt(Ach_5HoursPlayed); 
    }


    /*** EASY WINS ACH ***/
            
    public int GetEasyWinCount()
    {
        // Returns 0 before the first recorded easy win, since the key does not exist yet.
        return PlayerPrefs.GetInt(EasyWinCount);
    }

    public int GetAch_5EasyWins()
    {
        return PlayerPrefs.GetInt(Ach_5EasyWins); 
    }

    public int GetAch_10EasyWins()
    {
        return PlayerPrefs.GetInt(Ach_10EasyWins);
    }

    public int GetAch_20EasyWins()
    {
        return PlayerPrefs.GetInt(Ach_20EasyWins);
    }

    public int GetAch_50EasyWins()
    {
        return PlayerPrefs.GetInt(Ach_50EasyWins); 
    }

    public int GetAch_100EasyWins()
    {
        return PlayerPrefs.GetInt(Ach_100EasyWins);
    }


    
    public void IncrementTimePlayed(int secs)
    {
        // The total lives under a key that is not among the fields above; the value is the sum of
        // every secs ever passed in.
        int totalTimesPlayed = PlayerPrefs.GetInt("time_played");
        // A zero or negative secs leaves the total the same or lower, but flags already written
        // stay at 1 because nothing here clears them.
        totalTimesPlayed += secs;
        PlayerPrefs.SetInt("time_played", totalTimesPlayed);
        Debug.Log("totalTimesPlayed:" + totalTimesPlayed);

        // Separate ifs rather than else-if, so one call can cross several thresholds at once: a
        // total of 250 plus 100 gives 350, which sets both the 1 and 5 minute flags. Once reached,
        // each flag is rewritten on every later call.
        if (totalTimesPlayed >= 60)//1 m
        {
            Debug.Log("Ach_1MinPlayed");
            PlayerPrefs.SetInt(Ach_1MinPlayed, 1);
        }

        if (totalTimesPlayed >= 300)//5 m
        {
            Debug.Log("Ach_5MinPlayed");
            PlayerPrefs.SetInt(Ach_5MinPlayed, 1);
        }

        if (totalTimesPlayed >= 600)//10 m
        {
            Debug.Log("Ach_10MinPlayed");
            PlayerPrefs.SetInt(Ach_10MinPlayed, 1);
        }

        if (totalTimesPlayed >= 900)//15 m
        {
            Debug.Log("Ach_15MinPlayed");
            PlayerPrefs.SetInt(Ach_15MinPlayed, 1);
        }

        if (totalTimesPlayed >= 1800)//30 m
        {
            Debug.Log("Ach_30MinPlayed");
            PlayerPrefs.SetInt(Ach_30MinPlayed, 1);
        }

        if (totalTimesPlayed >= 3600)//1 h
        {
            Debug.Log("Ach_1HourPlayed");
            PlayerPrefs.SetInt(Ach_1HourPlayed, 1);
        }

        if (totalTimesPlayed >= 18000)//5 h
        {
            Debug.Log("Ach_5HoursPlayed");
            PlayerPrefs.SetInt(Ach_5HoursPlayed, 1);
        }

    }
   

    public void IncrementEasyWinCount()
    {
        // Read, increment and write back, so the first easy win stores 1; the thresholds below
        // test the new count.
        int temp = GetEasyWinCount();
        temp++;
        PlayerPrefs.SetInt(EasyWinCount, temp);

        // Checks are independent, so the 10th win sets the 5-win flag again as well as the 10-win
        // flag; past 100 every call rewrites all five flags.
        if(temp >= 5)//5
        {
            Debug.Log("Ach_5EasyWins");
            PlayerPrefs.SetInt(Ach_5EasyWins, 1);
        }

        if (temp >= 10)//10
        {
            Debug.Log("Ach_10EasyWins");
            PlayerPrefs.SetInt(Ach_10EasyWins, 1);
        }

        if (temp >= 20)//20
        {
            Debug.Log("Ach_20EasyWins");
            PlayerPrefs.SetInt(Ach_20EasyWins, 1);
        }

        if (temp >= 50)//50
        {
            Debug.Log("Ach_50EasyWins");
            PlayerPrefs.SetInt(Ach_50EasyWins, 1);
        }

        if (temp >= 100)//100
        {
            Debug.Log("Ach_100EasyWins");
            PlayerPrefs.SetInt(Ach_100EasyWins, 1);
        }


    }




    //NORMAL
    public int GetNormalWinCount()
    {
        // Normal wins follow the same counter-and-flags pattern as easy wins, with their own keys.
        return PlayerPrefs.GetInt(NormalWinCount); 
    }

    public int GetAch_5NormalWins()
    {
        return PlayerPrefs.GetInt(Ach_5NormalWins); 
    }

    public int GetAch_10NormalWins()
    {
        return PlayerPrefs.GetInt(Ach_10NormalWins); 
    }

    public int GetAch_20NormalWins()
    {
        return PlayerPrefs.GetInt(Ach_20NormalWins);
    }

    public int GetAch_50NormalWins()
    {
        return PlayerPrefs.GetInt(Ach_50NormalWins);
    }

    public int GetAch_100NormalWins()
    {
        return PlayerPrefs.GetInt(Ach_100NormalWins);
    }




    public void IncrementNormalWinCount()
    {
        int temp = GetNormalWinCount();
        temp++;
        PlayerPrefs.SetInt(NormalWinCount, temp);

       // Same cumulative thresholds as easy: reaching 20 leaves the 5, 10 and 20 flags set.
       if(temp >= 5)//5
       {
           Debug.Log("Ach_5NormalWins");
            PlayerPrefs.SetInt(Ach_5NormalWins, 1);
       }

       if(temp >= 10)//10
       {
           Debug.Log("Ach_10NormalWins");
            PlayerPrefs.SetInt(Ach_10NormalWins, 1);
       }

       if(temp >= 20)//20
       {
           Debug.Log("Ach_20NormalWins");
            PlayerPrefs.SetInt(Ach_20NormalWins, 1);
       }

       if(temp >= 50)//50
       {
           Debug.Log("Ach_50NormalWins");
            PlayerPrefs.SetInt(Ach_50NormalWins, 1);
       }

       if(temp >= 100)//100
       {
           Debug.Log("Ach_100NormalWins");
            PlayerPrefs.SetInt(Ach_100NormalWins, 1);
       }


    }




    //HARD
    public int GetHardWinCount()
    {
        // Hard wins use the same pattern again under the hard keys.
        return PlayerPrefs.GetInt(HardWinCount); 
    }

    public int GetAch_5HardWins()
    {
        return PlayerPrefs.GetInt(Ach_5HardWins);
    }

    public int GetAch_10HardWins()
    {
        return PlayerPrefs.GetInt(Ach_10HardWins); 
    }

    public int GetAch_20HardWins()
    {
        return PlayerPrefs.GetInt(Ach_20HardWins);
    }

    public int GetAch_50HardWins()
    {
        return PlayerPrefs.GetInt(Ach_50HardWins);
    }

    public int GetAch_100HardWins()
    {
        return PlayerPrefs.GetInt(Ach_100HardWins);
    }


    public void IncrementHardWinCount()
    {
        // Read before increment, so a missing key starts the hard count at 1.
        int temp = GetHardWinCount();
        temp++;
        PlayerPrefs.SetInt(HardWinCount, temp);

        // As with the other difficulties, a count of 50 sets the 5, 10, 20 and 50 flags.
        if(temp >= 5)//5
        {
            Debug.Log("Ach_5HardWins");
            PlayerPrefs.SetInt(Ach_5HardWins, 1);
        }

        if(temp >= 10)//10
        {
            Debug.Log("Ach_10HardWins");
            PlayerPrefs.SetInt(Ach_10HardWins, 1);
        }

        if(temp >= 20)//20
        {
            Debug.Log("Ach_20HardWins");
            PlayerPrefs.SetInt(Ach_20HardWins, 1);
        }

        if(temp >= 50)//50
        {
            Debug.Log("Ach_50HardWins");
            PlayerPrefs.SetInt(Ach_50HardWins, 1);
        }

        if(temp >= 100)//100
        {
            Debug.Log("Ach_100HardWins");
            PlayerPrefs.SetInt(Ach_100HardWins, 1);
        }

    }





    public int GetCubesMarkedCount()
    {
        // Returns 0 before any cube has been counted.
        return PlayerPrefs.GetInt(CubesMarkedCount); 
    }

    public int GetAch_200CubesMarked()
    {
        return PlayerPrefs.GetInt(Ach_200CubesMarked);
    }

    public int GetAch_500CubesMarked()
    {
        return PlayerPrefs.GetInt(Ach_500CubesMarked);
    }

    public int GetAch_1000CubesMarked()
    {
        return PlayerPrefs.GetInt(Ach_1000CubesMarked);
    }

    public int GetAch_2000CubesMarked()
    {
        return PlayerPrefs.GetInt(Ach_2000CubesMarked);
    }

    public int GetAch_10000CubesMarked()
    {
        return PlayerPrefs.GetInt(Ach_10000CubesMarked);
    }

    public int GetAch_100000CubesMarked()
    {
        return PlayerPrefs.GetInt(Ach_100000CubesMarked);
    }

    public void IncrementCubesMarkedCount()
    {
        // Only ever adds one, so each threshold below is first met exactly on the call that makes
        // the count equal to it.
        int temp = GetCubesMarkedCount();
        temp++;
        // The new count is written back before any threshold is checked.
        PlayerPrefs.SetInt(CubesMarkedCount, temp);
        Debug.Log("cubesMarkedCount:" + temp);

        // The 500th call sets the 200 and 500 flags; thresholds span 200 to 100000.
        if(temp >= 200)//200
        {
            Debug.Log("Ach_200CubesMarked");
            PlayerPrefs.SetInt(Ach_200CubesMarked, 1);
        }

        if(temp >= 500)//500
        {
            Debug.Log("Ach_500CubesMarked");
            PlayerPrefs.SetInt(Ach_500CubesMarked, 1);
        }

        if(temp >= 1000)//1000
        {
            
            Debug.Log("Ach_1000CubesMarked");
            PlayerPrefs.SetInt(Ach_1000CubesMarked, 1);
        }

        if(temp >= 2000)//2000
        {
            Debug.Log("Ach_2000CubesMarked");
            PlayerPrefs.SetInt(Ach_2000CubesMarked, 1);
        }

        if(temp >= 10000)//10000
        {
            Debug.Log("Ach_10000CubesMarked");
            PlayerPrefs.SetInt(Ach_10000CubesMarked, 1);
        }

        if(temp >= 100000)//100000
        {
            Debug.Log("Ach_100000CubesMarked");
            PlayerPrefs.SetInt(Ach_100000CubesMarked, 1);
        }


    }



    /// <summary>
    /// Keeps the five lowest easy scores, treating a lower score as better, sorted best first in
    /// highscoreEasy1 to highscoreEasy5.
    /// </summary>
    public void SetNewEasyHighscore(int tempScore)
    {
        int[] highScore = new int[6];
        // An empty slot reads as 999999, so any smaller real score pushes a placeholder out.
        highScore[0] = PlayerPrefs.GetInt("highscoreEasy1", 999999);
        highScore[1] = PlayerPrefs.GetInt("highscoreEasy2", 999999);
        highScore[2] = PlayerPrefs.GetInt("highscoreEasy3", 999999);
        highScore[3] = PlayerPrefs.GetInt("highscoreEasy4", 999999);
        highScore[4] = PlayerPrefs.GetInt("highscoreEasy5", 999999);
        // The new score is the sixth candidate; after sorting, the largest of the six is dropped.
        highScore[5] = tempScore;

        // Ascending sort puts the best score at index 0. Example: stored 30, 45 and three 999999
        // with a new 40 sorts to 30, 40, 45, 999999, 999999, 999999, and the first five are saved.
        System.Array.Sort(highScore);

        // Only indices 0 to 4 are saved; if the new score is the largest, the table is unchanged.
        // Equal scores are both kept.
        PlayerPrefs.SetInt("highscoreEasy1", highScore[0]);
        PlayerPrefs.SetInt("highscoreEasy2", highScore[1]);
        PlayerPrefs.SetInt("highscoreEasy3", highScore[2]);
        PlayerPrefs.SetInt("highscoreEasy4", highScore[3]);
        PlayerPrefs.SetInt("highscoreEasy5", highScore[4]);
    }

    /// <summary>
    /// Same merge as SetNewEasyHighscore over the highscoreNormal keys.
    /// </summary>
    public void SetNewNormalHighscore(int tempScore)
    {
        int[] highScore = new int[6];
        highScore[0] = PlayerPrefs.GetInt("highscoreNormal1", 999999);
        highScore[1] = PlayerPrefs.GetInt("highscoreNormal2", 999999);
        highScore[2] = PlayerPrefs.GetInt("highscoreNormal3", 999999);
        highScore[3] = PlayerPrefs.GetInt("highscoreNormal4", 999999);
        highScore[4] = PlayerPrefs.GetInt("highscoreNormal5", 999999);
        highScore[5] = tempScore;

        System.Array.Sort(highScore);

        PlayerPrefs.SetInt("highscoreNormal1", highScore[0]);
        PlayerPrefs.SetInt("highscoreNormal2", highScore[1]);
        PlayerPrefs.SetInt("highscoreNormal3", highScore[2]);
        PlayerPrefs.SetInt("highscoreNormal4", highScore[3]);
        PlayerPrefs.SetInt("highscoreNormal5", highScore[4]);
    }

    /// <summary>
    /// Same merge over the highscoreHard keys, with the same 999999 default for empty slots.
    /// </summary>
    public void SetNewHardHighscore(int tempScore)
    {
        int[] highScore = new int[6];
        highScore[0] = PlayerPrefs.GetInt("highscoreHard1", 999999);
        highScore[1] = PlayerPrefs.GetInt("highscoreHard2", 999999);
        highScore[2] = PlayerPrefs.GetInt("highscoreHard3", 999999);
        highScore[3] = PlayerPrefs.GetInt("highscoreHard4", 999999);
        highScore[4] = PlayerPrefs.GetInt("highscoreHard5", 999999);
        highScore[5] = tempScore;

        System.Array.Sort(highScore);

        PlayerPrefs.SetInt("highscoreHard1", highScore[0]);
        PlayerPrefs.SetInt("highscoreHard2", highScore[1]);
        PlayerPrefs.SetInt("highscoreHard3", highScore[2]);
        PlayerPrefs.SetInt("highscoreHard4", highScore[3]);
        PlayerPrefs.SetInt("highscoreHard5", highScore[4]);
    }
}
