/*
 * Checks that the loader rewrites scene names, descriptions, tips, victory phrases and track text
 * in place from its shipped files, and that Load4 maps translated track titles back. Each test
 * builds fresh inputs, but the scene manager is one static object, so the scene test replaces its
 * list before calling Load. Load3 and Load4 share the loader's static mapping from one test to the
 * next.
 */
using System.Collections.Generic;
using Lovatto.SceneLoader;
using Xunit;
using Loader = GnGLoader.GnGLoader;

// The loader reads the tl/ files that its build ships. Its lists and dictionary are static and
// filled once a run, so every test gives Load3 the same original titles.
public class GnGLoaderTests
{
	/// <summary>
	/// Load3 translates by position, so this order fixes which title each track gets.
	/// </summary>
	static List<ScrollerData> Tracks()
	{
		return new List<ScrollerData>
		{
			new ScrollerData { trackName = "First Ride", trackDescription = "Easy", trackDescription2 = "Learn the keys." },
			new ScrollerData { trackName = "Park Loop", trackDescription = "Easy", trackDescription2 = "A calm lap." },
		};
	}

	[Fact]
	public void LoadTranslatesScenesAndReplacesTips()
	{
		bl_SceneLoaderManager manager = bl_SceneLoaderUtils.GetSceneLoaderManager();
		// A new list keeps entries from earlier callers from shifting the indices asserted below.
		manager.SceneList = new List<bl_SceneLoaderInfo>();
		foreach (string name in new[] { "Valley", "Outdoors", "Warehouse", "Test Room" })
			manager.SceneList.Add(new bl_SceneLoaderInfo { DisplayName = name, Description = name });
		Loader.Load();

		Assert.Equal("欢乐谷", manager.SceneList[0].DisplayName);
		Assert.Equal("堆满木箱的旧仓库。", manager.SceneList[2].Description);
		// A scene with no translation keeps its text.
		Assert.Equal("Test Room", manager.SceneList[3].DisplayName);
		// The tips are replaced as a whole, not appended to.
		Assert.Equal(new[] { "按住加速键向前骑。", "同时按住冲刺键可以骑得更快。", "摔倒了？重新开始就好。" }, manager.TipsList);
	}

	[Fact]
	public void Load2TranslatesVictoryPhrases()
	{
		VehicleMenu menu = new VehicleMenu { victoryPhrases = new[] { "Well done!" } };
		Loader.Load2(menu);

		Assert.Equal(new[] { "干得漂亮！", "完美落地！", "你做到了！" }, menu.victoryPhrases);
	}

	[Fact]
	public void Load3TranslatesTracksByPosition()
	{
		List<ScrollerData> tracks = Tracks();
		Loader.Load3(new ScrollerController(tracks));

		Assert.Equal("一场可怕的教程", tracks[0].trackName);
		Assert.Equal("地图:欢乐谷   /   难度:很简单   /   车辆:自行车, 汽车", tracks[1].trackDescription);
		Assert.Equal("没有危险的东西，并不可怕，就当是散步", tracks[1].trackDescription2);
		// The mapping goes from the translated title back to the original one.
		Assert.Equal("Park Loop", Loader.Load4("公园一日游"));
	}

	[Fact]
	public void Load4PassesUntranslatedTitlesThrough()
	{
		Assert.Equal("Never Translated", Loader.Load4("Never Translated"));
	}

	[Fact]
	public void SecondLoad3KeepsTheFirstOriginal()
	{
		List<ScrollerData> tracks = Tracks();
		Loader.Load3(new ScrollerController(tracks));
		// The second call sees titles that are already translated; the reverse lookup must still
		// return the first original.
		Loader.Load3(new ScrollerController(tracks));

		Assert.Equal("一场可怕的教程", tracks[0].trackName);
		Assert.Equal("First Ride", Loader.Load4("一场可怕的教程"));
	}
}
