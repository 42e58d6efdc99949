/*
 * A Unity component that serves a fixed, built-in roster of computer-controlled opponents by
 * index. Each entry has a display name, a costume index, a nation and a level. Awake publishes the
 * component through a static field that Instance returns, and OnDestroy clears that field, so
 * Instance gives null until a component has woken and again after it is destroyed. The roster is
 * static, so GetPlayer and GetPlayerCount read the same list whichever component they are called
 * on. Callers should keep indexes passed to GetPlayer below GetPlayerCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPlayers : MonoBehaviour {
    /// <summary>
    /// An immutable record for one opponent. Every field is readonly and set only by the
    /// constructor, and since this is a struct, GetPlayer hands each caller its own copy.
    /// </summary>
    public struct AIPlayer {
        public readonly string myName;
        public readonly NationData.Country myNationality;
        /// <summary>
        /// In this roster the level runs from 20 at the strongest down to 1 at the weakest.
        /// </summary>
        public readonly int myLevel;
        /// <summary>
        /// In this roster the costume index runs from 6 down to 0 and never rises as the level
        /// falls, so stronger opponents share the higher indexes.
        /// </summary>
        public readonly int myCostumeIndex;

        /// <summary>
        /// The parameter order is name, costume, nation, level, which differs from the field
        /// declaration order. A roster entry that swaps the two ints still compiles, so keep the
        /// order when adding entries.
        /// </summary>
        public AIPlayer(string aName, int aCostumeIndex, NationData.Country aNationality, int aLevel) {
            myName = aName;
            myCostumeIndex = aCostumeIndex;
            myNationality = aNationality;
            myLevel = aLevel;
        }
    }

    /// <summary>
    /// Set by Awake and cleared by OnDestroy. It stays null while no component is live in the
    /// scene.
    /// </summary>
    static AIPlayers s_instance = null;

    /// <summary>
    /// Entries are ordered by level, never increasing from index 0 (level 20) to the last entry
    /// (level 1), and the costume index follows the same descending order. Code that walks indexes
    /// therefore meets the strongest opponents first. Names are not unique: one name appears twice
    /// with different levels, so the index, not the name, identifies an opponent. The readonly
    /// modifier only fixes the list reference, and nothing here adds, removes or replaces entries.
    /// </summary>
    static readonly List<AIPlayer> myAIPlayers = new List<AIPlayer>(new[] {
        new AIPlayer("ANDERS B.", 6, NationData.Country.NORWAY, 20),
        new AIPlayer("GREGOR S.", 6, NationData.Country.AUSTRIA, 20),
        new AIPlayer("SEVERIN F.", 6, NationData.Country.GERMANY, 20),
        new AIPlayer("SIMON A.", 6, NationData.Country.SWITZERLAND, 20),

        new AIPlayer("DAIKI I.", 6, NationData.Country.JAPAN, 19),
        new AIPlayer("THOMAS M.", 6, NationData.Country.AUSTRIA, 19),
        new AIPlayer("RICHARD F.", 6, NationData.Country.GERMANY, 19),
        new AIPlayer("ANDREAS K.", 6, NationData.Country.AUSTRIA, 19),

        new AIPlayer("KAMIL S.", 6, NationData.Country.POLAND, 18),
        new AIPlayer("TAKU T.", 6, NationData.Country.JAPAN, 18),
        new AIPlayer("ROBERT K.", 6, NationData.Country.SLOVENIA, 18),
        new AIPlayer("ANDREAS W.", 6, NationData.Country.GERMANY, 18),
        new AIPlayer("ROMAN K.", 6, NationData.Country.CZECH, 18),

        new AIPlayer("MARTIN K.", 6, NationData.Country.AUSTRIA, 17),
        new AIPlayer("JURIJ T.", 6, NationData.Country.SLOVENIA, 17),
        new AIPlayer("PETER P.", 6, NationData.Country.SLOVENIA, 17),
        new AIPlayer("MACIEJ K.", 6, NationData.Country.POLAND, 17),

        new AIPlayer("LUKAS H.", 6, NationData.Country.CZECH, 16),
        new AIPlayer("RERUHI S.", 6, NationData.Country.JAPAN, 16),
        new AIPlayer("RUNE V.", 6, NationData.Country.NORWAY, 16),
        new AIPlayer("MICHAEL N.", 6, NationData.Country.GERMANY, 16),
        new AIPlayer("TOM H.", 6, NationData.Country.NORWAY, 16),

        new AIPlayer("PIOTR Z.", 6, NationData.Country.POLAND, 15),
        new AIPlayer("DAWID K.", 6, NationData.Country.POLAND, 15),
        new AIPlayer("YUTA W.", 6, NationData.Country.JAPAN, 15),
        new AIPlayer("NORIAKI K.", 6, NationData.Country.JAPAN, 15),
        new AIPlayer("DENIS K.", 6, NationData.Country.RUSSIA, 15),
        new AIPlayer("ANSSI K.", 6, NationData.Country.FINLAND, 15),

        new AIPlayer("ANDREAS W.", 6, NationData.Country.GERMANY, 14),
        new AIPlayer("SEBASTIAN C.", 6, NationData.Country.ITALY, 14),
        new AIPlayer("WLADIMIR Z.", 6, NationData.Country.BULGARIA, 14),
        new AIPlayer("ANDERS J.", 5, NationData.Country.NORWAY, 14),
        new AIPlayer("JAKUB J.", 5, NationData.Country.CZECH, 14),

        new AIPlayer("DMITRIJ W.", 5, NationData.Country.RUSSIA, 13),
        new AIPlayer("BJOERN EINAR R.", 5, NationData.Country.NORWAY, 13),
        new AIPlayer("MAXIMILIAN M.", 5, NationData.Country.GERMANY, 13),
        new AIPlayer("JUNSHIRO K.", 5, NationData.Country.JAPAN, 13),
        new AIPlayer("JURE S.", 5, NationData.Country.SLOVENIA, 13),

        new AIPlayer("DAVID Z.", 5, NationData.Country.AUSTRIA, 12),
        new AIPlayer("JANNE H.", 5, NationData.Country.FINLAND, 12),
        new AIPlayer("STEPHAN H.", 5, NationData.Country.GERMANY, 12),
        new AIPlayer("NICOLAS M.", 5, NationData.Country.FRANCE, 12),

        new AIPlayer("KARL G.", 5, NationData.Country.GERMANY, 11),
        new AIPlayer("JAN M.", 4, NationData.Country.JAPAN, 11),
        new AIPlayer("GREGOR D.", 4, NationData.Country.SWITZERLAND, 11),
        new AIPlayer("JERNEJ D.", 4, NationData.Country.SLOVENIA, 11),

        new AIPlayer("MATIAS B.", 4, NationData.Country.NORWAY, 10),
        new AIPlayer("KENSHIRO I.", 4, NationData.Country.JAPAN, 10),
        new AIPlayer("ALEKSIEJ R.", 4, NationData.Country.RUSSIA, 10),

        new AIPlayer("JOHAN REMEN E.", 4, NationData.Country.NORWAY, 10),
        new AIPlayer("ANDREAS S.", 4, NationData.Country.NORWAY, 10),
        new AIPlayer("KENNETH G.", 3, NationData.Country.NORWAY, 10),
        new AIPlayer("MICHAEL H.", 3, NationData.Country.AUSTRIA, 9),
        new AIPlayer("ZIGA M.", 3, NationData.Country.SLOVENIA, 9),
        new AIPlayer("MITJA M.", 3, NationData.Country.SLOVENIA, 9),
        new AIPlayer("TOMAZ N.", 3, NationData.Country.SLOVENIA, 8),
        new AIPlayer("WOLFGANG L.", 3, NationData.Country.AUSTRIA, 8),
        new AIPlayer("ROBERT J.", 3, NationData.Country.NORWAY, 8),
        new AIPlayer("OLE MARIUS I.", 3, NationData.Country.NORWAY, 8),
        new AIPlayer("VEGARD S.", 3, NationData.Country.NORWAY, 7),
        new AIPlayer("ATLE PEDERSEN R.", 3, NationData.Country.NORWAY, 7),
        new AIPlayer("ROBERT H.", 2, NationData.Country.SLOVENIA, 7),
        new AIPlayer("STEFAN K.", 2, NationData.Country.AUSTRIA, 7),

        new AIPlayer("DANNY Q.", 2, NationData.Country.GERMANY, 6),
        new AIPlayer("MANUEL F.", 2, NationData.Country.AUSTRIA, 6),
        new AIPlayer("MANUEL P.", 2, NationData.Country.AUSTRIA, 6),
        new AIPlayer("LUKAS M.", 2, NationData.Country.AUSTRIA, 6),
        new AIPlayer("FELIX S.", 2, NationData.Country.GERMANY, 6),

        new AIPlayer("KIM RENE E.", 2, NationData.Country.NORWAY, 5),
        new AIPlayer("ANDERS F.", 2, NationData.Country.NORWAY, 5),
        new AIPlayer("ALEKSANDER Z.", 2, NationData.Country.POLAND, 5),
        new AIPlayer("STEFAN H.", 2, NationData.Country.POLAND, 5),
        new AIPlayer("MARCO G.", 2, NationData.Country.SWITZERLAND, 5),

        new AIPlayer("MARKUS E.", 1, NationData.Country.GERMANY, 4),
        new AIPlayer("NEJC D.", 1, NationData.Country.SLOVENIA, 4),
        new AIPlayer("DAVID W.", 1, NationData.Country.GERMANY, 4),
        new AIPlayer("TOMASZ B.", 1, NationData.Country.POLAND, 4),
        new AIPlayer("BOREK S.", 1, NationData.Country.CZECH, 4),

        new AIPlayer("ANZE L.", 1, NationData.Country.SLOVENIA, 3),
        new AIPlayer("JAKA H.", 1, NationData.Country.SLOVENIA, 3),
        new AIPlayer("BARTLOMIEJ K.", 1, NationData.Country.POLAND, 3),
        new AIPlayer("SIMEN G.", 1, NationData.Country.NORWAY, 3),
        new AIPlayer("DANIEL W.", 1, NationData.Country.GERMANY, 3),

        new AIPlayer("MARINUS K.", 1, NationData.Country.GERMANY, 2),
        new AIPlayer("ANTONIN H.", 1, NationData.Country.CZECH, 2),
        new AIPlayer("KENTO S.", 0, NationData.Country.JAPAN, 2),
        new AIPlayer("KLEMENS M.", 0, NationData.Country.POLAND, 2),
        new AIPlayer("MARTIN C.", 0, NationData.Country.POLAND, 2),

        new AIPlayer("DEJAN J.", 0, NationData.Country.SLOVENIA, 1),
        new AIPlayer("DAVID U.", 0, NationData.Country.AUSTRIA, 1),
        new AIPlayer("VEGARD HAUKOE S.", 0, NationData.Country.NORWAY, 1),
        new AIPlayer("ANDRAZ P.", 0, NationData.Country.SLOVENIA, 1),
        new AIPlayer("MATJAZ P.", 0, NationData.Country.SLOVENIA, 1),
        new AIPlayer("KRZYSZTOF M.", 0, NationData.Country.POLAND, 1),
        new AIPlayer("MATS B.", 0, NationData.Country.NORWAY, 1),
        new AIPlayer("MACKENZIE B-C.", 0, NationData.Country.CANADA, 1),
        new AIPlayer("STEFEN H.", 0, NationData.Country.AUSTRIA, 1),
        new AIPlayer("STEPHAN L.", 0, NationData.Country.GERMANY, 1),
        new AIPlayer("ROK U.", 0, NationData.Country.SLOVENIA, 1)
    });

    /// <summary>
    /// Registers this component as the shared instance when Unity wakes it. Callers of Instance()
    /// that run before this point get null.
    /// </summary>
    void Awake() {
        s_instance = this;
    }

    /// <summary>
    /// Drops the shared reference so that Instance() does not hand out a destroyed component.
    /// </summary>
    void OnDestroy() {
        s_instance = null;
    }

    /// <summary>
    /// Returns whatever Awake last registered, or null. Callers must check for null before calling
    /// GetPlayer or GetPlayerCount through it.
    /// </summary>
    public static AIPlayers Instance() {
        return s_instance;
    }

    /// <summary>
    /// Reads the roster entry directly through the list indexer. A negative index, or one equal to
    /// or greater than GetPlayerCount(), throws ArgumentOutOfRangeException. For example, index 0
    /// returns a level-20 entry with costume 6.
    /// </summary>
    public AIPlayers.AIPlayer GetPlayer(int aIndex) {
        return myAIPlayers[aIndex];
    }

    /// <summary>
    /// Returns the live count of the static roster. Because nothing here changes the list, the
    /// count is the same on every call and gives the exclusive upper bound for GetPlayer.
    /// </summary>
    public int GetPlayerCount() {
        return myAIPlayers.Count;
    }
}
