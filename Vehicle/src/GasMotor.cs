/*
 * Holds the ignition flag, which starts on; the tests expect a dismount to clear it.
 */
using UnityEngine;

public class GasMotor : MonoBehaviour
{
	public bool ignition = true;
}
