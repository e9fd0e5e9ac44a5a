/*
 * Exercises the PlayerPrefs helpers on a reset engine host. Bools are stored and read back, with a
 * default when the key is missing. Objects are read back as separate copies, and the default is
 * copied too when the key is absent.
 */
using UnityEngine;
using Xunit;

public class PrefsTests
{
	public PrefsTests()
	{
		EngineHost.Reset();
	}

	[Fact]
	public void BoolsRoundTripWithTheDefaultForAMissingKey()
	{
		// Neither read stores anything: while "flag" is missing, each call returns the default it
		// was given.
		Assert.True(PlayerPrefsExtension.GetBool("flag", true));
		Assert.False(PlayerPrefsExtension.GetBool("flag", false));
		PlayerPrefsExtension.SetBool("flag", true);
		Assert.True(PlayerPrefsExtension.GetBool("flag", false));
		PlayerPrefsExtension.SetBool("flag", false);
		Assert.False(PlayerPrefsExtension.GetBool("flag", true));
	}

	/// <summary>
	/// Builds a location list whose entry i has latitude i and longitude -i, so entry 1 reads back
	/// with longitude -1.
	/// </summary>
	static MapLocationData data(string address, params string[] names)
	{
		var d = MapLocationData.construct();
		d.ServerAdres = address;
		d.defaultLocations = new MapLocation[names.Length];
		for (int i = 0; i < names.Length; i++)
			d.defaultLocations[i] = new MapLocation { name = names[i], subName = "sub " + i, latitude = i, longitude = -i };
		return d;
	}

	[Fact]
	public void AnObjectSavedIsReadBackAsANewObject()
	{
		var saved = data("http://maps.test/list", "a", "b");
		PlayerPrefsExtension.SetObject("map", saved);
		// The default passed here goes unused because "map" exists; the checks show the nested
		// entries come back as new objects too.
		var read = (MapLocationData)PlayerPrefsExtension.GetObject("map", data("other"));
		Assert.NotSame(saved, read);
		Assert.Equal("http://maps.test/list", read.ServerAdres);
		Assert.Equal(2, read.defaultLocations.Length);
		Assert.NotSame(saved.defaultLocations[1], read.defaultLocations[1]);
		Assert.Equal("b", read.defaultLocations[1].name);
		Assert.Equal("sub 1", read.defaultLocations[1].subName);
		Assert.Equal(-1f, read.defaultLocations[1].longitude);
	}

	[Fact]
	public void AMissingKeyGivesACopyOfTheDefault()
	{
		var def = data("http://default.test", "c");
		var read = (MapLocationData)PlayerPrefsExtension.GetObject("none", def);
		Assert.NotSame(def, read);
		Assert.Equal("http://default.test", read.ServerAdres);
		Assert.Equal("c", read.defaultLocations[0].name);
	}
}
