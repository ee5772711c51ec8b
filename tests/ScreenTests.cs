/*
 * Tests the unlock screen and the championship screen, each seeding PlayerPrefs before Start to
 * put the scene in a known state, then checking scene names, fields and counted log lines.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Game
{
	static void OpenTracksOfEra0()
	{
		// Marks tracks 10 to 17 as unlocked, eight keys.
		for (int t = 10; t <= 17; t++) PlayerPrefs.SetFloat("sblocco_" + t, 1);
	}

	[Fact]
	public void UnlockScreenShowsEachQueuedUnlockThenReturnsToTheMenu()
	{
		PlayerPrefs.SetFloat("codice_sblocco_0", 11);
		PlayerPrefs.SetFloat("codice_sblocco_1", 71);
		// Slots 2 to 9 hold -1, so the queue has exactly two unlocks.
		for (int n = 2; n <= 9; n++) PlayerPrefs.SetFloat("codice_sblocco_" + n, -1);
		Start("sblocco");
		Do("tap 500 300");
		Assert.Equal("sblocco", player.sceneName);
		Assert.Equal(1, Count("log: codice_sblocco[0]  11"));
		Do("wait 12", "tap 500 300");
		// The second code is now logged as slot 0, so the queue moves up after each unlock is
		// shown.
		Assert.Equal(1, Count("log: codice_sblocco[0]  71"));
		Do("wait 12", "tap 500 300");
		Assert.Equal("menu", player.sceneName);
	}

	[Fact]
	public void UnlockScreenReadsCode70AsACarAndTheCardOfItsLanguage()
	{
		PlayerPrefs.SetFloat("codice_sblocco_0", 70);
		// Language 1 selects card1 and not card0.
		PlayerPrefs.SetInt("lingua", 1);
		Start("sblocco");
		player.Frames(1);
		Assert.Equal(1, Count("log: menu/car0"));
		Assert.Equal(0, Count("log: menu/track0"));
		Assert.Equal(1, Count("log: menu/card1"));
		Assert.Equal(0, Count("log: menu/card0"));
	}

	[Fact]
	public void ALockedChampionshipSeriesAsksForThePurchaseOnce()
	{
		OpenTracksOfEra0();
		PlayerPrefs.SetInt("tipo_anni", 1);
		Start("campionato");
		Do("wait 20", "tap 512 384", "wait 30");
		// One purchase request only, with no purchase recorded and the scene unchanged.
		Assert.Equal(1, Count("service: premuto_full (store answers unpaid)"));
		Assert.Equal("campionato", player.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("acquisto_full"));
	}

	[Fact]
	public void TheChampionshipOpensFromTheMenuAndStartsItsFirstRace()
	{
		OpenTracksOfEra0();
		Start("menu");
		Do("wait 5", "tap 512 234");
		Assert.Equal("campionato", player.sceneName);
		Do("wait 20", "tap 932 64");
		// The tap at 932 64 sets the difficulty to 1 before the race starts.
		Assert.Equal(1, Get<int>("difficolta"));
		Do("tap 512 384");
		Assert.Equal("simple_racing", player.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("attivato_campionato"));
		Assert.Equal(0, PlayerPrefs.GetInt("pos_campionato"));
	}

	[Fact]
	public void TheChampionshipMenuButtonReturnsToTheMenu()
	{
		OpenTracksOfEra0();
		Start("campionato");
		Do("wait 20", "tap 92 64");
		Assert.Equal("menu", player.sceneName);
	}
}
