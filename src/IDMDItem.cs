/*
 * Contract for display items that animate, report to a manager, complete and deactivate.
 */
using UnityEngine;

public interface IDMDItem
{
	void Animate();
	void Deactivate(bool mustPurgeLocalListsAswell);
	void OnComplete();
	void SendToManager();
}
