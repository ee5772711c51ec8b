/*
 * Spawns and animates two kinds of rain around the car that cam_auto selects, and allocates the
 * class's arrays in Main. The gestione_ methods take offsets from the shared rnd_x/rnd_z table and
 * advance the shared cursor quale_pioggia. Each position goes to an attiva_ method that claims the
 * first free slot in parallel arrays: 0..250 for ground splashes and 0..50 for falling streaks.
 * The aggiorna_mesh_ methods then age every live slot and rewrite one quad per slot into a mesh,
 * so a slot's index fixes which vertices it owns. Main must run first, since every other method
 * indexes arrays it creates and reads the offset table it fills.
 */
using UnityEngine;
using System;

public partial class simple_racing_3d : MonoBehaviour
{
	#region Methods

	/// <summary>
	/// Claims the lowest slot in 0..250 whose pioggia_attiva is not positive and places a splash
	/// there with 15 calls of life, frame 0 and a random half-size in [0.44, 0.55]. When all 251
	/// slots are live, the request is dropped.
	/// </summary>
	public virtual void attiva_pioggia( int tipo, float ang, float xx2, float yy2, float zz2, float velo )
	{
		// -1 means no free slot has been found yet.
		che_pioggia = -1;
		ini = 0;
		fini = 250;
		
		for( n = ini; n <= fini; n++ )
		{
			if( ! ( pioggia_attiva[ n ] > 0 ) )
			{
				che_pioggia = n;
				// Setting n past fini ends the scan at the first free slot. Because n is a field,
				// it afterwards holds 1001, or 251 when no slot was free.
				n = 1000;
			}
		}
		
		if( che_pioggia > -1 )
		{
			pioggia_x[ che_pioggia ] = xx2;
			pioggia_y[ che_pioggia ] = yy2;
			pioggia_z[ che_pioggia ] = zz2;
			pioggia_attiva[ che_pioggia ] = 15;
			pioggia_f[ che_pioggia ] = 0;
			pioggia_dime[ che_pioggia ] = UnityEngine.Random.Range( 0.44f, 0.55f );
		}
	}
	
	/// <summary>
	/// Queues 13 splashes per call at height 0.2, within ±30 of the followed car in x and z. If
	/// this and aggiorna_mesh_pioggia each run once per frame, about 13 × 15 = 195 slots stay live,
	/// under the 251 available.
	/// </summary>
	public virtual void gestione_pioggia()
	{
		for( int i = 0; i <= 12; i++ )
		{
			// The cursor advances before use and wraps after 1999, so it walks the 2000-entry
			// tables in order. gestione_pioggia_verticale advances the same cursor.
			quale_pioggia += 1;
			if( quale_pioggia > 1999 )
			{
				quale_pioggia = 0;
			}
			xx = auto_x[ cam_auto ] + rnd_x[ quale_pioggia ];
			zz = auto_z[ cam_auto ] + rnd_z[ quale_pioggia ];
			attiva_pioggia( 0, 0, xx, 0.2f, zz, 1f );
		}
	}
	
