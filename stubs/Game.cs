// Stand-in for the game's own objects that it hands to GnGLoader: the vehicle menu and the track list.
using System.Collections.Generic;

public class VehicleMenu
{
	public string[] victoryPhrases;
}

public class ScrollerData
{
	public string trackName;
	public string trackDescription;
	public string trackDescription2;
}

public class ScrollerController
{
	// GnGLoader reads this private list by its name through reflection.
	private List<ScrollerData> _data;

	public ScrollerController(List<ScrollerData> data)
	{
		_data = data;
	}
}
