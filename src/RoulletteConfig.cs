/*
 * Roulette constants: four round states as ints 0 to 3, and a Gate enum.
 */
using UnityEngine;

public class RoulletteConfig
{
    public RoulletteConfig()
    {
    }

    public class State
    {
        public const int WAITING_NEW_ROUND = 0;
        public const int BET = 1;
        public const int SPIN = 2;
        public const int RESULT = 3;
    }

    /// <summary>
    /// Values follow declaration order, from GATE_0 = 0 to GATE_BET = 14, so reordering the members
    /// changes their numbers.
    /// </summary>
    public enum Gate
    {
        GATE_0,
        GATE_NORMAL,
        GATE_RED,
        GATE_BLACK,
        GATE_1ST,
        GATE_2ND,
        GATE_3RD,
        GATE_1_12,
        GATE_13_24,
        GATE_25_36,
        GATE_ODD,
        GATE_EVEN,
        GATE_1_18,
        GATE_19_36,
        GATE_BET
    }   
}
