// Stand-in for the Facebook SDK: no network. Login logs in at once and calls back with no error;
// Feed prints the post that it would publish and calls back.
using System.Collections.Generic;
using System;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
	public string Error = "";
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, Facebook.FacebookDelegate callback)
	{
		Console.WriteLine("[facebook] login " + scope);
		IsLoggedIn = true;
		callback(new FBResult());
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
	                        string picture, string mediaSource, string actionName, string actionLink, string reference,
	                        Dictionary<string, string[]> properties, Facebook.FacebookDelegate callback)
	{
		Console.WriteLine("[facebook] post " + link + " | " + linkName + " | " + linkCaption + " | " + picture);
		callback(new FBResult());
	}
}
