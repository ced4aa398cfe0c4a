/*
 * Scrolls the renderer's main texture by setting its offset each frame to elapsed game time times
 * each axis speed.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour 
{
	Renderer rend;

	public float scrollSpeedY = 0.5f;
	public float scrollSpeedX = 0.5f;

	void Start () 
	{
		rend = GetComponent<Renderer>();
	}

	void Update () 
	{
		// Offset grows with Time.time rather than per-frame deltas, so at speed 0.5 ten seconds
		// give offset 5.
		float offsetY = Time.time * scrollSpeedY;
		float offsetX = Time.time * scrollSpeedX;
		rend.material.SetTextureOffset ("_MainTex", new Vector2(offsetX, offsetY));
	}
}
