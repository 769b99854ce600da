/*
 * MessageIn tagged SC_BCR_DEAL_CARD. It carries the dealt decks as CardDeckInfo lists of card ids,
 * the winning gates, a list of card scores and a result type. CardInfo can turn each id into a
 * rank and a suit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Message("SC_BCR_DEAL_CARD", true)]
public class SCBaccaratDealCard : MessageIn
{
    public SCBaccaratDealCard()
    {
    }

    public TableInfo tableInfo { get; set; }
    public List<CardDeckInfo> cardDeckInfos { get; set; }
    public List<BaccaratConfig.Gate> gateWins { get; set; }
    public List<int> cardScores { get; set; }
    public BaccaratConfig.ResType resType { get; set; }

    public override void Execute()
    {
        try
        {
        }
        catch (Exception e)
        {
            AppUtils.Error(e);
        }
    }
}
