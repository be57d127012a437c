// Stand-in for the publisher's SDK (analytics, more-apps link, feedback mail): prints or opens plain URLs.
using System;
using UnityEngine;

public static class AGameUtils
{
	public const string PACKAGE_NAME = "com.agame.helicoptermissions";
	public const string EMAIL_SUBJECT = "Helicopter Missions feedback";
	public const string EMAIL_VERSION = "1.0";
	public const string EMAIL_ID = "support@agame.example";

	public static void initAnalytics()
	{
		Engine.Print("AGameUtils: analytics session started");
	}

	public static void moreAppsLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=AGame");
	}

	public static void SendFeedbackMail()
	{
		Application.OpenURL("mailto:" + EMAIL_ID + "?subject=" + Uri.EscapeDataString(EMAIL_SUBJECT + " (" + PACKAGE_NAME + " " + EMAIL_VERSION + ")"));
	}
}
