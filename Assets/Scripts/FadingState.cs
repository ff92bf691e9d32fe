/*
 * Two serializable fade directions; fadeFromBlack, value 0, is the default.
 */
using System;

[Serializable]
public enum FadingState {
	fadeFromBlack,
	fadeToBlack}
