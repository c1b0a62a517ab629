/*
 * Plain data holder for one logo square's colour, final position, object and trail.
 */
using UnityEngine;

public class LogoSquareItem : Object {
	
	public Color color;
	public Vector3 positionFinal;
	public GameObject target;
	public TrailRenderer trail;
	public bool hasTrail=true;

}
