/*
 * Holds one flag sprite per country, indexed by the Country enum, and exposes the most recently
 * woken instance through a static accessor.
 */
using UnityEngine;

public class NationData : MonoBehaviour 
{
    public enum Country
    {
        AUSTRIA = 0,
        BULGARIA = 1,
        CANADA = 2,
        CHINA = 3,
        CZECH = 4,
        ESTONIA = 5,
        FINLAND = 6,
        FRANCE = 7,
        GERMANY = 8,
        HUNGARY = 9,
        ITALY = 10,
        JAPAN = 11,
        KAZACHSTAN = 12,
        SOUTHKOREA = 13,
        LITHUANIA = 14,
        NETHERLANDS = 15,
        NORWAY = 16,
        POLAND = 17,
        ROMANIA = 18,
        RUSSIA = 19,
        SLOVAKIA = 20,
        SLOVENIA = 21,
        SWEDEN = 22,
        SWITZERLAND = 23,
        TURKEY = 24,
        UK = 25,
        UKRAINE = 26,
        USA = 27,
        MAX = 28
    };

    static private NationData	s_instance = null;

    /// <summary>
    /// Flags must be listed in Country order, with at least MAX (28) entries; GetFlag(Country.MAX)
    /// or a shorter array throws IndexOutOfRangeException.
    /// </summary>
    public Sprite[] myNationFlags;

    void Awake()
    {
        s_instance = this;
    }
    
    static public NationData Instance() 
    { 
        return s_instance; 
    }

    public Sprite GetFlag(NationData.Country aNationality)
    {
        return myNationFlags[(int)aNationality];
    }
}
