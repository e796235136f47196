/*
 * Keeps running totals as integers in PlayerPrefs under fixed string keys, and offers helpers that
 * map between lowercase letters and 0–25 and that shorten large counts for display. Other scripts
 * reach it through the static instance set in Awake. They pass one of the static key strings to
 * AddDataToPlayerPref to add to a stat, and to RequestIntFromSaves to read it back.
 * grandsAndMillions is static and needs no instance.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{

    /// <summary>
    /// Set only in Awake, so it is null until this component has awakened; if several DataManager
    /// objects exist, the last one to wake wins.
    /// </summary>
    public static DataManager instance;

    //singular items
    public static string TotalDestroys = "baaaa";
    /// <summary>
    /// Like every static string here, this is a PlayerPrefs key. Renaming one makes values saved
    /// under the old key read as 0, and two stats sharing a key would share one total.
    /// </summary>
    public static string ToyDestroys = "baaab";
    public static string FoodDestroys = "baaac";
    public static string HouseDestroys = "baaad";
    public static string SportDestroys = "baaae";
    public static string ElectronicDestroys = "baaaf";
    public static string AccessoryDestroys = "baaag";
    public static string ExplosiveDestroys = "baaah";
    public static string TrendingDestroys = "baaai";
    public static string CollabDestroys = "baaaj";
    public static string RepairsUsed = "baaak";
    public static string BoostsUsed = "baaal";
    public static string CommentsRated = "baaam";
    public static string HighestCommentStreak = "baaan";
    public static string mugDestroys = "baaao";
    public static string uniqueDestroys = "baaap";


    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Read-modify-write: a missing key counts as 0, so storing 3 and then 4 leaves 7. A negative
    /// amount subtracts, and the int sum wraps on overflow under C#'s default unchecked arithmetic.
    /// PlayerPrefs writes to disk on Save or on application quit.
    /// </summary>
    public void AddDataToPlayerPref(int amount, string prefString)
    {
        int currentInt = PlayerPrefs.GetInt(prefString);
        int totalInt = currentInt + amount;
        PlayerPrefs.SetInt(prefString, totalInt);
    }

    /// <summary>
    /// Reads a saved int; a missing key returns 0.
    /// </summary>
    public int RequestIntFromSaves(string identifier)
    {
        return PlayerPrefs.GetInt(identifier);
    }

    /// <summary>
    /// Maps one lowercase letter to its alphabet position, from "a" = 0 to "z" = 25, so "c" gives
    /// 2. At most one check can match. Anything else, including uppercase, longer strings or null,
    /// falls through to 0, the same as "a".
    /// </summary>
    public int IntFromAlphabet(string entryCharacter)
    {
        int returnInt = 0;


        if (entryCharacter == "a")
        {
            returnInt = 0;
        }


        if (entryCharacter == "b")
        {
            returnInt = 1;
        }

        if (entryCharacter == "c")
        {
            returnInt = 2;
        }

        if (entryCharacter == "d")
        {
            returnInt = 3;
        }

        if (entryCharacter == "e")
        {
            returnInt = 4;
        }

        if (entryCharacter == "f")
        {
            returnInt = 5;
        }

        if (entryCharacter == "g")
        {
            returnInt = 6;
        }

        if (entryCharacter == "h")
        {
            returnInt = 7;
        }

        if (entryCharacter == "i")
        {
            returnInt = 8;
        }

        if (entryCharacter == "j")
        {
            returnInt = 9;
        }

        if (entryCharacter == "k")
        {
            returnInt = 10;
        }

        if (entryCharacter == "l")
        {
            returnInt = 11;
        }

        if (entryCharacter == "m")
        {
            returnInt = 12;
        }

        if (entryCharacter == "n")
        {
            returnInt = 13;
        }

        if (entryCharacter == "o")
        {
            returnInt = 14;
        }

        if (entryCharacter == "p")
        {
            returnInt = 15;
        }

        if (entryCharacter == "q")
        {
            returnInt = 16;
        }

        if (entryCharacter == "r")
        {
            returnInt = 17;
        }

        if (entryCharacter == "s")
        {
            returnInt = 18;
        }

        if (entryCharacter == "t")
        {
            returnInt = 19;
        }

        if (entryCharacter == "u")
        {
            returnInt = 20;
        }

        if (entryCharacter == "v")
        {
            returnInt = 21;
        }

        if (entryCharacter == "w")
        {
            returnInt = 22;
        }

        if (entryCharacter == "x")
        {
            returnInt = 23;
        }

        if (entryCharacter == "y")
        {
            returnInt = 24;
        }

        if (entryCharacter == "z")
        {
            returnInt = 25;
        }

        return returnInt;
    }

    /// <summary>
    /// Inverse of IntFromAlphabet for 0 to 25, so 2 gives "c". Negative values or values above 25
    /// return "a", so a round trip only holds within 0–25.
    /// </summary>
    public string AlphabetFromNumbre(int numberEntry)
    {
        string returnString = "a";

        if(numberEntry == 0)
        {
            returnString = "a";
        }

        if (numberEntry == 1)
        {
            returnString = "b";
        }

        if (numberEntry == 2)
        {
            returnString = "c";
        }

        if (numberEntry == 3)
        {
            returnString = "d";
        }

        if (numberEntry == 4)
        {
            returnString = "e";
        }

        if (numberEntry == 5)
        {
            returnString = "f";
        }

        if (numberEntry == 6)
        {
            returnString = "g";
        }

        if (numberEntry == 7)
        {
            returnString = "h";
        }

        if (numberEntry == 8)
        {
            returnString = "i";
        }

        if (numberEntry == 9)
        {
            returnString = "j";
        }

        if (numberEntry == 10)
        {
            returnString = "k";
        }

        if (numberEntry == 11)
        {
            returnString = "l";
        }

        if (numberEntry == 12)
        {
            returnString = "m";
        }

        if (numberEntry == 13)
        {
            returnString = "n";
        }

        if (numberEntry == 14)
        {
            returnString = "o";
        }

        if (numberEntry == 15)
        {
            returnString = "p";
        }

        if (numberEntry == 16)
        {
            returnString = "q";
        }

        if (numberEntry == 17)
        {
            returnString = "r";
        }

        if (numberEntry == 18)
        {
            returnString = "s";
        }

        if (numberEntry == 19)
        {
            returnString = "t";
        }

        if (numberEntry == 20)
        {
            returnString = "u";
        }

        if (numberEntry == 21)
        {
            returnString = "v";
        }

        if (numberEntry == 22)
        {
            returnString = "w";
        }

        if (numberEntry == 23)
        {
            returnString = "x";
        }

        if (numberEntry == 24)
        {
            returnString = "y";
        }

        if (numberEntry == 25)
        {
            returnString = "z";
        }

        return returnString;
    }

    /// <summary>
    /// Below 100000 the number prints in full. Below one million it is divided by 1000 with one
    /// decimal, so 250000 becomes "250.0K". Above that it is divided by a million with the "F"
    /// format's two decimals, so 1500000 becomes "1.50M". Negative values take the first branch,
    /// and decimal separators follow the current culture.
    /// </summary>
    public static string grandsAndMillions(int entryInteger)
    {

        // Converting to float keeps the fractions in the divisions below instead of truncating
        // them.
        float number = entryInteger;
        string newString;

        if(number < 100000)
        {
           newString = number.ToString();
        } else if (number < 1000000)
        {
            newString = ((number / 1000).ToString("F1")) + "K";
        } else
        {
            newString = ((number / 1000000).ToString("F")) + "M";
        }

        // These exact checks run after the range branches and override them, so round values print
        // without decimals: 10000000 would otherwise be "10.00M", 1000000 "1.00M" and 100000
        // "100.0K".
        if (number == 10000000)
        {
            newString = "10M";
        }

        if (number == 1000000)
        {
            newString = "1M";
        }

        if (number == 100000)
        {
            newString = "100K";
        }


        return newString;
    }
}
