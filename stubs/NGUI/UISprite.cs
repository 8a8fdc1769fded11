// Stand-in for NGUI's UISprite: a sprite that the panel draws, at its depth.
using UnityEngine;

public class UISprite : Component
{
	public int depth;
}
