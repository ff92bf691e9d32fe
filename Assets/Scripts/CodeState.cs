/*
 * Seven serializable ordered states, one to seven, valued 0 through 6.
 */
using System;

[Serializable]
public enum CodeState {
	one,
	two,
	three,
	four,
	five,
	six,
	seven}
