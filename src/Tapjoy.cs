/*
 * Declares Tapjoy view types, display ad sizes, and the callback interface a listener implements
 * to follow a TapjoyEvent from sending through content display to requested actions.
 */
using UnityEngine;


public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	VIDEO_AD
}

public enum TapjoyDisplayAdSize
{
	/// <summary>
	/// Each Description holds the size as a width-by-height string that can be read through
	/// reflection.
	/// </summary>
	[System.ComponentModel.Description("320x50")]
	SIZE_320X50,
	[System.ComponentModel.Description("640x100")]
	SIZE_640X100,
	[System.ComponentModel.Description("768x90")]
	SIZE_768X90
}


/// <summary>
/// TapjoyEvent interface defines callbacks associated with TapjoyEvents
/// </summary>
public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
	void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);
	void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}
