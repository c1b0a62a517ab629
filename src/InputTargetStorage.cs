/*
 * Pairs an input interpreter target with a flag marking whether it is active.
 */
using UnityEngine;

public class InputTargetStorage : ScriptableObject
{
	public MELVIZOInputInterpreterBase target;
	public bool isActive;
}
