/*
 * Fixes seven log levels at codes 0 to 6, where SUPPRESS is zero and so the default.
 */
using UnityEngine;

public enum PlayhavenLogLevel{
	SUPPRESS	=0,
	VERBOSE	=1,
	DEBUG	=2,
	INFO	=3,
	WARN	=4,
	ERROR	=5,
	ASSERT	=6,
}
