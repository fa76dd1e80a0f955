/*
 * Holds, for each of three silhouettes, an inspector-set array of default part names and a
 * matching array of button numbers. Both getters map 0, 1 and 2 to the first, second and third set
 * and return null for any other number.
 */
using UnityEngine;

public class UtinekoDefaultSilhouette : MonoBehaviour
{
    /// <summary>
    /// Matches the three cases that the getters below handle.
    /// </summary>
    [SerializeField] public int utinekoDefaultSilhouetteMax = 3;
    [SerializeField] private string[] defaultUtinekoElement_1 = new string[4];
    [Space(13)]
    [SerializeField] private string[] defaultUtinekoElement_2 = new string[4];
    [Space(13)]
    [SerializeField] private string[] defaultUtinekoElement_3 = new string[4];

    /// <summary>
    /// Each array runs in parallel with the element array of the same suffix.
    /// </summary>
    [SerializeField] private int[] defaultUtinekoElementButtonNum_1 = new int[4];
    [SerializeField] private int[] defaultUtinekoElementButtonNum_2 = new int[4];
    [SerializeField] private int[] defaultUtinekoElementButtonNum_3 = new int[4];

    public string[] GetUtinekoDefaultElementStrings(int num)
    {
        switch (num)
        {
            case 0: return defaultUtinekoElement_1;
            case 1: return defaultUtinekoElement_2;
            case 2: return defaultUtinekoElement_3;
        }

        return null;
    }

    public int[] GetUtinekoDefaultElementChoiceNum(int num)
    {
        switch (num)
        {
            case 0: return defaultUtinekoElementButtonNum_1;
            case 1: return defaultUtinekoElementButtonNum_2;
            case 2: return defaultUtinekoElementButtonNum_3;
        }

        return null;
    }
}
