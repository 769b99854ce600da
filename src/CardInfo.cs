/*
 * CardDeckInfo holds a list of card ids, and CardInfo derives a rank and a suit from one id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardDeckInfo
{
    public CardDeckInfo()
    {
    }

    public List<int> cardIds { get; set; }
}

public class CardInfo
{
    private int rank;
    private Type suit;

    public CardInfo(int id)
    {
        this.id = id;
    }

    public int id { get; set; }

    /// <summary>
    /// There are four ids per rank. For example, id 13 gives 13 / 4 + 1 = rank 4 and 13 % 4 = 1,
    /// which is Hearts; id 0 gives rank 1, Diamonds.
    /// </summary>
    public int Rank
    {
        get { return id / 4 + 1; }
    }

    public Type Suit
    {
        get { return (Type)(id % 4); }
    }

    public enum Type
    {
        Diamonds = 0,
        Hearts = 1,
        Clubs = 2,
        Spades = 3
    }
}
