/*
 * Holds enum sets for ad placements, game config fields, user data and sound effects; each set
 * ends with COUNT or NUMTYPES, whose value equals the number of entries before it because values
 * run from 0.
 */
using UnityEngine;

public class MelriLio_Enums {

	public enum AD_PLACEMENTS
	{
		STARTUP = 0,
		DEFAULT = 1,
		COUNT = 2
	};
	
	public enum GAMECONFIG_DATA
	{
		AD_PROVIDERS = 0,
		MOREGAMES_PROVIDER = 1,
		BANNER_PROVIDER = 2,
		FB_APP_AK = 3,
		MIN_AD_DIST = 4,
		LIVES_REGEN_CAP = 5,
		NUMTYPES = 6,
	};

	public enum GAMEUSER_DATA
	{
		NUMTYPES
	};

	public enum SFX
	{
		buttonclick = 0,
		rewardGiven = 1,
		incommingMail = 2,
		panelin,
		panelout,
		panelswish,
		newshit,
		tweet,
		incomingCall, 
		hangUp,
		phoneCall,
		CrowdExcited,
		CrowdDisappointed1,
		CrowdDisappointed2,
		CrowdDisappointed3,
		CrowdAngry,
		BallKick,
		NetWhoosh,
		BallPost,
		Crowdclaps,
		Crowdchants,
		CrowdDrums,
		CrowdLa,
		COUNT
	};

}
