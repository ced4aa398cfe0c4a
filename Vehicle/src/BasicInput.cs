using UnityEngine;

// Set by the player's controller.
public class BasicInput : MonoBehaviour
{
	public float accelAxis;
	public float brakeAxis;
	public bool boostButton;
}
