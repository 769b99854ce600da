/*
 * Incoming paged leaderboard of a given type, with page, pageSize and pageCount.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_GET_TOP_RANK)]
public class SCGetTopRank : MessageIn {

	private static string TAG = typeof(SCGetTopRank).Name;

	public SCGetTopRank() {
	}

	public int type { get; set; }

	public int page { get; set; }

	public int pageSize { get; set; }

	public int pageCount { get; set; }

	public RankInfo[] rankInfos { get; set; }

	/// <summary>
	/// A separate RankInfo sent alongside the rows of the page, not one of the rankInfos entries.
	/// </summary>
	public RankInfo myRank { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
