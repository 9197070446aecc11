/*
 * Drives the armoury (store scene), its coin shop and the IMGUI menu screens through scripted
 * sessions, then checks saved PlayerPrefs, the rendered screen text, the log and
 * Engine.Exceptions. Each test builds its own Session and, where the network is needed, a Server,
 * both disposed at the end. Buying from the armoury or the coin panel takes two taps on the same
 * button, and billing credits a pack only once its product id is in GoogleIAB.TestPaid.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The armoury (store), its coin shop (inAppScene) and the IMGUI menu screens of the other version.
	public class StoreTests
	{
		[Fact]
		public void ArmouryBuysAPowerUpOnTheSecondTapAndPromptsForTheCoinShopWhenCoinsRunShort()
		{
			using var s = new Session("store");
			PlayerPrefs.SetInt("TotalCoins", 750);
			// The first catapult tap only selects it, so no coins are spent yet and catapultCount
			// stays 0.
			s.Run("frames 5\nclick weaponsButton\nframes 40\nclick catapultButton\nframes 3");
			Assert.Equal(0, PlayerPrefs.GetInt("catapultCount"));
			// The second tap buys it: 750 less the price leaves 50, so the catapult costs 700.
			string screen = s.Run("click catapultButton\nframes 3\nscreen");
			Assert.Contains("catapultCount: 1", screen);
			Assert.Contains("TotalCoins: 50", screen);
			// A third buy with 50 coins falls short of 700 and raises the prompt instead of
			// buying.
			Assert.Contains("Not enough coins. Get more coins?", s.Run("click catapultButton\nframes 3\nscreen"));
			Assert.Contains("collider pouchOfCoins", s.Run("click storeConfrYes\nframes 70\nscreen"));
			Assert.Empty(Engine.Exceptions);
			// Three Escapes, each followed by frames for the transition, back out to the main
			// menu.
			Assert.Contains("scene: MainMenu", s.Run("key Escape\nframes 40\nkey Escape\nframes 40\nkey Escape\nframes 60\nscene"));
		}

		[Fact]
		public void HoldingTheUpgradesSpendsCoinsUpToTheTiersTheLevelReads()
		{
			using var s = new Session("store");
			PlayerPrefs.SetInt("TotalCoins", 120);
			// A drag that starts and ends at the same point acts as a hold on the health upgrade.
			s.Run("frames 5\nclick upgradeButton\nframes 40\ndrag 502 332 502 332\ndrag 502 332 502 332\nframes 2");
			// The second pair of holds, at x 777, targets the bow upgrade.
			s.Run("drag 777 332 777 332\ndrag 777 332 777 332\nframes 2");
			string screen = s.Run("screen");
			Assert.Contains("healthCoins: Coins: 2 /50", screen);
			Assert.Contains("bowCoins: Fully Upgraded", screen);
			Assert.Equal(1, PlayerPrefs.GetInt("healthUpgrade"));
			Assert.Equal(1, PlayerPrefs.GetInt("bowUpgrade"));
			// Holding health again with the coins left over brings up the short-of-coins prompt.
			Assert.Contains("Not enough coins. Get more coins?", s.Run("drag 502 332 502 332\nframes 2\nscreen"));
			Assert.Contains("collider pouchOfCoins", s.Run("click storeConfrYes\nframes 70\nscreen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void CharacterButtonsSwapTheModelsAndComingSoonShowsForFiveSeconds()
		{
			using var s = new Session("store");
			string screen = s.Run("frames 5\nclick characterButton2\nframes 3\nscreen");
			Assert.Contains("collider Rajni", screen);
			Assert.DoesNotContain("collider Rana", screen);
			Assert.Contains("collider Rana", s.Run("click characterButton1\nframes 3\nscreen"));
			Assert.Contains("coming soon!", s.Run("click comingSoon\nframes 140\nscreen"));
			Assert.DoesNotContain("coming soon!", s.Run("frames 10\nscreen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void CoinShopCreditsOnlyAPaidPackOnceAndThePartnerAppOnce()
		{
			using var server = new Server();
			using var s = new Session("store");
			PlayerPrefs.SetInt("TotalCoins", 10);
			Assert.Contains("scene: inAppScene", s.Run("frames 5\nclick TotalCoinsIcon\nframes 40\nscene"));
			s.Run("frames 5\nclick pouchOfCoins\nframes 40\nclick pouchOfCoins\nframes 40");
			// Without a TestPaid entry, two pouch taps leave the balance at 10.
			Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
			Prime31.GoogleIAB.TestPaid.Add("pot_of_coins");
			s.Run("click potOfCoins\nframes 40\nclick potOfCoins\nframes 40");
			// Once pot_of_coins is marked paid, the second tap credits it once: 10 + 6500 = 6510.
			Assert.Equal(6510, PlayerPrefs.GetInt("TotalCoins"));
			Assert.DoesNotContain(Engine.Log, l => l.Contains("consumePurchaseFailedEvent"));
			// The partner app download adds 75 (6510 to 6585) and its button is then removed, so
			// it cannot pay twice.
			Assert.Contains("TotalCoins: 6585", s.Run("click download\nframes 40\nscreen"));
			Assert.DoesNotContain("collider download", s.Run("screen"));
			Assert.Contains("scene: store", s.Run("click backButton\nframes 40\nscene"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ArmouryCoinPanelBuysAPackOnTheSecondTap()
		{
			using var s = new Session("store");
			PlayerPrefs.SetInt("TotalCoins", 10);
			s.Run("frames 5\nclick weaponsButton\nframes 40\nclick catapultButton\nframes 3\nclick storeConfrYes\nframes 70");
			Prime31.GoogleIAB.TestPaid.Add("pouch_of_coins");
			s.Run("click pouchOfCoins\nframes 40\nclick pouchOfCoins\nframes 40");
			// The armoury's coin panel opens through the short-of-coins prompt; the paid pouch
			// adds 3000 to the 10 held.
			Assert.Equal(3010, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void EmailOfferPostsTheTypedEmailToTheServerAndPaysThirtyCoinsOnce()
		{
			using var server = new Server();
			using var s = new Session("inAppScene");
			PlayerPrefs.SetInt("TotalCoins", 10);
			s.Run("frames 40\nclick Textbox\nframes 40\ntap 640 72\nkey A\nkey At\nkey B\nkey Period\nkey C\nclick submit\nframes 30");
			Assert.Contains(Engine.Log, l => l.Contains("\"status\":\"OK\"") && l.Contains("\"email\":\"a@b.c\""));
			// The offer pays 30 coins on top of the 10, and the submit button goes away
			// afterwards.
			Assert.Equal(40, PlayerPrefs.GetInt("TotalCoins"));
			Assert.DoesNotContain("collider submit", s.Run("screen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void HoldingAnUpgradeShortOfCoinsPunchesTheCoinIconOnceSoThePanelsPackTapReachesBilling()
		{
			using var s = new Session("store");
			PlayerPrefs.SetInt("TotalCoins", 1);
			s.Run("frames 5\nclick upgradeButton\nframes 40");
			// Six holds while short of coins; the icon scale check below shows the punch ran only
			// once and settled.
			for (int i = 0; i < 6; i++) s.Run("drag 502 332 502 332");
			s.Run("frames 40\nclick storeConfrYes\nframes 70\nclick pouchOfCoins\nframes 40\nclick pouchOfCoins\nframes 40");
			Assert.Equal(new Vector3(-4f, -4f, 4f), GameObject.Find("TotalCoinsIcon").transform.localScale);
			// The pack is not in TestPaid, so billing is reached but reports it unpaid, and the
			// scene does not change.
			Assert.Contains(Engine.Log, l => l.Contains("Purchase of pouch_of_coins not paid"));
			Assert.Equal("store", Application.loadedLevelName);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ArmourTierUpClearsItsSavedProgressAndAtTheLastTierTheBowPromptStillCloses()
		{
			// Starts at health tier 2 with 99 saved progress points, to see the progress reset on
			// tier-up.
			using var s = Session.Level("store", ("TotalCoins", 4), ("healthUpgrade", 2), ("healthPresentUpgrade", 99));
			s.Run("frames 5\nclick upgradeButton\nframes 40\nclick healthUpgrade\nframes 2");
			Assert.Equal(3, PlayerPrefs.GetInt("healthUpgrade"));
			Assert.Equal(0, PlayerPrefs.GetInt("healthPresentUpgrade"));
			// With the coins left after the health tier, the bow tap can only prompt for more
			// coins.
			Assert.Contains("Not enough coins. Get more coins?", s.Run("click bowUpgrade\nframes 2\nscreen"));
			string screen = s.Run("click storeConfrYes\nframes 70\nscreen");
			Assert.Contains("collider pouchOfCoins", screen);
			// Accepting the prompt must close it as well as opening the coin panel.
			Assert.DoesNotContain("Get more coins?", screen);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void OfflineThePartnerAppPaysNothingAndTheBoardsManagerSaysTheNetworkIsNeeded()
		{
			using var s = new Session("MainMenu");
			// The board's manager checked the network as the game started; its popup of the failed check is closed first.
			s.Run("frames 2\nclick Register0_N\nclick ui:Yes\nclick 3d:TotalCoinsIcon\nframes 40");
			Assert.Contains("Network is needed for the activity", s.Run("click download\nframes 5\nscreen"));
			// Offline, the download pays nothing: the balance stays at 50 and isDownloaded stays
			// 0.
			Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Equal(0, PlayerPrefs.GetInt("isDownloaded"));
			// Its popups close without opening the board over the menu.
			Assert.DoesNotContain("gui", s.Run("click Register0_N\nframes 5\nscreen"));
			Assert.Equal(GCManager.PageName.None, GCManager.currentPage);
		}

		[Fact]
		public void ImguiStoreSwitchesToUpgradesAndBack()
		{
			using var s = new Session("EmptyScene");
			// The IMGUI pair is built by hand, each screen holding a reference to the other so its
			// button can swap them.
			var store = new GameObject("Store", typeof(Store), typeof(Button_Store));
			var upgrades = new GameObject("Upgrades", typeof(Upgrades), typeof(Button_Upgrades));
			upgrades.SetActive(false);
			store.GetComponent<Store>().m_Upgrades = upgrades;
			upgrades.GetComponent<Upgrades>().m_Store = store;
			// Definedrect holds fractions of the screen, placing the button by proportion rather
			// than by pixels.
			store.GetComponent<Button_Store>().m_ButtonList = new List<Buttons> { new Buttons { Name = "UPGRADES", m_ButtonType = ButtonType.eBT_Upgrades, Definedrect = new Rect(0.5f, 0.4f, 0.2f, 0.05f) } };
			upgrades.GetComponent<Button_Upgrades>().m_ButtonList = new List<Buttons> { new Buttons { Name = "BACK", m_ButtonType = ButtonType.eBT_Back, Definedrect = new Rect(0.1f, 0.1f, 0.1f, 0.05f) } };
			s.Run("frames 2\nclick UPGRADES\nframes 2");
			Assert.True(upgrades.activeSelf);
			Assert.False(store.activeSelf);
			s.Run("click BACK\nframes 2");
			Assert.True(store.activeSelf);
			Assert.False(upgrades.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
