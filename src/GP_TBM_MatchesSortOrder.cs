/*
 * Two match orderings: most recent first (0) or social aggregation (1).
 */
using UnityEngine;

public enum GP_TBM_MatchesSortOrder {
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}
