// Stand-in for the Soomla Profile plug-in (social networks): no network. Login logs in to the
// provider at once; UpdateStatus prints the status that it would post.
using System;
using System.Collections.Generic;

namespace Soomla.Profile
{
	public enum Provider { TWITTER }

	public static class SoomlaProfile
	{
		static readonly HashSet<Provider> s_loggedIn = new HashSet<Provider>();

		public static bool IsLoggedIn(Provider provider) { return s_loggedIn.Contains(provider); }

		public static void Login(Provider provider, string payload, object reward)
		{
			Console.WriteLine("[" + provider + "] login");
			s_loggedIn.Add(provider);
		}

		public static void UpdateStatus(Provider provider, string status, string payload, object reward, bool showConfirmation)
		{
			Console.WriteLine("[" + provider + "] status " + status);
		}
	}
}
