/*
 * Drives the menu scene with scripted taps, swipes, keys and typing, as a player would. Each test
 * then checks which page, setting or scene results and which service requests reach the log.
 * Positions are screen pixels from the bottom left of the 1024 by 768 screen that Game sets. A tap
 * spans 15 frames, so a tap on its own can finish a scene switch.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void IntroSavesTheLanguageAndOpensTheMenuAfter81Frames()
	{
		Application.systemLanguage = SystemLanguage.Italian;
		Start("intro");
		// LoadLevel takes effect at the end of a frame, so the intro is still loaded after 80
		// frames and the menu only after the 81st.
		player.Frames(80);
		Assert.Equal("intro", player.sceneName);
		player.Frames(1);
		Assert.Equal("menu", player.sceneName);
		// Italian is saved as language 1.
		Assert.Equal(1, PlayerPrefs.GetInt("lingua"));
	}

	[Fact]
	public void EscapeOnTheHomePageQuitsThroughUscita()
	{
		Start("menu");
		// Escape on the home page loads uscita, which quits the player within the next two frames.
		Do("wait 2", "key Escape", "wait 2");
		Assert.Equal("uscita", player.sceneName);
		Assert.True(player.quit);
	}

	[Fact]
	public void CareerGoesFromEraToTrackToCarAndStartsTheRace()
	{
		Start("menu");
		Do("wait 5", "tap 512 534", "wait 40");
		Assert.Equal(1, Get<int>("che_pagina"));
		Do("tap 512 384", "wait 40");
		Assert.Equal(3, Get<int>("che_pagina"));
		Do("tap 717 384", "wait 40");
		Assert.Equal(4, Get<int>("che_pagina"));
		// No wait follows: the tap's own frames are enough for the race to load.
		Do("tap 512 384");
		Assert.Equal("simple_racing", player.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("numero_livello"));
		Assert.Equal(0, PlayerPrefs.GetInt("premuto_gara_veloce"));
	}

	[Fact]
	public void BackButtonsReturnPageByPage()
	{
		Start("menu");
		Do("wait 5", "tap 512 534", "wait 40", "tap 512 384", "wait 40", "tap 307 384", "wait 40");
		// Each back tap leaves one page: from the car page 4 to the track page 3, then to the era
		// page 1. There, 932 64 sets difficolta to 1 before the last back tap returns home.
		Do("tap 92 64", "wait 40");
		Assert.Equal(3, Get<int>("che_pagina"));
		Do("tap 92 64", "wait 40");
		Assert.Equal(1, Get<int>("che_pagina"));
		Do("tap 932 64");
		Assert.Equal(1, Get<int>("difficolta"));
		Do("tap 92 64");
		Assert.Equal(0, Get<int>("che_pagina"));
	}

	[Fact]
	public void AFlickToALockedEraAsksTheStoreWhichAnswersUnpaid()
	{
		Start("menu");
		// A right-to-left swipe over 8 frames flicks to page 1, a locked era. Tapping it asks the
		// store once; with the unpaid answer, the page and acquisto_full stay unchanged.
		Do("wait 5", "tap 512 534", "wait 40", "swipe 800 384 200 384 8", "wait 40");
		Assert.Equal(1, Get<int>("pagina_scroll"));
		Do("tap 512 384");
		Assert.Equal(1, Count("service: premuto_full (store answers unpaid)"));
		Assert.Equal(1, Get<int>("che_pagina"));
		Assert.Equal(0, PlayerPrefs.GetInt("acquisto_full"));
	}

	[Fact]
	public void ASlowDragOnTheCarPageSettlesOnAPage()
	{
		for (int i = 0; i <= 1; i++) PlayerPrefs.SetFloat("sblocco_" + (70 + i), 1);
		Start("menu");
		Do("wait 5", "tap 512 534", "wait 40", "tap 512 384", "wait 40", "tap 307 384", "wait 40");
		Assert.Equal(4, Get<int>("che_pagina"));
		Assert.Equal(-40f, Get<float>("spostamento_xm"));   // the last unlocked car's page
		// An 80-frame swipe is a slow drag, so the scroll settles on the nearer page instead of
		// flicking. A drag that ends past page 0 returns to page 1, the last open car.
		Do("swipe 300 384 900 384 80", "wait 40");
		Assert.Equal(0, Get<int>("pagina_scroll"));
		Do("swipe 900 384 200 384 80", "wait 40");
		Assert.Equal(1, Get<int>("pagina_scroll"));
		Assert.Equal(-40f, Get<float>("spostamento_xm"));
		Do("swipe 300 384 900 384 80", "wait 40", "swipe 900 384 600 384 80", "wait 40");   // ends 30 units past page 0
		Assert.Equal(1, Get<int>("pagina_scroll"));
		Assert.Equal(-40f, Get<float>("spostamento_xm"));
	}

	[Fact]
	public void APanelNotYetShownHoldsItsOwnLayout()
	{
		Start("menu");
		player.Frames(1);
		// The options panel (controllo0, read after menu_00) is built but not played on the home page.
		var mesh = Get<GameObject[]>("object_animate")[1].GetComponent<MeshFilter>().mesh;
		// The vertex still holds its layout position, though the panel was never animated.
		Assert.Equal(new Vector3(-38, 15, 0), mesh.vertices[0]);
	}

	[Fact]
	public void QuickRacePicksAnOpenTrackAndStartsTheRace()
	{
		Start("menu");
		Do("wait 5", "tap 512 334");
		Assert.Equal("simple_racing", player.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("premuto_gara_veloce"));
	}

	[Fact]
	public void HomeServiceButtonsReachTheStandInServices()
	{
		Start("menu");
		// These are the advertising, restore and championship buttons. Each raises a flag that
		// Services prints and clears at the end of that frame, and the menu stays loaded.
		Do("wait 5", "tap 162 84", "tap 862 84", "tap 512 234");
		Assert.Equal(1, Count("service: premuto_adv (store answers unpaid)"));
		Assert.Equal(1, Count("service: premuto_restore (store answers unpaid)"));
		Assert.Equal(1, Count("service: premuto_full (store answers unpaid)"));   // championship still locked
		Assert.Equal("menu", player.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("acquisto_full"));
	}

	[Fact]
	public void OptionsTabsToggleTheSettings()
	{
		Start("menu");
		Do("wait 5", "tap 512 434", "wait 20");
		Assert.Equal(2, Get<int>("che_pagina"));
		// Each control tab tap sets its own setting from 0 to 1.
		Do("tap 812 484", "tap 512 304", "tap 212 484");
		Assert.Equal(1, Get<int>("controllo_tipo"));
		Assert.Equal(1, Get<int>("auto_accelerazione"));
		Assert.Equal(1, Get<int>("flip_controllo"));
		Do("tap 512 684", "tap 362 484", "tap 662 484");
		Assert.Equal(1, Get<int>("volume_disattivo"));
		Assert.Equal(1, Get<int>("effetti_disattivo"));
		Do("tap 812 684", "tap 662 484");
		Assert.Equal(3, Get<int>("che_opzioni"));
		Do("tap 662 284");
		Assert.Equal(0, Get<int>("che_opzioni"));
		Do("tap 92 64", "wait 2");
		Assert.Equal(0, Get<int>("che_pagina"));
	}

	[Fact]
	public void TheNameButtonOpensTheKeyboardAndKeepsElevenLetters()
	{
		Start("menu");
		// The type command fills the open keyboard and marks it done; the saved name keeps only
		// its first eleven letters.
		Do("wait 5", "tap 512 534", "wait 30", "tap 900 730", "type Abcdefghijklmno", "wait 2");
		Assert.Equal("Abcdefghijk", PlayerPrefs.GetString("nome_player"));
		Assert.Equal(0, PlayerPrefs.GetInt("acquisto_full"));
	}
}
