/*
 * Pairs a player ID, which is -1 when unset, with a transfer priority.
 */
using UnityEngine;

public class SearchRequest
{
	public int playerID = -1;

	public TransferPrio priority;
}