	/// <summary>
	/// Moves every live streak in slots 0..50 down and rewrites its quad at vertices n*4..n*4+3, so
	/// the mesh needs at least 204 vertices. Free slots keep the zeroed vertices of the new array
	/// and collapse to the origin with no area.
	/// </summary>
	public virtual void aggiorna_mesh_pioggia_verticale()
	{
		MeshFilter filter = ( MeshFilter ) mesh_pioggia_verticale.GetComponent( typeof( MeshFilter ) );
		// MeshFilter.mesh returns this filter's own mesh instance, so these edits do not reach a
		// shared mesh asset.
		Mesh mesh = filter.mesh;
		var vertici = mesh.vertices;
		var nuovi = new Vector3[ vertici.Length ];
		var nuovi_uv = new Vector2[ vertici.Length ];
		// A dimex of 1 maps each streak onto the whole texture.
		dimex = 1f;
		numero = 0;
		
		for( n = 0; n <= 50; n++ )
		{
			if( ! ( pioggia_vattiva[ n ] <= 0 ) )
			{
				// Each call drops filter streak by 2 units. Spawned at y 10, it goes inactive after six
				// calls, when y first falls below zero (10, 8, ... 0, then -2).
				pioggia_vy[ n ] = pioggia_vy[ n ] - 2f;
				if( ! ( pioggia_vy[ n ] >= 0 ) )
				{
					// The quad is still written this pass, so filter streak is drawn once more at its
					// last position before the slot is freed.
					pioggia_vattiva[ n ] = 0;
				}
				
				posx = pioggia_vx[ n ];
				posy = pioggia_vy[ n ];
				posz = pioggia_vz[ n ];
				pp = n * 4;
				vx = 0;
				vy = 0;
				dimer = 7.35f;
				// With the angle negated, (cos, sin) equals (cos ry, -sin ry), the right axis of a
				// yaw of ry. The top edge therefore spans 14.7 units across the facing that was
				// stored at spawn.
				v_float = -pioggia_vry[ n ] * Mathf.Deg2Rad;
				v_cos = Mathf.Cos( v_float );
				v_sin = Mathf.Sin( v_float );
				px0 = posx + ( dimer * v_cos );
				pz0 = posz + ( dimer * v_sin );
				px1 = posx - ( dimer * v_cos );
				pz1 = posz - ( dimer * v_sin );
				// The top corners sit 30 above posy and the bottom corners 20 below, shifted +4 or
				// -5 in x and z, which gives a slanted quad 50 tall. At y 8 it spans from 38 down
				// to -12.
				nuovi[ pp ] = new Vector3( px0, posy + 30, pz0 );
				nuovi[ pp + 3 ] = new Vector3( px0 + 4, posy - 20, pz0 + 4 );
				nuovi[ pp + 2 ] = new Vector3( px1 - 5, posy - 20, pz1 - 5 );
				nuovi[ pp + 1 ] = new Vector3( px1, posy + 30, pz1 );
				// The UVs stay 2% inside each border of the texture. The top edge takes v 0.02 and
				// the bottom edge takes v 0.98.
				nuovi_uv[ pp ] = new Vector2( ( vx + 0.98f ) * dimex, ( vy + 0.02f ) * dimex );
				nuovi_uv[ pp + 3 ] = new Vector2( ( vx + 0.98f ) * dimex, ( vy + 0.98f ) * dimex );
				nuovi_uv[ pp + 2 ] = new Vector2( ( vx + 0.02f ) * dimex, ( vy + 0.98f ) * dimex );
				nuovi_uv[ pp + 1 ] = new Vector2( ( vx + 0.02f ) * dimex, ( vy + 0.02f ) * dimex );
				numero++;
			}
		}
		
		// Both arrays are as long as the mesh's vertex list, so the uv count matches the vertex
		// count.
		mesh.uv = nuovi_uv;
		mesh.vertices = nuovi;
	}
	
