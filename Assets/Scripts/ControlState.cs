/*
 * Serializable touch-control phases, from awaiting first touch to moving the character.
 */
using System;

[Serializable]
public enum ControlState {
	WaitingForFirstTouch,
	WaitingForMovement,
	MovingCharacter}
