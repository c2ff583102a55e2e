/*
 * Refreshes each assigned TargetExpectation row, passing its array index as the slot, so element 0
 * shows the league target.
 */
using UnityEngine;
using UnityEngine.UI;
public class TargetsExpectationsPanel : MonoBehaviour
{
	public TargetExpectation[] targets;

	public void UpdatePanel()
	{
		for (int i = 0; i < targets.Length; i++)
		{
			targets[i].UpdateTarget(i);
		}
	}
}
