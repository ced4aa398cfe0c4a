// Stand-in for the Lovatto scene loader asset: the scene list and loading tips that GnGLoader fills.
using System.Collections.Generic;

namespace Lovatto.SceneLoader
{
	public class bl_SceneLoaderInfo
	{
		public string DisplayName;
		public string Description;
	}

	public class bl_SceneLoaderManager
	{
		public List<bl_SceneLoaderInfo> SceneList = new List<bl_SceneLoaderInfo>();
		public List<string> TipsList = new List<string>();
	}

	public static class bl_SceneLoaderUtils
	{
		static readonly bl_SceneLoaderManager manager = new bl_SceneLoaderManager();

		public static bl_SceneLoaderManager GetSceneLoaderManager() { return manager; }
	}
}
