/*
 * Lists social providers, actions and event stages; the event values start at 1, so zero matches
 * no event.
 */
using UnityEngine;


public enum ISN_SoomlaProvider{
	FACEBOOK,
	FOURSQUARE,
	GOOGLE,
	LINKEDIN,
	MYSPACE,
	TWITTER,
	YAHOO,
	SALESFORCE,
	YAMMER,
	RUNKEEPER,
	INSTAGRAM,
	FLICKR,
}

public enum ISN_SoomlaAction{
	UPDATE_STATUS,
	UPDATE_STORY,
	UPLOAD_IMAGE,
	GET_CONTACTS,
	GET_FEED		
}

public enum ISN_SoomlaEvent{
	STARTED = 1,
	FINISHED = 2,
	CANCELLED = 3,
	FAILED = 4
}
