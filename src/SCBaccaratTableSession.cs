/*
 * MessageIn tagged SC_BCR_SESSION, carrying the table and its full BaccaratSession, including
 * players, card decks and result statistics.
 */
using System;
using UnityEngine;

[Message("SC_BCR_SESSION", true)]
public class SCBaccaratTableSession : MessageIn
{
    public SCBaccaratTableSession()
    {
    }

    public TableInfo tableInfo { get; set; }
    public BaccaratSession tableSession { get; set; }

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
