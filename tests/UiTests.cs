/*
 * Tests UI components under an engine host that is advanced frame by frame: a menu bar sliding its
 * anchors, page dots laid out in a grid, saved map locations replacing defaults, and shared asset
 * properties. Objects are built inactive, configured, then activated, and static state is cleared
 * per test.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class UiTests
{
	public UiTests()
	{
		EngineHost.Reset();
		// The saved list is kept in a static for the session; start each test without it.
		typeof(MapLocationData).GetField("_locations", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// Objects start inactive, so a component's Awake and OnEnable wait until the caller has set
	/// its fields and activates it.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var g = new GameObject(name);
		g.SetActive(false);
		if (parent) g.transform.parent = parent;
		return g.AddComponent<T>();
	}

	static UIPanel Panel()
	{
		var p = Add<UIPanel>("panel");
		p.gameObject.SetActive(true);
		return p;
	}

	/// <summary>
	/// The top edge sits 100 above its anchor point, giving a bar 100 high; MenuBar is added before
	/// activation so it starts with the widget assigned.
	/// </summary>
	static MenuBar Bar(Transform parent)
	{
		var w = Add<UIWidget>("bar", parent);
		w.bottomAnchor.target = w.topAnchor.target = parent;
		w.topAnchor.relative = 0;
		w.topAnchor.absolute = 100;
		var bar = w.gameObject.AddComponent<MenuBar>();
		bar.widget = w;
		w.gameObject.SetActive(true);
		return bar;
	}

	[Fact]
	public void MenuBarSlidesItsAnchorsClosedAndBack()
	{
		var bar = Bar(Panel().transform);
		// Closing lowers both anchors by 100 (top 100 to 0, bottom 0 to -100), so the height stays
		// 100 while y drops from -910 to -1010.
		bar.changeOpenState(false);
		EngineHost.Step(30);
		Assert.Equal(0, bar.widget.topAnchor.absolute);
		Assert.Equal(-100, bar.widget.bottomAnchor.absolute);
		Assert.Equal(-1010f, bar.widget.cachedTransform.localPosition.y, 3);
		bar.changeOpenState(true);
		EngineHost.Step(30);
		Assert.Equal(100, bar.widget.topAnchor.absolute);
		Assert.Equal(0, bar.widget.bottomAnchor.absolute);
		Assert.Equal(-910f, bar.widget.cachedTransform.localPosition.y, 3);
		Assert.Equal(100, bar.widget.height);
	}

	[Fact]
	public void PageIndexListBuildsDotsInItsGridAndLightsTheOpenedPage()
	{
		var grid = Add<UIGrid>("grid");
		grid.cellWidth = 40;
		var item = Add<UIWidget>("dot", grid.transform);
		new GameObject("lit").transform.parent = item.transform;
		var list = Add<PageIndexList>("pages");
		list.grid = grid;
		list.itemRes = item;
		grid.gameObject.SetActive(true);
		item.gameObject.SetActive(true);
		list.gameObject.SetActive(true);
		EngineHost.Step();
		list.setCount(3);
		list.pageOpened(2);
		EngineHost.Step();
		var t = grid.transform;
		// Child 0 is the template dot, so three pages add three copies at x 0, 40 and 80; page 2
		// lights only the third.
		Assert.Equal(4, t.childCount);
		for (int i = 1; i < 4; i++)
		{
			Assert.Equal((i - 1) * 40f, t.GetChild(i).localPosition.x, 3);
			Assert.Equal(i == 3, t.GetChild(i).GetChild(0).gameObject.activeSelf);
		}
		Assert.False(item.gameObject.activeSelf);
	}

	[Fact]
	public void LocationsAreTheShippedDefaultsUntilAListIsSaved()
	{
		var defaults = MapLocationData.locations;
		Assert.Equal(3, defaults.Length);
		Assert.Equal("Ankara", defaults[0].subName);
		var saved = new[] { new MapLocation { name = "Pier", subName = "harbour", latitude = 1.5f, longitude = -2.25f } };
		// Once this key holds a serialized list, locations returns it in place of the three
		// defaults.
		PlayerPrefs.SetString(MapLocationData.MAP_LOCATIONS_KEY, MapLocationData.serialize(saved));
		var read = MapLocationData.locations;
		Assert.Single(read);
		Assert.Equal(("Pier", "harbour", 1.5f, -2.25f), (read[0].name, read[0].subName, read[0].latitude, read[0].longitude));
	}

	[Fact]
	public void EachSharedPropertyLoadsItsAsset()
	{
		Assert.Equal("", MapLocationData.Shared.ServerAdres);
		Assert.Empty(MGGeneratedResourceController.Shared.generators);
		Assert.Empty(ObjectsToCash.Shared.objList);
		// The Shared object comes back inactive, with no sheets or materials.
		var sheets = new GameObject("sheets").AddComponent<SheetData>().Shared;
		Assert.Equal(0, sheets.sheetCount);
		Assert.Empty(sheets.materials);
		Assert.False(sheets.gameObject.activeSelf);
	}
}
