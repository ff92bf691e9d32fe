/*
 * Serializable enum of splash-screen states with fixed integer values.
 */
using System;

[Serializable]
public enum SplashScreenState
{
	startSplash = 0,
	white = 1,
	splashAppear = 2,
	SplashWait = 3,
	SplashDisappear = 4,
	EndSplash = 5,
	SplashDisclaimer = 6
}
