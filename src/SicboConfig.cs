/*
 * Sicbo constants: round states 0 to 3 as ints, and the Gate enum.
 */
using UnityEngine;

public class SicboConfig
{
    public SicboConfig()
    {
    }

    public class State
    {
        public const int WAITING_NEW_ROUND = 0;
        public const int BET = 1;
        public const int DICE = 2;
        public const int RESULT = 3;
    }
    
    
    /// <summary>
    /// The 35 members are numbered in declaration order: SMALL = 0, BIG = 14, NAME_4 = 15 through
    /// NAME_17 = 28, and ONE = 29 through SIX = 34. Inserting or moving a member renumbers every
    /// member after it.
    /// </summary>
    public enum Gate
    {
        SMALL,
        DOUBLE_ONE,
        DOUBLE_TWO,
        DOUBLE_THREE,
        TRIPLE_ONE,
        TRIPLE_TWO,
        TRIPLE_THREE,
        ANY_TRIPLE,
        TRIPLE_FOUR,
        TRIPLE_FIVE,
        TRIPLE_SIX,
        DOUBLE_FOUR,
        DOUBLE_FIVE,
        DOUBLE_SIX,
        BIG,
        NAME_4,
        NAME_5,
        NAME_6,
        NAME_7,
        NAME_8,
        NAME_9,
        NAME_10,
        NAME_11,
        NAME_12,
        NAME_13,
        NAME_14,
        NAME_15,
        NAME_16,
        NAME_17,
        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE,
        SIX
    }
   
}
