/*
 * Groups the baccarat constants: gate numbers for the betting areas, result type codes, and
 * integer round state codes.
 */
using UnityEngine;

public class BaccaratConfig {

    public enum Gate {
        PLAYER_PAIR         = 0,
        PLAYER              = 1,
        TIE                 = 2,
        BANKER              = 3,
        BANKER_PAIR         = 4
	}

    /// <summary>
    /// Values 0 to 5 all carry the PP suffix and values 6 to 11 do not; from 6 on, each even value
    /// has no BP suffix and the next odd value adds it.
    /// </summary>
    public enum ResType {
        PLAYER_PP           = 0,
        TIE_PP              = 1,
        BANKER_PP           = 2,

        PLAYER_PP_BP        = 3,
        TIE_PP_BP           = 4,
        BANKER_PP_BP        = 5,

        PLAYER              = 6,
        PLAYER_BP           = 7,
        TIE                 = 8,
        TIE_BP              = 9,
        BANKER              = 10,
        BANKER_BP           = 11
    }

    /// <summary>
    /// Round states are plain int constants numbered 0 to 3, not enum members.
    /// </summary>
    public class State {
        public const int WAITING_NEW_ROUND = 0;
        public const int BET = 1;
        public const int DEAL_CARD = 2;
        public const int RESULT = 3;
    }
}
