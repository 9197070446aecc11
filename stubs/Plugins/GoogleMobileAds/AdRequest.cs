// Stand-in for the Google Mobile Ads (AdMob) request types. No ad is targeted here, so the builder's
// targeting (test devices, keywords, gender, birthday, extras) goes no further than the request.
using System;

namespace GoogleMobileAds.Api
{
	public enum Gender { Male }
	public enum AdPosition { Top, TopLeft }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(), IABBanner = new AdSize();
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
