/*
 * Names three ad placements with explicit codes 0 to 2, so their numbers stay fixed.
 */
using UnityEngine;

	public enum FlurryAdPlacement
    {
        BannerBottom = 0,
        BannerTop = 1,
        FullScreen = 2
    }