	/// <summary>
	/// Ages the drops of slots 0..250 and rebuilds the drop mesh from them, four vertices per slot
	/// at index n*4, as aggiorna_mesh_pioggia_verticale does for the streaks. A drop lives 15
	/// calls; pioggia_f is its frame in filter 4 x 4 atlas.
	/// </summary>
	public virtual void aggiorna_mesh_pioggia()
	{
		MeshFilter filter = ( MeshFilter ) mesh_pioggia.GetComponent( typeof( MeshFilter ) );
		Mesh mesh = filter.mesh;
		var vertici = mesh.vertices;
		var nuovi = new Vector3[ vertici.Length ];
		var nuovi_uv = new Vector2[ vertici.Length ];
		// A dimex of 0.25 is the size of one cell of the 4 × 4 atlas.
		dimex = 0.25f;
		numero = 0;
		
		for( n = 0; n <= 250; n++ )
		{
			if( ! ( pioggia_attiva[ n ] <= 0 ) )
			{
				// The life is checked before it drops, so a splash set to 15 is drawn on 15 calls
				// and is freed on the call that takes it to 0.
				pioggia_attiva[ n ] = pioggia_attiva[ n ] - 1;
				// The frame advances before use, so frames 1..15 are shown and cell 0 never is.
				pioggia_f[ n ] = pioggia_f[ n ] + 1;
				posx = pioggia_x[ n ];
				posy = pioggia_y[ n ];
				posz = pioggia_z[ n ];
				pp = n * 4;
				// The cast applies to pioggia_f, so this is integer column and row: frame 6 gives
				// column 2, row 1.
				vx = ( int ) pioggia_f[ n ] % 4;
				vy = ( int ) pioggia_f[ n ] / 4;
				dimer = pioggia_dime[ n ];
				// Each splash is a flat square in the x–z plane at its spawn height, 2 ×
				// pioggia_dime wide.
				nuovi[ pp ] = new Vector3( posx - dimer, posy, posz - dimer );
				nuovi[ pp + 1 ] = new Vector3( posx + dimer, posy, posz - dimer );
				nuovi[ pp + 2 ] = new Vector3( posx - dimer, posy, posz + dimer );
				nuovi[ pp + 3 ] = new Vector3( posx + dimer, posy, posz + dimer );
				// Frame 6 maps to u 0.505..0.745 and v 0.255..0.495, inset 2% inside its cell.
				nuovi_uv[ pp ] = new Vector2( ( vx + 0.02f ) * dimex, ( vy + 0.02f ) * dimex );
				nuovi_uv[ pp + 1 ] = new Vector2( ( vx + 0.98f ) * dimex, ( vy + 0.02f ) * dimex );
				nuovi_uv[ pp + 2 ] = new Vector2( ( vx + 0.02f ) * dimex, ( vy + 0.98f ) * dimex );
				nuovi_uv[ pp + 3 ] = new Vector2( ( vx + 0.98f ) * dimex, ( vy + 0.98f ) * dimex );
				numero++;
			}
		}
		
		mesh.uv = nuovi_uv;
		mesh.vertices = nuovi;
	}
	
	/// <summary>
	/// Queues six streaks per call at height 10 around the followed car, using the same offsets and
	/// cursor as gestione_pioggia. A streak holds its slot for six update calls, so if each runs
	/// once per frame about 36 of the 51 slots stay live.
	/// </summary>
	public virtual void gestione_pioggia_verticale()
	{
		for( int i = 0; i <= 5; i++ )
		{
			quale_pioggia += 1;
			if( quale_pioggia > 1999 )
			{
				quale_pioggia = 0;
			}
			xx = auto_x[ cam_auto ] + rnd_x[ quale_pioggia ];
			zz = auto_z[ cam_auto ] + rnd_z[ quale_pioggia ];
			attiva_pioggia_verticale( xx, 10, zz, 1f );
		}
	}
	
	/// <summary>
	/// Claims the lowest slot in 0..50 whose pioggia_vattiva is not positive, and drops the streak
	/// when none is free. pioggia_vattiva only flags the slot; aggiorna_mesh_pioggia_verticale
	/// clears it once y falls below zero.
	/// </summary>
	public virtual void attiva_pioggia_verticale( float xx2, float yy2, float zz2, float velo )
	{
		che_pioggia = -1;
		ini = 0;
		fini = 50;
		
		for( n = ini; n <= fini; n++ )
		{
			if( ! ( pioggia_vattiva[ n ] > 0 ) )
			{
				che_pioggia = n;
				// As in attiva_pioggia, this ends the scan and leaves the field n at 1001.
				n = 1000;
			}
		}
		
		if( che_pioggia > -1 )
		{
			pioggia_vattiva[ che_pioggia ] = 1;
			pioggia_vx[ che_pioggia ] = xx2;
			pioggia_vy[ che_pioggia ] = yy2;
			pioggia_vz[ che_pioggia ] = zz2;
			// Stores this object's yaw in degrees at spawn, so later turns of the object do not
			// change a streak that already exists.
			pioggia_vry[ che_pioggia ] = transform.localEulerAngles.y;
		}
	}
	
