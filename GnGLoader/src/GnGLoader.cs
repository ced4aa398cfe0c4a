/*
 * Replaces a game's menu text with localized text, taken from XML files in a "tl" folder under the
 * game's data path and from a track list built in code. All file reads happen in static field
 * initializers, so the first use of GnGLoader reads all three files. A missing or malformed file
 * makes that first use throw a TypeInitializationException. Load, Load2 and Load3 each write into
 * one UI object that the caller passes in or looks up. Load3 also records each track's original
 * name so that Load4 can turn a localized title back into the game's own name.
 */
using System;
using UnityEngine;
using Lovatto.SceneLoader;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace GnGLoader {
	public class GnGLoader {
		/// <summary>
		/// The folder is fixed once, when the type initializes, and the three file names below are
		/// appended to it.
		/// </summary>
		static string path = Application.dataPath + "/tl/";

		/// <summary>
		/// Static field initializers run in textual order before the static constructor body, so
		/// scenes, tips and vic are all loaded before data is filled.
		/// </summary>
		public static List<bl_SceneLoaderInfo> scenes = new XmlSerializer (typeof(List<bl_SceneLoaderInfo>)).Deserialize (new MemoryStream (File.ReadAllBytes (path + "scenes.xml"))) as List<bl_SceneLoaderInfo>;

		public static List<string> tips = new XmlSerializer (typeof(List<string>)).Deserialize (new MemoryStream (File.ReadAllBytes (path + "tips.xml"))) as List<string>;

		public static string[] vic = new XmlSerializer (typeof(string[])).Deserialize (new MemoryStream (File.ReadAllBytes (path + "victoryPhrases.xml"))) as string[];

		/// <summary>
		/// Holds the localized track entries, matched to the controller's tracks by position only.
		/// </summary>
		public static List<ScrollerData> data = new List<ScrollerData> ();

		/// <summary>
		/// Maps each localized track name to the name the game originally had. Load3 fills it and
		/// Load4 reads it.
		/// </summary>
		public static Dictionary<string, string> dic = new Dictionary<string, string>();
		
		/// <summary>
		/// The order of these Add calls matters: entry i overwrites the controller's track i in
		/// Load3, so this order must follow the controller's track order.
		/// </summary>
		static GnGLoader(){
			data.Add (new ScrollerData{ 
				trackName = "一场可怕的教程", 
				trackDescription = "地图:欢乐谷   /   难度:???   /   车辆:自行车, 汽车", 
				trackDescription2 = "一场驾驶教程通常来说比其他种类的教程更加困难，但我会做的更好的 :P  (重要信息：在设置菜单中查看操控方法.)"
			});
			data.Add (new ScrollerData{ 
				trackName = "公园一日游", 
				trackDescription = "地图:欢乐谷   /   难度:很简单   /   车辆:自行车, 汽车", 
				trackDescription2 = "没有危险的东西，并不可怕，就当是散步"
			});
			data.Add (new ScrollerData{ 
				trackName = "锯刃公园一日游", 
				trackDescription = "地图:欢乐谷   /   难度:很简单   /   车辆:自行车, 汽车", 
				trackDescription2 = "感觉自己很勇敢？尝尝这些吧."
			});
			data.Add (new ScrollerData{ 
				trackName = "山坡旁的破木屋", 
				trackDescription = "地图:欢乐谷   /   难度:很简单   /   车辆:自行车, 汽车", 
				trackDescription2 = "没有路标，没有路规，只需要到达终点就行了，好好享受下坡路吧."
			});
			data.Add (new ScrollerData{ 
				trackName = "身活动", 
				trackDescription = "地图:欢乐谷   /   难度:简单   /   车辆:自行车, 汽车", 
				trackDescription2 = "好吧！让我们找到突破口，慢慢开始吧...."
			});
			data.Add (new ScrollerData{ 
				trackName = "教堂山坡", 
				trackDescription = "地图:欢乐谷   /   难度:中等   /   车辆:自行车, 汽车", 
				trackDescription2 = "周末骑车去当地的路上."
			});
			data.Add (new ScrollerData{ 
				trackName = "爆裂鼓手", 
				trackDescription = "地图:欢乐谷   /   难度:简单   /   车辆:自行车", 
				trackDescription2 = "飞跃出一定的高度需要相对的速度."
			});
			data.Add (new ScrollerData{ 
				trackName = "工业园区", 
				trackDescription = "地图:欢乐谷   /   难度:中等   /   车辆:自行车", 
				trackDescription2 = "在屋顶享受飞一般的冲刺吧！哦对了，别被球击中了，因为后面还有旋转锯刃."
			});
			data.Add (new ScrollerData{ 
				trackName = "街道上的大炮", 
				trackDescription = "地图:欢乐谷   /   难度:中等   /   车辆:自行车, 汽车", 
				trackDescription2 = "看清地面!"
			});
			data.Add (new ScrollerData{ 
				trackName = "满月的狂欢", 
				trackDescription = "地图:欢乐谷   /   难度:中等   /   车辆:自行车, 汽车", 
				trackDescription2 = "你非常出色，所以你可以应付这片黑暗吧"
			});
			data.Add (new ScrollerData{ 
				trackName = "屋顶跳跃", 
				trackDescription = "地图:欢乐谷   /   难度:中等   /   车辆:自行车", 
				trackDescription2 = "这样的跳跃你不感到快乐吗，让我教你一课吧!"
			});
			data.Add (new ScrollerData{ 
				trackName = "人肉米粉", 
				trackDescription = "地图: 仓库   /   难度:困难   /   车辆:自行车", 
				trackDescription2 = "一切皆有可能.  我相信你!!"
			});
			data.Add (new ScrollerData{ 
				trackName = "欢乐谷", 
				trackDescription = "地图:欢乐谷   /   难度:无   /   车辆:自行车, 汽车", 
				trackDescription2 = "这是一张简单的沙盒地图，仅供测试.  看起来不太好...."
			});
			data.Add (new ScrollerData{ 
				trackName = "木桶粉碎机", 
				trackDescription = "地图:户外活动   /   难度:很简单   /   车辆:汽车", 
				trackDescription2 = "不是很长并且快乐的旅途，一场有趣的旅途将会改变你的开车技巧.  你别成为木桶就外事大吉了!"
			});
			data.Add (new ScrollerData{ 
				trackName = "破坏别人家庭的人", 
				trackDescription = "地图:户外活动   /   难度:简单   /   车辆:自行车, 汽车", 
				trackDescription2 = "上午十点，醉酒后才能创造的乐趣!  路过邻居的木屋时别忘记打招呼.  约翰和吉米会感受到乐趣的!"
			});
			data.Add (new ScrollerData{ 
				trackName = "下坡冲刺的乐趣", 
				trackDescription = "地图:户外活动   /   难度:中等   /   车辆:汽车", 
				trackDescription2 = "Impress your friends and show off your 汽车 drivin' skills on this dusty downhill course."
			});
			data.Add (new ScrollerData{ 
				trackName = "乡民罗宾汉", 
				trackDescription = "地图:户外活动   /   难度:中等   /   车辆:汽车", 
				trackDescription2 = "他在山顶有间小屋，并且他是个有钱的混蛋.  他加固了他的'城堡' 来防止 '农民' 冲进山里.  在他的防守中寻找突破口，然后返回获得胜利!!"
			});
			data.Add (new ScrollerData{ 
				trackName = "活到老学到老", 
				trackDescription = "地图:户外活动   /   难度:困难   /   车辆:自行车, 汽车", 
				trackDescription2 = "如此的短暂，但是没有存档点.  从失败中找到解决办法, 需要些运气, 然后你会到达终点!"
			});
			data.Add (new ScrollerData{ 
				trackName = "硬木头", 
				trackDescription = "地图:户外活动   /   难度:困难   /   车辆:汽车", 
				trackDescription2 = "保持高速并且低头前进，这样你才能通过大炮和检查点... 但是你能躲过木头吗?  (提示: 还是保持慢动作吧.)"
			});
			data.Add (new ScrollerData{ 
				trackName = "Log Rollin", 
				trackDescription = "地图:户外活动   /   难度:Rage Face   /   车辆:自行车, 汽车", 
				trackDescription2 = "只有意志坚定的乡民才敢与此抗争!  请留意这些房间和小孩，因为这次会想让你摔杯子.我这是在警告你.  (小贴士: 建议你用汽车... 因为自行车几乎不可能通过.)"
			});
			data.Add (new ScrollerData{ 
				trackName = "地图:户外活动", 
				trackDescription = "地图:户外活动   /   难度:无   /   车辆:自行车, 汽车", 
				trackDescription2 = "想试试其他的沙盒地图？先试试这个吧...."
			});
		}
		
		/// <summary>
		/// Copies names and descriptions by index, so manager.SceneList needs at least scenes.Count
		/// entries. Extra manager entries are left as they were.
		/// </summary>
		public static void Load(){
			bl_SceneLoaderManager manager = bl_SceneLoaderUtils.GetSceneLoaderManager();

			for (var i=0;i<scenes.Count;i++){
				manager.SceneList [i].DisplayName = scenes [i].DisplayName;
				manager.SceneList [i].Description = scenes [i].Description;
			}

			// Assigns the loaded list itself rather than a copy, so the manager and this class
			// share one list.
			manager.TipsList = tips;
		}
		
		/// <summary>
		/// Assigns the loaded array reference to the menu.
		/// </summary>
		public static void Load2(VehicleMenu menu){
			menu.victoryPhrases = vic;
		}
		
		public static void Load3(ScrollerController controller){
			// The track list sits in a non-public field named "_data", so it is read by
			// reflection. The list's objects are edited in place, so the controller sees the new
			// text without any reassignment.
			List<ScrollerData> tracks = GetInstanceField (controller.GetType (), controller, "_data") as List<ScrollerData>;

			for(var i=0;i<tracks.Count;i++){
				// The original name must be read before it is overwritten on the following lines.
				// The ContainsKey guard keeps the first original name. On a second call,
				// tracks[i].trackName already holds the localized text, and without the guard Add
				// would throw on the duplicate key.
				if (!dic.ContainsKey (data [i].trackName)) {
		          dic.Add(data [i].trackName, tracks [i].trackName);
	           }
				
				tracks [i].trackName = data [i].trackName;
				tracks [i].trackDescription = data [i].trackDescription;
				tracks [i].trackDescription2 = data [i].trackDescription2;
			}
		}
		
		/// <summary>
		/// After Load3, passing data[12].trackName returns the game's original name for track 12.
		/// Titles with no entry, including any passed before Load3 runs, come back unchanged.
		/// </summary>
		public static string Load4(string title){
			if (dic.ContainsKey (title)) {
				return dic [title];
			} else {
				return title;
			}
		}
		
		/// <summary>
		/// The binding flags let private and static fields be found as well. Type.GetField returns
		/// null when no field matches, so the named field must exist on the runtime type.
		/// </summary>
		private static object GetInstanceField(Type type, object instance, string fieldName) {
		    BindingFlags bindFlags = BindingFlags.Instance | BindingFlags.Static
				| BindingFlags.Public | BindingFlags.NonPublic;

		    FieldInfo field = type.GetField(fieldName, bindFlags);

	        return field.GetValue(instance);
		}
	}
}
