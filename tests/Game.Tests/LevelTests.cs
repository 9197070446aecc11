// The level jobs, played from the host: start, shooting, cover and traversal, the two supports, damage, victory,
// the waves, the enemy types, hits, the enemy catapult and the scenery.
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
	public class LevelTests
	{
		/// <summary>
		/// Queried again on each use, so destroyed units drop out and newly spawned ones appear.
		/// </summary>
		static GameObject[] Units { get { return GameObject.FindGameObjectsWithTag("AIUnit"); } }
		/// <summary>
		/// Tries Archer, Axemen and Bomber in turn and otherwise reads Spearmen, so it expects each
		/// unit to carry one of the four types.
		/// </summary>
		static float Health(GameObject u)
		{
			return u.GetComponent<Archer>() ? u.GetComponent<Archer>().m_Behaviours.Health : u.GetComponent<Axemen>() ? u.GetComponent<Axemen>().m_Behaviours.Health
				: u.GetComponent<Bomber>() ? u.GetComponent<Bomber>().m_Behaviours.Health : u.GetComponent<Spearmen>().m_Behaviours.Health;
		}

		[Fact]
		public void HeroRunsInTakesCoverAndWearsHisUpgrades()
		{
			// Level sets the prefs and then reloads, so the hero's start reads both upgrades.
			using var s = Level("CourtRoom_Lvl01", ("healthUpgrade", 2), ("bowUpgrade", 1));
			s.Run("frames 20");
			Assert.Equal(KCDNController.CharacterState.NoState, State);
			// The third argument is the precision: z must round to -7 at one decimal place.
			Assert.Equal(-7f, Hero.transform.position.z, 1);
			var geometry = Hero.transform.Find("Geometry");
			Assert.True(geometry.Find("Lt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled);
			Assert.False(geometry.Find("Armour1").GetComponent<SkinnedMeshRenderer>().enabled);
			Assert.True(Hero.transform.Find("BowAttachPt").Find("Bow").Find("Bow2").gameObject.activeSelf);
			s.Run("frames 70");
			// By frame 90 the hero has reached his first cover and is aiming.
			Assert.Equal(KCDNController.CharacterState.Aim, State);
			Assert.Equal("Cover3", Hero.GetComponent<KCDNController>().GetCurrCoverPt().name);
			Assert.Equal(150f, healthControl.health);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ExplosiveArrowFromItsButtonKillsWhatItMeets()
		{
			using var s = Level("CourtRoom_Lvl01", ("explosiveTipCount", 2));
			s.Run("frames 300");
			// Takes the unit with the largest x.
			var target = Units.OrderBy(u => u.transform.position.x).Last();
			Aim(s, target.transform.position + Vector3.up);
			// The shot uses one of the two explosive tips, leaving 1.
			s.Run("click swap\nframes 15\nclick ShootExpTip\nframes 60");
			Assert.Equal(1, PlayerPrefs.GetInt("explosiveTipCount"));
			Assert.True(Health(target) <= 0f);
			// Zoom narrows the main camera's field of view below 40.
			s.Run("click zoom\nframes 30");
			Assert.True(Camera.main.fieldOfView < 40f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void HeroDucksGetsUpAndRunsToTheNextCover()
		{
			using var s = Level("CourtRoom_Lvl01");
			s.Run("frames 90\nclick duck\nframes 30");
			Assert.Equal(KCDNController.CharacterState.Crouch, State);
			s.Run("frames 60\nclick GetUp\nframes 30");
			Assert.Equal(KCDNController.CharacterState.Aim, State);
			s.Run("click right\nframes 40");
			Assert.Equal("Cover4", Hero.GetComponent<KCDNController>().GetCurrCoverPt().name);
			// At Cover4 the screen lists no right collider, so the hero cannot move further right.
			Assert.DoesNotContain("collider right", s.Run("screen"));
			s.Run("click left\nframes 40");
			Assert.Equal("Cover3", Hero.GetComponent<KCDNController>().GetCurrCoverPt().name);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void CatapultBoulderLandsOnTheDraggedMarker()
		{
			using var s = Level("CourtRoom_Lvl01", ("catapultCount", 1));
			s.Run("frames 300\nclick catapultButtonHUD\nframes 20");
			Assert.Equal(KCDNController.CharacterState.SupportCatapult, State);
			var target = Units.First(u => u.transform.position.x > 0f).transform.position;
			// The drag runs from 640,400, moving target.x/0.3 pixels right and target.z/0.3 pixels
			// up, since screen y grows downward. For example, a unit at x=6, z=9 gives a drag to
			// 660, 370.
			s.Run("drag 640 400 " + (640 + target.x / 0.3f) + " " + (400 - target.z / 0.3f) + "\nframes 20\nclick ShootCatapult\nframes 90");
			Assert.Equal(KCDNController.CharacterState.Aim, State);
			Assert.Equal(0, PlayerPrefs.GetInt("catapultCount"));
			Assert.Contains(Units, u => Health(u) <= 0f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ABoulderBurstsOnceAndTheSceneLooksNormalAgain()
		{
			using var s = Level("CourtRoom_Lvl01", ("catapultCount", 1));
			// The hero ducks after the strike; a second burst, when the delayed destroy falls due, would stand him up.
			s.Run("frames 300\nclick catapultButtonHUD\nframes 20\nclick ShootCatapult\nframes 60\nclick duck\nframes 60");
			Assert.Equal(KCDNController.CharacterState.Crouch, State);
			// The scene material has its normal texture back after the single burst.
			Assert.Equal(ChangeEnvironmentToGrey.Instance.courtRoomNormalTexture, ChangeEnvironmentToGrey.Instance.courtRoomMaterial.mainTexture);
		}

		[Fact]
		public void RainOfArrowsKillsEveryUnit()
		{
			using var s = Level("CourtRoom_Lvl01", ("reginofFireCount", 1));
			s.Run("frames 300\nclick reginoffireButtonHUD\nframes 240");
			Assert.Equal(KCDNController.CharacterState.Aim, State);
			// Assert.All passes on an empty array, so this also holds if the dead units have
			// already been removed.
			Assert.All(Units, u => Assert.True(Health(u) <= 0f));
			Assert.Equal(0, PlayerPrefs.GetInt("reginofFireCount"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void EnemyHitsCostHealthAndNoHealthIsDefeat()
		{
			using var s = Level("CourtRoom_Lvl01");
			// Steps one frame at a time, up to 400 frames, until health drops below 100, so the
			// very next frame's screen still shows the splatter from the first hit.
			for (int i = 0; i < 400 && healthControl.health >= 100f; i++) s.Run("frames 1");
			Assert.Contains("BloodSplatter", s.Run("frames 1\nscreen"));
			s.Run("frames 400");
			Assert.True(healthControl.health < 100f);
			// The red bar's x scale is health divided by 100, compared to 2 decimals; for example,
			// health 85 gives 0.85.
			Assert.Equal(healthControl.health * 0.01f, GameObject.Find("HealthBar").transform.Find("RedBar").localScale.x, 2);
			// While paused, both health and every unit position must stay unchanged over 90
			// frames. The positions are compared as arrays in the order Units returns them.
			s.Run("click pause\nframes 2");
			float health = healthControl.health;
			var state = Units.Select(u => u.transform.position).ToArray();
			s.Run("frames 90");
			Assert.Equal(health, healthControl.health);
			Assert.Equal(state, Units.Select(u => u.transform.position).ToArray());
			s.Run("click resume\nframes 5");
			// Health is set to 1 so that the next hit ends in defeat.
			healthControl.health = 1f;
			s.Run("frames 120");
			Assert.Equal(KCDNController.CharacterState.Defeated, State);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void LastWaveClearedBringsVictoryAndScorecard()
		{
			using var s = Level("CourtRoom_Lvl01", ("reginofFireCount", 3));
			// Up to three rounds, one rain per wave, with three uses provided. The loop stops
			// early once Victory is reached.
			for (int wave = 0; wave < 3 && State != KCDNController.CharacterState.Victory; wave++)
				s.Run("frames 300\nclick reginoffireButtonHUD\nframes 200");
			s.Run("frames 200");
			Assert.Equal(KCDNController.CharacterState.Victory, State);
			Assert.Equal(1, PlayerPrefs.GetInt("CourtRoom_Lvl01_unLock"));
			// Only the presence of the key is checked, not its value.
			Assert.Contains("HeadShots", PlayerPrefs.All().Select(p => p.Key));
			Assert.True(GameObject.FindWithTag("HUD").GetComponent<ScorecardScreen>().m_CanShowScorecard);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void WavesSpawnOneUnitAtATime()
		{
			using var s = Level("CourtRoom_Lvl04");
			s.Run("frames 85");
			Assert.Empty(Units);
			s.Run("frames 10");
			// No unit exists at frame 86, and exactly one exists by frame 96.
			Assert.Single(Units);
			string screens = "";
			// Samples the screen every 2 frames for 60 frames to catch the wave banner while it
			// shows.
			for (int i = 0; i < 30; i++) screens += s.Run("frames 2\nscreen");
			Assert.Contains("Wave 1", screens);
			s.Run("frames 100");
			Assert.Equal(3, Units.Length);
			// Single throws unless exactly one archer is armoured.
			var armoured = Units.Single(u => u.GetComponent<Archer>() && u.GetComponent<Archer>().IsArmored);
			Assert.True(armoured.GetComponent<Archer>().IsArmored && armoured.GetComponentInChildren<Helmets>() != null);
			// The comparison is exact float equality.
			Assert.Contains(Units, u => u.transform.localScale.x == 1.3f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void EachEnemyTypeTakesCoverAttacksAndDies()
		{
			using var s = Level("PalaceGrounds_Lvl02", ("reginofFireCount", 1));
			var attacked = new System.Collections.Generic.HashSet<string>();
			var damage = new System.Collections.Generic.HashSet<float>();
			// In each 2-frame round the loss since the last reset is recorded and health is put
			// back to 100, so each entry is one round's damage, or 0 for a round with no hit.
			for (int i = 0; i < 300; i++)
			{
				s.Run("frames 2");
				damage.Add(100f - healthControl.health);
				healthControl.health = 100f;
				foreach (var u in Units)
				{
					var a = u.GetComponent<Animation>();
					// One attack clip per enemy type, recorded whenever it is seen playing.
					foreach (var clip in new[] { "AR_Shoot", "AX_Throw", "BM_Throw", "SP_Shoot" }) if (a.IsPlaying(clip)) attacked.Add(clip);
				}
			}
			Assert.Equal(4, attacked.Count);
			// Arrows, axes, spears and bombs all reach the hero: the arrow in his hand shoots nothing down.
			Assert.Subset(damage, new System.Collections.Generic.HashSet<float> { 3f, 5f, 8f, 10f });
			// No coins yet, because the hero has killed nothing.
			Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
			var points = GameObject.FindGameObjectsWithTag("ArcherTraversePoint");
			// Each unit must stand within 1 unit of some traverse point.
			Assert.All(Units, u => Assert.Contains(points, p => Vector3.Distance(p.transform.position, u.transform.position) < 1f));
			// A snapshot of the wave, since Units re-queries and would drop the destroyed units.
			// After the rain, each entry compares equal to null.
			var wave = Units;
			s.Run("click reginoffireButtonHUD\nframes 360");
			Assert.All(wave, u => Assert.True(u == null));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void HelmetTakesTheFirstHeadHitThenAHeadshotPays()
		{
			using var s = Level("CourtRoom_Lvl03");
			s.Run("frames 300");
			var archer = Units.Single();
			Aim(s, archer.transform.Find("AI_HeadCollider").position);
			s.Run("click ShootNormal\nframes 30");
			// The first head hit costs no health and removes the helmet.
			Assert.Equal(100f, Health(archer));
			Assert.Null(archer.GetComponentInChildren<Helmets>());
			s.Run("frames 30\nclick ShootNormal\nframes 30");
			Assert.True(Health(archer) <= 0f);
			// A headshot kill pays 100 coins and is counted once by the tracker.
			Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Equal(1, GameObject.FindWithTag("HUD").GetComponent<StatTracker>().GetHeadshotsCount());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnArmouredSpearmansHelmetTakesTheFirstHeadHit()
		{
			using var s = Level("CourtRoom_Lvl05", ("reginofFireCount", 1));
			// The rain clears the first wave, and 400 more frames bring in the armoured spearman.
			s.Run("frames 400\nclick reginoffireButtonHUD\nframes 400");
			var spearman = Object.FindObjectsOfType<Spearmen>().Single(u => u.IsArmored);
			Aim(s, spearman.transform.Find("AI_HeadCollider").position);
			s.Run("click ShootNormal\nframes 30");
			Assert.Equal(100f, spearman.m_Behaviours.Health);
			Assert.Null(spearman.GetComponentInChildren<Helmets>());
			s.Run("click ShootNormal\nframes 30");
			Assert.True(spearman.m_Behaviours.Health <= 0f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnArrowThatMeetsHeadAndBodyIsOneHit()
		{
			using var s = Level("CourtRoom_Lvl01");
			s.Run("frames 300");
			Aim(s, Units.OrderBy(u => u.transform.position.x).Last().transform.position + Vector3.up * 1.55f);
			// After the first shot, the drag turns the view up by 200 × 0.3 = 60 degrees on Aim's
			// scale, so the second shot misses. One hit from two shots gives 50, which shows that
			// the first arrow counted as one hit although it met both head and body.
			s.Run("click ShootNormal\nframes 30\ndrag 640 400 640 200\nframes 10\nclick ShootNormal\nframes 30");
			Assert.Equal(50f, GameObject.FindWithTag("HUD").GetComponent<StatTracker>().GetAccuracy());
		}

		[Fact]
		public void TwoUnitsOnTheTowerEachFindAPoint()
		{
			using var s = Level("CourtRoom_Lvl05", ("ShootingType", 1));
			// 14 rounds of 150 frames with health refilled each time, so the hero survives. The
			// test passes when no exception is logged.
			for (int i = 0; i < 14; i++)
			{
				healthControl.health = 100f;
				s.Run("frames 150\nclick AI_HeadCollider");
			}
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void EnemyCatapultFiresFallsAndPaysOnce()
		{
			using var s = Level("PalaceGrounds_Lvl04", ("catapultCount", 2));
			s.Run("frames 150\nclick Continue");
			bool thrown = false, hurt = false;
			for (int i = 0; i < 100; i++)
			{
				healthControl.health = 100f;
				s.Run("frames 3");
				// An enemy boulder seen in state 2 in any round counts as thrown.
				thrown |= Object.FindObjectsOfType<Boulder>().Any(b => !b.GetPlayerOwned() && b.GetState() == 2);
				// Health is refilled every 3 frames, so a round counts as hurting only if that
				// round alone cost at least 15.
				hurt |= healthControl.health <= 85f;
			}
			Assert.True(thrown && hurt);
			var catapult = Object.FindObjectOfType<Catapult_AI>();
			for (int i = 0; i < 2; i++)
				s.Run("click catapultButtonHUD\nframes 20\ndrag 640 400 620 334\nframes 20\nclick ShootCatapult\nframes 120");
			Assert.True(catapult == null || catapult.GetHealth() <= 0f);
			s.Run("frames 150");
			Assert.Null(Object.FindObjectOfType<Catapult_AI>());
			// The coin total after both strikes and the catapult's fall must be exactly 500.
			Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Equal(KCDNController.CharacterState.Victory, State);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void VultureCirclesDogLeavesCrateShatters()
		{
			using var s = Level("CourtRoom_Lvl01");
			var vulture = GameObject.Find("Vulture").transform;
			Vector3 start = vulture.position;
			s.Run("frames 180");
			// The vulture is more than 10 away from its start at frame 181 and back within 1 of it
			// by frame 361.
			Assert.True(Vector3.Distance(start, vulture.position) > 10f);
			s.Run("frames 180");
			Assert.True(Vector3.Distance(start, vulture.position) < 1f);
			Assert.Null(GameObject.Find("Doberman"));
			s.Run("key Space\nframes 2");
			// After Space, the test expects exactly two PhysicsManager objects.
			Assert.Equal(2, Object.FindObjectsOfType<PhysicsManager>().Length);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
