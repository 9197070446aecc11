// The menu's leaderboard screen prefab. The common board's scene (GSlogin) holds nothing of its own: the board's
// manager is one of the first scene's persistent objects (Persistent.cs), and draws the board's pages there.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// The menu's leaderboard screen, which mainMenuNew instantiates at LEADERBOARDS. Its rects are fractions of the
		// screen with x and y at the centre; the buttons' x comes from the screen's slide-in.
		static partial void BuildLeaderboardPrefab(ref GameObject prefab)
		{
			prefab = Engine.Prefab("KochaDiyaanLeaderBoard", () =>
			{
				var board = Make("KochaDiyaanLeaderBoard", null, typeof(KochaDiyaanLeaderBoard)).GetComponent<KochaDiyaanLeaderBoard>();
				board.skin = ScriptableObject.CreateInstance<GUISkin>();
				board.buttonFinalRect_Daily = board.buttonFinalTextRect_Daily = new Rect(0.12f, 0.3f, 0.18f, 0.1f);
				board.buttonFinalRect_Monthly = board.buttonFinalTextRect_Monthly = new Rect(0.12f, 0.42f, 0.18f, 0.1f);
				board.buttonFinalRect_AllTime = board.buttonFinalTextRect_AllTime = new Rect(0.12f, 0.54f, 0.18f, 0.1f);
				board.buttonRect_facebook = new Rect(0.12f, 0.68f, 0.06f, 0f);
				board.buttonRect_facebook_share = new Rect(0.12f, 0.76f, 0.18f, 0.06f);
				board.buttonFinalRect_Back = board.buttonFinalTextRect_Back = new Rect(0.12f, 0.9f, 0.18f, 0.1f);
				board.MainTitleRect = new Rect(0.24f, 0.08f, 0.4f, 0.12f);
				board.HeadShotTitle = new Rect(0.68f, 0.2f, 0.55f, 0.08f);
				board.scrollRect = new Rect(0.68f, 0.52f, 0.55f, 0.56f);
				board.scrollDimensions = new Rect(0.25f, 0f, 0.5f, 0f);
				board.statsHeadingRect = new Rect(0.68f, 0.88f, 0.55f, 0.1f);
				board.RankTitleRect = new Rect(0.71f, 0.88f, 0.1f, 0.08f);
				board.NameTitleRect = new Rect(0.89f, 0.88f, 0.2f, 0.08f);
				board.ScoreTitleRect = new Rect(1.2f, 0.88f, 0.1f, 0.08f);
				board.PopUpBoxRect = new Rect(0.5f, 0.5f, 0.6f, 0.6f);
				board.PopUpMessageRect = new Rect(0.5f, 0.3f, 0.5f, 0.1f);
				board.PopUpText = new Rect(0.5f, 0.45f, 0.55f, 0.15f);
				board.PopUpBackButton = new Rect(0.38f, 0.65f, 0.18f, 0.1f);
				board.PopUpContinueButton = new Rect(0.62f, 0.65f, 0.18f, 0.1f);
				board.PopUpBackButton2 = new Rect(0.5f, 0.65f, 0.18f, 0.1f);
				return board.gameObject;
			});
		}
	}
}
