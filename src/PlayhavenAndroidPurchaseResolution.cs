/*
 * Maps six purchase outcomes to fixed codes 0 to 5, where Unset is zero and so the default.
 */
using UnityEngine;

public enum PlayhavenAndroidPurchaseResolution{
	Unset 		=0,
	Bought 		=1,
	Cancelled 	=2,
	Invalid 	=3,
	Owned 		=4,
	Error 		=5,
}
