/*
 * Declares only value types: enums whose members have explicit integer values, and two structs of
 * public fields describing a virtual good and a type and value attribute, with no methods.
 */
using UnityEngine;
using System.Collections;

public enum MusicRepeatMode {
	Default = 0,
	None = 1,
	One = 2,
	All = 3,
}

public enum MusicShuffleMode {
	Default = 0,
	Off = 1,
	Songs = 2,
	Albums = 3,
}

public enum TapjoyBannerAdSize {
	TJC_AD_BANNERSIZE_320X50 = 0,
	TJC_AD_BANNERSIZE_640X100 = 1,
	TJC_AD_BANNERSIZE_768X90 = 2
}

public struct TapjoyVirtualGood {
	public string name;
	public string type;
	public string storeItemID;
	public string description;
	public int price;
	public string dataURL;
	public string imageURL;
	public int owned;
	public string thumbURL;
	public string productID;
	/// <summary>
	/// Holds untyped elements, so each item read from it needs a cast.
	/// </summary>
	public ArrayList attributes;
}

public struct TapjoyVirtualGoodAttribute { 
	public string type;
	public string value;
}
