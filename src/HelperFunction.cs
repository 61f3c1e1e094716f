/*
 * Formats scores with space-separated groups of three digits and reads a saved sound switch from
 * PlayerPrefs; ChangePointsToString builds its result backwards and uses ReverseString to restore
 * the order.
 */
using UnityEngine;

public static class HelperFunction
{
    //point convert to string
    public static string ChangePointsToString(int points)
    {
        string str_points = points.ToString();
        string str_new_points = string.Empty;

        // Strings of four characters or fewer, such as 1234, come back unchanged.
        if (str_points.Length > 4)
        {
            int i = 0;
            // Walks the digits from the end and inserts a space after every third one, so 12345
            // builds "543 21".
            for (int z = (str_points.Length - 1); z >= 0; z--)
            {
                if (i == 3)
                {
                    str_new_points = str_new_points + ' ';
                    i = 0;
                }
                if (i < 3)
                {
                    str_new_points = str_new_points + str_points[z];
                    i++;
                }
            }
            // Trim removes the leading space this adds after reversal, e.g. "654 321 " becomes
            // "123 456".
            if (i == 3)
            {
                str_new_points = str_new_points + ' ';
                i = 0;
            }
        }
        else
        {
            return str_points;
        }
        return ReverseString(str_new_points).Trim();
    }

    public static string ReverseString(string s)
    {
        char[] charArray = s.ToCharArray();
        System.Array.Reverse(charArray);
        return new string(charArray);
    }

    public static bool isSoundOn()
    {
        // A missing key defaults to 1, so sound counts as on until 0 is stored.
        if (PlayerPrefs.GetInt("sound_switch", 1) == 0)
            return false;
        else
            return true;
    }
}
