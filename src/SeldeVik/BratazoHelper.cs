/*
 * Builds analytics event dictionaries for game milestones, menus, sharing and prize spins, and
 * hands them to the Bratazo engine. Every event carries a "kind" key naming it, plus fields for
 * that event. All of them end in SendBratazoEvent, which wraps the dictionary in a BratazoEvent
 * and sends it. BlockBratazo and UnblockBratazo switch the engine's allowed priority between 100
 * and 0.
 */
using System.Collections.Generic;
using SeldeVik.MiniJSON;
using Facebook.Unity;

namespace SeldeVik {
	public static class BratazoHelper {
		/// <summary>
		/// The caller's dictionary itself is attached to the event, so later changes to it by the
		/// caller would show through.
		/// </summary>
		public static void SendBratazoEvent(Dictionary<string,object> evt) {
			string json = Json.Serialize (evt);
			BratazoEvent ke = new BratazoEvent();
			ke.dict = evt;
			BratazoEngine.instance.sendEvent (ke, null);
		}

		public static void UnblockBratazo(){
			// Restores priority 0, the same value BratazoManager.Awake sets at startup.
			BratazoEngine.instance.setAllowedPriority(0);
		}

		public static void BlockBratazo(){
			BratazoEngine.instance.setAllowedPriority(100);
		}

		public static void TutorialStartEvent() {
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "tutorialStarted");
			SendBratazoEvent (evt);
		}
		
		public static void TutorialCompleteEvent(string status, bool firstTime) {
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "tutorialFinished");
			evt.Add ("status", status);
			evt.Add ("firstTime", firstTime);
			SendBratazoEvent (evt);
		}

		public static void GameStartEvent() {
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "gameStarted");
			SendBratazoEvent (evt);
		}
		
		/// <summary>
		/// Several parameters are sent under other keys: oldscore as oldHighScore, kills and
		/// oldkills as newTotalKills and oldTotalKills, pickups as new and old TotalPickups, areas
		/// as areaReached, world as worldNum, bratazos as bratazoPickups and challenge as
		/// challengeID. Optional values default to zero, finaleTime to 300 and medal to "none".
		/// </summary>
		public static void GameCompleteEvent(string gametype, string status, bool firstTime, int kills, int oldkills, int pickups, int oldpickups,
		                                     int score = 0, int oldscore = 0, int areas = 0, int world = 0, int bratazos = 0, 
		                              		 int waves = 0, int oldwaves = 0, float finaleTime = 300f, int challenge = 0, string medal = "none") {
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "gameFinished");
			evt.Add ("gametype", gametype);
			evt.Add ("status", status);
			evt.Add ("firstTime", firstTime);
			evt.Add ("score", score);
			evt.Add ("oldHighScore", oldscore);
			evt.Add ("newTotalKills", kills);
			evt.Add ("oldTotalKills", oldkills);
			evt.Add ("newTotalPickups", pickups);
			evt.Add ("oldTotalPickups", oldpickups);
			evt.Add ("areaReached", areas);
			evt.Add ("worldNum", world);
			evt.Add ("bratazoPickups", bratazos);
			evt.Add ("waves", waves);
			evt.Add ("oldWaves", oldwaves);
			evt.Add ("finaleTime", finaleTime);
			evt.Add ("challengeID", challenge);
			evt.Add ("medal", medal);
			SendBratazoEvent (evt);
		}

		public static void WorldAreaCompleted()
		{
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "worldAreaCompleted");
			SendBratazoEvent (evt);
		}

		public static void EarntAchievementEvent(string name, float overallPlaytime)
		{
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "gameAchievement");
			evt.Add ("achievementName", name);
			evt.Add("overallPlayTime", overallPlaytime);
			SendBratazoEvent (evt);
		}

		public static void BratazoPickupEvent()
		{
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "bratazoPickup");
			SendBratazoEvent (evt);
		}

		public static void MainMenuEvent()
		{
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "menuLoaded");
			// Reads play time and currency straight from the player profile, so
			// GameManager._playerProfile must be loaded before this event is sent.
			evt.Add("overallPlayTime", GameManager._playerProfile.GetSetPlayerData.timeplayed);
			evt.Add ("currency", GameManager._playerProfile.GetSetPlayerData.currency);
			SendBratazoEvent(evt);
		}

		public static void ShareClicked(BratazoManager.FBFeed feed)
		{
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "shareClicked");
			// Only the feed's reference is sent; Shared sends the same key alongside the result.
			evt.Add ("reference", feed.reference);
			SendBratazoEvent(evt);
		}

		public static void Shared(IShareResult result, BratazoManager.FBFeed feed)
		{
			Dictionary<string,object> evt = new Dictionary<string,object> ();
			evt.Add ("kind", "shared");
			// The whole IShareResult object goes into the event, not a string taken from it.
			evt.Add ("result", result);
			evt.Add ("reference", feed.reference);
			SendBratazoEvent(evt);
		}

		public static void Spin(string prize, string numspins)
		{
			// A prize of "1" is reported as "freespin"; any other prize, and numspins, pass
			// through as given.
			if (prize == "1") {
					prize = "freespin";		
			}
			Dictionary<string, object> evt = new Dictionary<string, object> ();
			evt.Add ("kind", "spin");
			evt.Add ("prize", prize);
			evt.Add ("numspins", numspins);
			SendBratazoEvent (evt);
		}
	}
}
