/*
 * Checks the racing scene end to end: most tests call Race, which stores the level in PlayerPrefs
 * before starting "simple_racing", then Go. They then read scene fields through Get, overwrite
 * entries in the returned arrays to stage a situation, and step frames with player.Frames. Some
 * call scene methods through race, such as gestione_ia and calcolo_tempo_gara, to check one step
 * on its own. Results come from field values and from lines counted in the log.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests : Game
{
	simple_racing_3d race => (simple_racing_3d)player.scene;

	void Race(int level = 0)
	{
		// Written before Start so the value is already in PlayerPrefs when the scene loads.
		PlayerPrefs.SetInt("numero_livello", level);
		Start("simple_racing");
		Do("wait 100");
	}

	void Go() => Do("tap 512 384", "wait 60");

	[Fact]
	public void OnEveryLevelTheRaceLoadsAndTheAiCarsLapInsideTheWalls()
	{
		for (int level = 0; level <= 7; level++)
		{
			Race(level);
			// Exactly one loading line is expected only because the log is cleared at the end of
			// each iteration.
			Assert.Equal(1, Count("log: finito caricamento 0"));
			Go();
			var x = Get<float[]>("auto_x");
			var z = Get<float[]>("auto_z");
			var laps = Get<float[]>("giro_auto");
			// 70 steps of 10 frames, 700 frames in all, with the bounds checked after each step;
			// only cars 1 to 7 are checked, index 0 is not.
			for (int f = 0; f < 700; f += 10)
			{
				player.Frames(10);
				for (int car = 1; car <= 7; car++) Assert.True(Math.Abs(x[car]) < 110 && Math.Abs(z[car]) < 110, $"level {level} car {car} left the track");
			}
			for (int car = 1; car <= 7; car++) Assert.True(laps[car] >= 1, $"level {level} car {car} did no lap");
			log.GetStringBuilder().Clear();
		}
	}

	[Fact]
	public void TheRaceEndsWhenEveryAiCarHasRunItsLaps()
	{
		Race();
		Go();
		// Steps one frame at a time, up to 4000, stopping as soon as fine_corsa reaches 10; the
		// next assertion fails if it never does.
		for (int f = 0; f < 4000 && Get<int>("fine_corsa") != 10; f++) player.Frames(1);
		Assert.Equal(10, Get<int>("fine_corsa"));
		var laps = Get<float[]>("giro_auto");
		for (int car = 1; car <= 7; car++) Assert.True(laps[car] > Get<int>("giro_max"));
	}

	[Fact]
	public void ATapStartsTheCountdownAndTheCarDrivesWithKeysAndHudButtons()
	{
		Race();
		Assert.Equal(60, Get<int>("tempo_attesa_partenza"));
		Go();
		Assert.True(Get<int>("tempo_attesa_partenza") < 0);
		Assert.Equal(1, Count("sound: audio/go"));
		var velo = Get<float[]>("auto_velo");
		var ry = Get<float[]>("auto_ry");
		Do("press accelerator 30");
		Assert.True(velo[0] > 0.2f);
		float heading = ry[0];
		Do("press left 10");
		Assert.True(ry[0] < heading);
		Do("press brake 30");
		Assert.True(velo[0] < 0.2f);
		Do("hold 952 84 30");
		Assert.True(velo[0] > 0.2f);
		heading = ry[0];
		Do("hold 192 84 10", "wait 1");
		Assert.True(ry[0] > heading);
		Do("tap 852 684", "tap 952 684");
		Assert.Equal(1, Get<int>("camera_tipo"));
		Assert.Equal(1, Get<int>("cam_auto"));
	}

	[Fact]
	public void TheCatchUpBonusGoesOnlyToCarsThatCarZeroRanksAhead()
	{
		float Gain(int[] order)
		{
			// Same seed for both runs, so the two calls differ only in the order written to
			// ordine.
			UnityEngine.Random.InitState(7);
			Race();
			Go();
			Do("wait 30");
			order.CopyTo(Get<int[]>("ordine"), 0);
			// Car 3 heads straight for its waypoint from a standstill, so it overtakes nobody.
			int w = (int)Get<float[]>("int_ia_pos")[3] + 300;
			// Atan2 of the x and z offsets gives the bearing in radians measured from the z axis;
			// 57.29578 converts it to degrees for auto_ry.
			Get<float[]>("auto_ry")[3] = Mathf.Atan2(Get<float[]>("int_ia_x")[w] - Get<float[]>("auto_x")[3], Get<float[]>("int_ia_z")[w] - Get<float[]>("auto_z")[3]) * 57.29578f;
			var velo = Get<float[]>("auto_velo");
			velo[3] = 0;
			race.gestione_ia(3);
			return velo[3];
		}
		float carZeroLeads = Gain(new[] { 0, 1, 2, 3, 4, 5, 6, 7 });   // car 0 ahead of car 3: the bonus
		float carZeroLast = Gain(new[] { 1, 2, 3, 4, 5, 6, 7, 0 });    // car 0 behind car 3: none
		// The bonus must scale the gain by 1.055, compared to 4 decimal places; for example a gain
		// of 0.02 without it becomes 0.0211 with it.
		Assert.Equal(1.055f, carZeroLeads / carZeroLast, 4);
	}

	[Fact]
	public void TwoCarsTouchingRaiseBothCrashCountsWhateverTheLastCheckpointIndex()
	{
		Race();
		Go();
		var x = Get<float[]>("auto_x");
		var z = Get<float[]>("auto_z");
		var crashes = Get<float[]>("crash_auto");
		Set("num", Get<float[]>("auto_velo").Length);   // as classifica leaves it at checkpoint 15
		x[1] = x[0] + 0.5f;
		z[1] = z[0];
		float before0 = crashes[0], before1 = crashes[1];
		player.Frames(1);
		Assert.True(crashes[0] > before0 && crashes[1] > before1);
	}

	[Fact]
	public void ACarSlidingAlongAWallIntoACornerStaysOnTheTrack()
	{
		Race();
		Go();
		var x = Get<float[]>("auto_x");
		var z = Get<float[]>("auto_z");
		// 3 units short of the outer south-east corner (100, -41.42), along the diagonal wall.
		x[0] = 97.45f;
		z[0] = -43.12f;
		Get<float[]>("auto_ry")[0] = 45.5f;
		Get<float[]>("auto_velo")[0] = 0.45f;
		Do("press accelerator 20");
		// The second term is the distance along the outward normal of the diagonal wall: the start
		// gives (97.45 + 43.12) / 1.4142 ≈ 99.4, the corner exactly 100.
		Assert.True(x[0] < 100 && (x[0] - z[0]) / Math.Sqrt(2) < 100, $"car 0 left the track at {x[0]}, {z[0]}");
	}

	[Fact]
	public void PausedTimeDoesNotCountInTheRaceClock()
	{
		Race();
		Do("key Escape", "wait 30", "tap 512 534");
		Assert.Equal(0f, Get<float>("tempo_blocco"));   // paused before the start
		Go();
		Do("key Escape");
		Assert.Equal(1, Get<int>("uscita_menu"));
		Do("wait 90", "tap 512 534");
		Assert.Equal(0, Get<int>("uscita_menu"));
		// The 90-frame wait while paused must count as 3.0 to 3.3 seconds of blocked time.
		Assert.InRange(Get<float>("tempo_blocco"), 3.0f, 3.3f);
		race.calcolo_tempo_gara(0);
		float running = Time.time - Get<float>("tempo_partenza");
		// tempo2 must equal the time since tempo_partenza minus that same 3.0 to 3.3 second pause.
		Assert.InRange(Get<float>("tempo2"), running - 3.3f, running - 3.0f);
	}

	[Fact]
	public void ThePauseMenuOpensSettingsAndRestartsOrQuits()
	{
		Race();
		Do("tap 72 684");
		Assert.Equal(1, Get<int>("uscita_menu"));
		Do("tap 512 334", "tap 762 534", "tap 662 234");
		Assert.Equal(2, Get<int>("uscita_menu"));
		Assert.Equal(2, Get<int>("controllo_tipo"));
		Assert.Equal(1, Get<int>("flip_controllo"));
		Do("tap 112 84");
		Assert.Equal(1, Get<int>("uscita_menu"));
		Assert.Equal(2, PlayerPrefs.GetInt("controllo_tipo"));
		Do("tap 512 434", "wait 12");
		Assert.Equal("simple_racing", player.sceneName);
		Assert.Equal(2, Count("scene: simple_racing"));
		Do("wait 100", "tap 72 684", "tap 512 234", "wait 12");
		Assert.Equal("menu", player.sceneName);
	}

	[Fact]
	public void AChampionshipRaceLeavesForTheStandingsServedByTheChampionshipScreen()
	{
		// With this flag set, quitting from the pause menu leads to classifica, whose scene object
		// is a campionato.
		PlayerPrefs.SetInt("attivato_campionato", 1);
		Race();
		Do("tap 72 684", "tap 512 234", "wait 12");
		Assert.Equal("classifica", player.sceneName);
		Assert.IsType<campionato>(player.scene);
	}

	[Fact]
	public void ACareerWinOpensContentListsTheFinishersAndLeadsToTheUnlockScreen()
	{
		foreach (int open in new[] { 10, 11, 70 }) PlayerPrefs.SetFloat("sblocco_" + open, 1);   // as the menu leaves them
		Race();
		Go();
		// Car 0 is staged on its last lap and past the last checkpoint, so reaching checkpoint 0
		// ends its race.
		Get<float[]>("giro_auto")[0] = Get<int>("giro_max");
		Get<float[]>("check_point_auto")[0] = Get<int>("check_point_max") + 1;
		Get<float[]>("check_point_auto_punto")[0] = 100;   // the checkpoints of the laps it ran
		// Inside the first triangle of checkpoint 0 (its centre lies on the diagonal, an edge).
		var cx = Get<float[]>("tc_x2");
		var cz = Get<float[]>("tc_z2");
		Get<float[]>("auto_x")[0] = (cx[0] + cx[1] + cx[2]) / 3;
		Get<float[]>("auto_z")[0] = (cz[0] + cz[1] + cz[2]) / 3;
		player.Frames(1);
		Assert.Equal(0, Get<int>("vincitore"));
		Assert.Equal(1, Get<int>("attivato_sblocco"));
		Do("wait 110");
		Assert.Equal(3, Get<int>("uscita_menu"));
		Assert.Contains("text: 1  Player  00 0", log.ToString());
		Do("tap 662 84", "wait 12");
		Assert.Equal("sblocco", player.sceneName);
		// With codes 10, 11 and 70 already open, the win queues 12 and 71 as the next unlocks.
		Assert.Equal(1, (int)PlayerPrefs.GetFloat("vinto_gara_10"));
		Assert.Equal(12, (int)PlayerPrefs.GetFloat("codice_sblocco_0"));
		Assert.Equal(71, (int)PlayerPrefs.GetFloat("codice_sblocco_1"));
	}

	[Fact]
	public void OnAWideScreenTheHudTapAreasStayOverTheirButtons()
	{
		// Set before Race so the scene starts at 1280 by 720; the tap below works out to 640 -
		// 412.6 = 227.4.
		Screen.width = 1280;
		Screen.height = 720;
		Race();
		// The pause button sits 44 HUD units left of the centre: 640 - 44 * 720 / 768 * 10.002.
		Do("tap 227 641");
		Assert.Equal(1, Get<int>("uscita_menu"));
	}
}