	/// <summary>
	/// Allocates the arrays the rest of the class indexes, so it must run before any of those
	/// methods; until then the fields are null.
	/// </summary>
	public virtual void Main()
	{
		px_alt = new float[ 62500 ];
		py_alt = new float[ 62500 ];
		pz_alt = new float[ 62500 ];
		ombra_x = new float[ 20 ];
		ombra_z = new float[ 20 ];
		ombra_y = new float[ 20 ];
		// max_objects sets the size of the per-object animation arrays below.
		max_objects = 4;
		max_vertex = 19;
		max_frames_import = new int[ max_objects ];
		partenza_array_anim = new int[ max_objects ];
		object_animate = new GameObject[ max_objects ];
		numero_objects = new int[ max_objects ];
		frames_anim = new float[ max_objects ];
		pos_object_x = new float[ max_objects ];
		pos_object_y = new float[ max_objects ];
		anim_mode = new int[ max_objects ];
		anim_numero = new int[ max_objects ];
		anim_mode_start = new int[ max_objects ];
		anim_mode_finish = new int[ max_objects ];
		anim_layers_start = new int[ max_objects ];
		anim_layers_finish = new int[ max_objects ];
		anim_mode_velocity = new float[ max_objects ];
		best_time_save = new float[ 60 ];
		tempo_gara_classifica = new float[ 500 ];
		tempo_gara_classifica_rec = new float[ 500 ];
		tempo_somma = new float[ 500 ];
		tempo_finale = new float[ 12 ];
		v_score2 = new int[ 100 ];
		v_score_min = new int[ 20 ];
		v_score_sec = new int[ 20 ];
		v_score_mil = new int[ 20 ];
		touch_x = new float[ 15 ];
		touch_y = new float[ 15 ];
		touch_xo = new float[ 15 ];
		touch_yo = new float[ 15 ];
		tipo_lingua = new string[ 30 ];
		// Only entries 0..4 get names; the other 25 stay null.
		tipo_lingua[ 0 ] = "inglese";
		tipo_lingua[ 2 ] = "francese";
		tipo_lingua[ 1 ] = "italiano";
		tipo_lingua[ 3 ] = "tedesco";
		tipo_lingua[ 4 ] = "spagnolo";
		
		effetti = new AudioClip[ 25 ];
		volume_effetti = 1f;
		
		particella_x = new float[ 960 ];
		particella_y = new float[ 960 ];
		particella_z = new float[ 960 ];
		particella_ang = new float[ 960 ];
		particella_ang2 = new float[ 960 ];
		particella_ang3 = new float[ 960 ];
		particella_dime = new float[ 960 ];
		particella_attiva = new float[ 960 ];
		particella_durata = new float[ 960 ];
		particella_tipo = new float[ 960 ];
		particella_frame = new float[ 960 ];
		particella_framet = new float[ 960 ];
		particella_framet2 = new float[ 960 ];
		particella_velo = new float[ 960 ];
		particella_dire_x = new float[ 960 ];
		particella_dire_z = new float[ 960 ];
		griglia_x = new float[ 15 ];
		griglia_z = new float[ 15 ];
		griglia_ry = new float[ 15 ];
		
		tx = new float[ 15 ];
		tz = new float[ 15 ];
		tx2 = new float[ 150 ];
		tz2 = new float[ 150 ];
		ty2 = new float[ 150 ];
		txp2 = new float[ 150 ];
		typ2 = new float[ 150 ];
		tzp2 = new float[ 150 ];
		txv = new float[ 15 ];
		tzv = new float[ 15 ];
		txv2 = new float[ 150 ];
		tzv2 = new float[ 150 ];
		// Six x/z offset pairs fill entries 0..5, and entries 6..14 stay 0.
		txv[ 0 ] = 15;
		tzv[ 0 ] = 0;
		txv[ 1 ] = 15;
		tzv[ 1 ] = -4;
		txv[ 2 ] = -2;
		tzv[ 2 ] = -3;
		txv[ 3 ] = -2;
		tzv[ 3 ] = 0;
		txv[ 4 ] = -2;
		tzv[ 4 ] = 3;
		txv[ 5 ] = 15;
		tzv[ 5 ] = 4;
		
		int_ia_xi = new float[ 515 ];
		int_ia_zi = new float[ 515 ];
		legami_ia_0 = new float[ 515 ];
		legami_ia_1 = new float[ 515 ];
		legami_ia_2 = new float[ 515 ];
		pos_pitstop_x = new float[ 515 ];
		pos_pitstop_z = new float[ 515 ];
		aum_rota_ia = new float[ 20 ];
		partenza_x = new float[ 20 ];
		partenza_z = new float[ 20 ];
		ordine = new int[ 12 ];
		ordine_finale = new int[ 12 ];
		punti_auto_finale = new float[ 20 ];
		tipo_grafica_auto = new int[ 12 ];
		check_point_x = new float[ 55 ];
		check_point_z = new float[ 55 ];
		check_point_ry = new float[ 55 ];
		check_point_auto = new float[ 12 ];
		check_point_auto_punto = new float[ 12 ];
		giro_auto = new float[ 12 ];
		punti_auto = new float[ 12 ];
		tempo_giro = new float[ 220 ];
		tempo_gara = new float[ 12 ];
		crash_auto = new float[ 20 ];
		tc_x2 = new float[ 1115 ];
		tc_z2 = new float[ 1115 ];
		int_ia_x = new float[ 1515 ];
		int_ia_z = new float[ 1515 ];
		int_ia_pos = new float[ 1515 ];
		ogg_x2 = new float[ 515 ];
		ogg_z2 = new float[ 515 ];
		ogg_dx2 = new float[ 515 ];
		ogg_dz2 = new float[ 515 ];
		ogg_ry2 = new float[ 515 ];
		ogg_tipo2 = new float[ 515 ];
		ogg_xs = new float[ 515 ];
		ogg_zs = new float[ 515 ];
		ogg_dxs = new float[ 515 ];
		ogg_dzs = new float[ 515 ];
		ogg_tipos = new int[ 515 ];
		ogg_xn2 = new float[ 215 ];
		ogg_zn2 = new float[ 215 ];
		altezza_auto = new float[ 20 ];
		yyo = new float[ 20 ];
		auto_xo = new float[ 11 ];
		auto_zo = new float[ 11 ];
		tempo_p_auto = new float[ 15 ];
		distribuzione_auto = new float[ 15 ];
		auto_3d = new GameObject[ 13 ];
		auto_freno_3d = new GameObject[ 13 ];
		auto_rx = new float[ 15 ];
		auto_ry = new float[ 15 ];
		auto_rz = new float[ 15 ];
		
		auto_x = new float[ 15 ];
		auto_y = new float[ 15 ];
		auto_z = new float[ 15 ];
		auto_rif = new float[ 15 ];
		auto_velo = new float[ 15 ];
		auto_sx = new float[ 15 ];
		auto_sz = new float[ 15 ];
		spo_dx = new float[ 15 ];
		spo_dz = new float[ 15 ];
		auto_velo_partenza = new float[ 20 ];
		
		rotazione_y = new float[ 15 ];
		
		in_pista = new float[ 100 ];
		
		tempo_car_crash = new float[ 20 ];
		
		aum_scia_auto = new float[ 20 ];
		
		scia_sx = new float[ 1000 ];
		scia_sy = new float[ 1000 ];
		scia_sz = new float[ 1000 ];
		scia_dx = new float[ 1000 ];
		scia_dy = new float[ 1000 ];
		scia_dz = new float[ 1000 ];
		scia_sxa = new float[ 1000 ];
		scia_sza = new float[ 1000 ];
		scia_dxa = new float[ 1000 ];
		scia_dza = new float[ 1000 ];
		scia_sx0 = new float[ 1000 ];
		scia_sy0 = new float[ 1000 ];
		scia_sz0 = new float[ 1000 ];
		scia_sx1 = new float[ 1000 ];
		scia_sy1 = new float[ 1000 ];
		scia_sz1 = new float[ 1000 ];
		scia_dx0 = new float[ 1000 ];
		scia_dy0 = new float[ 1000 ];
		scia_dz0 = new float[ 1000 ];
		scia_dx1 = new float[ 1000 ];
		scia_dy1 = new float[ 1000 ];
		scia_dz1 = new float[ 1000 ];
		scia_attiva = new float[ 1000 ];
		scia_tipo = new float[ 1000 ];
		attiva_calcolo_scia = new int[ 20 ];
		
		linea_x = new float[ 3500 ];
		linea_z = new float[ 3500 ];
		linea_xc = new float[ 3500 ];
		linea_zc = new float[ 3500 ];
		linea_nxc = new float[ 3500 ];
		linea_nzc = new float[ 3500 ];
		linea_nx = new float[ 3500 ];
		linea_nz = new float[ 3500 ];
		linea_codice = new float[ 21000 ];
		numero_pre_coll = new int[ 20 ];
		
		cubo_rif = new GameObject[ 500 ];
		cubo_rif2 = new GameObject[ 500 ];
		
		tipo_vx = new int[ 70 ];
		tipo_vy = new int[ 70 ];
		
		click_x = new float[ 30 ];
		click_y = new float[ 30 ];
		
		ruota_mesh = new GameObject[ 45 ];
		ruota_ry = new float[ 45 ];
		ruota_rz = new float[ 45 ];
		
		pista_img = new byte[ 262145 ];
		pista_img_cam = new byte[ 262145 ];
		pressione_tasto = new float[ 30 ];
		pos_x_sfere_coll = new float[ 22 ];
		pos_z_sfere_coll = new float[ 22 ];
		
		pos_x_click = new float[ 400 ];
		pos_y_click = new float[ 400 ];
		quanto_premuto_pulsante = new float[ 10 ];
		pulsante_click = new int[ 300 ];
		folla_pista = new GameObject[ 10 ];
		
		v_testo = new string[ 40 ];
		nome_drive = new string[ 200 ];
		nome_pilota = new string[ 100 ];
		auto_proprieta = new float[ 6 ];
		sblocco = new int[ 200 ];
		codice_sblocco = new int[ 10 ];
		vinto_gara = new int[ 100 ];
		
		legame = new int[ 3 ];
		pit_stop_effettuato = new int[ 15 ];
		attiva_pit_stop = new float[ 15 ];
		che_pit_stop = new int[ 15 ];
		// Of these 400 entries, the rain code above indexes splashes up to 250 and streaks up to
		// 50.
		pioggia_x = new float[ 400 ];
		pioggia_y = new float[ 400 ];
		pioggia_z = new float[ 400 ];
		pioggia_f = new float[ 400 ];
		pioggia_attiva = new float[ 400 ];
		pioggia_dime = new float[ 400 ];
		pioggia_tipo = new float[ 400 ];
		pioggia_vx = new float[ 400 ];
		pioggia_vy = new float[ 400 ];
		pioggia_vz = new float[ 400 ];
		pioggia_vry = new float[ 400 ];
		pioggia_vattiva = new float[ 400 ];
		
		rnd_x = new float[ 2000 ];
		rnd_y = new float[ 2000 ];
		rnd_z = new float[ 2000 ];
		
		// Pre-rolls 2000 offsets, with x and z in [-30, 30] and rnd_y in [20, 30]. The rain
		// spawners read rnd_x and rnd_z from this table instead of rolling a new value per drop.
		for( int i = 0; i <= 1999; i++ )
		{
			rnd_x[ i ] = UnityEngine.Random.Range( -30f, 30f );
			rnd_y[ i ] = UnityEngine.Random.Range( 20f, 30f );
			rnd_z[ i ] = UnityEngine.Random.Range( -30f, 30f );
		}
	}

	#endregion
}
