/*
 * Serializable direction set whose default value, 0, is the none member.
 */
using System;

[Serializable]
public enum Direct {
	none,
	Right,
	Center,
	Left,
	Up,
	Down}
