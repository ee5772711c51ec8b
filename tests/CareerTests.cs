/*
 * Checks the race scene's career and geometry rules by calling its methods directly instead of
 * through input. Each test stores a few unlock flags in PlayerPrefs, loads simple_racing and lets
 * 100 frames run, then edits or reads the race's fields through the reflection helpers of Game.
 * The unlock tests read the codice_sblocco queue, where -1 marks an unused slot; the others set
 * ground triangles, rain drops or mesh vertices by hand and read back what the race computed.
 */
using UnityEngine;
using Xunit;

/// <summary>The race's own rules, called on a loaded race.</summary>
public class CareerTests : Game
{
	simple_racing_3d race => (simple_racing_3d)player.scene;

	void Loaded()
	{
		foreach (int open in new[] { 10, 11, 70 }) PlayerPrefs.SetFloat("sblocco_" + open, 1);   // as the menu leaves them
		Start("simple_racing");
		player.Frames(100);
	}

	int[] Queue() => Get<int[]>("codice_sblocco");

	[Fact]
	public void AWinOpensTheNextTrackAndCarOfItsEra()
	{
		Loaded();
		race.controllo_vinto_gara();
		Assert.Equal(1, Get<int[]>("vinto_gara")[10]);
		Assert.Equal(1, Get<int[]>("sblocco")[12]);
		Assert.Equal(1, Get<int[]>("sblocco")[71]);
		// The win queues track 12 and then car 71; the slots after them stay -1.
		Assert.Equal(new[] { 12, 71, -1, -1 }, Queue()[0..4]);
		Assert.Equal(1, Get<int>("attivato_sblocco"));
	}

	[Fact]
	public void WinningEveryTrackOfAnEraOpensTheNextEra()
	{
		Loaded();
		var sblocco = Get<int[]>("sblocco");
		var vinto = Get<int[]>("vinto_gara");
		// Tracks 10 to 17 are open and 10 to 16 are already won, so winning level 7 completes the
		// era: the queue gets 1, then tracks 20 and 21 and car 80, while track 22 stays shut.
		for (int t = 0; t <= 7; t++) { sblocco[10 + t] = 1; vinto[10 + t] = t < 7 ? 1 : 0; }
		for (int c = 0; c <= 3; c++) sblocco[70 + c] = 1;
		Set("numero_livello", 7);
		race.controllo_vinto_gara();
		Assert.Equal(new[] { 1, 20, 21, 80, -1 }, Queue()[0..5]);
		Assert.Equal(1, sblocco[1]);
		Assert.Equal(0, sblocco[22]);
	}

	[Fact]
	public void AWinThatOpensNothingQueuesNothing()
	{
		Loaded();
		var sblocco = Get<int[]>("sblocco");
		for (int n = 0; n <= 199; n++) sblocco[n] = 1;
		// Every flag from 0 to 199 is already set, so the win has nothing left to open.
		Set("tipo_anni", 4);
		race.controllo_vinto_gara();
		Assert.All(Queue(), code => Assert.Equal(-1, code));
		Assert.Equal(0, Get<int>("attivato_sblocco"));
	}

	[Fact]
	public void GroundHeightComesFromTheTriangleUnderThePoint()
	{
		Loaded();
		race.altezza_punto(1, 0.5f);
		Assert.Equal(0f, Get<float>("v_float3"));
		// Cell (50, 50): a slope rising 0.5 a unit along x.
		var x = Get<float[]>("px_alt"); var y = Get<float[]>("py_alt"); var z = Get<float[]>("pz_alt");
		// With 100 cells to a row and two three-vertex triangles to a cell, the first vertex of
		// cell (50, 50) is at (50 * 100 + 50) * 2 * 3 = 30300.
		int t = (50 * 100 + 50) * 2 * 3;
		(x[t], y[t], z[t]) = (140, 0, 140);
		(x[t + 1], y[t + 1], z[t + 1]) = (140, 0, 142.8f);
		(x[t + 2], y[t + 2], z[t + 2]) = (142.8f, 1.4f, 140);
		race.altezza_punto(141, 140.5f);
		// The point (141, 140.5) is 1 unit along x from the corner at height 0, so its height is 1
		// * 1.4 / 2.8 = 0.5.
		Assert.Equal(0.5f, Get<float>("v_float3"), 3);
		// A point off the grid gives height 0.
		race.altezza_punto(-5, 10);
		Assert.Equal(0f, Get<float>("v_float3"));
	}

	[Fact]
	public void RainDropsAgeOnTheirMeshAndFreeTheirSlot()
	{
		Loaded();
		race.attiva_pioggia(0, 0, 5, 0.2f, 7, 1);
		race.aggiorna_mesh_pioggia();
		var mesh = race.mesh_pioggia.GetComponent<MeshFilter>().mesh;
		float size = Get<float[]>("pioggia_dime")[0];
		Assert.Equal(new Vector3(5 - size, 0.2f, 7 - size), mesh.vertices[0]);
		Assert.Equal(new Vector3(5 + size, 0.2f, 7 + size), mesh.vertices[3]);
		// Fourteen more updates age the drop until its slot is marked free, so the next drop takes
		// slot 0 again.
		for (int i = 0; i < 14; i++) race.aggiorna_mesh_pioggia();
		Assert.Equal(0f, Get<float[]>("pioggia_attiva")[0]);
		race.attiva_pioggia(0, 0, 1, 0.2f, 1, 1);
		Assert.Equal(0, Get<int>("che_pioggia"));
	}

	[Fact]
	public void TheShadowMeshKeepsItsVertices()
	{
		Loaded();
		var mesh = race.mesh_64.GetComponent<MeshFilter>().mesh;
		mesh.vertices = new[] { new Vector3(1, 2, 3) };
		race.sposta_vertici(race.mesh_64, 400f);
		Assert.Equal(new Vector3(1, 2, 3), mesh.vertices[0]);
	}
}
