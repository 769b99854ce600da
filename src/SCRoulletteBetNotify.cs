/*
 * MessageIn tagged SC_ROU_BET_NOTIFY with table, userId, coin, gate, balance and gateCoin. Unlike
 * the baccarat notify, it declares its own fields instead of extending the bet reply.
 */
using System;
using UnityEngine;

[Message("SC_ROU_BET_NOTIFY", true)]
public class ScRoulletteBetNotify : MessageIn
{
    public ScRoulletteBetNotify()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int userId { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
    public long balance { get; set; }
    public long gateCoin { get; set; }
    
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
