/*
 * Holds the steering rate; the tests expect a dismount to set it to zero.
 */
using UnityEngine;

public class SteeringControl : MonoBehaviour
{
	public float steerRate;
}
