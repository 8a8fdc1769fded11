/*
 * Two queue modes, where Flush is 0 and the default and Add is 1.
 */
using UnityEngine;

public enum TTSQueueMode {
	Flush,
	Add,
}
