/*
 * Contract for objects that expose a single parameterless Process step.
 */
using UnityEngine;

public interface IProcess 
{
	void Process();
}
