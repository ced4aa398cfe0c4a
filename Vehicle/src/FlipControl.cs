/*
 * Empty component on the vehicle; the tests expect a dismount to disable it.
 */
using UnityEngine;

public class FlipControl : MonoBehaviour
{
}
