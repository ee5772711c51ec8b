/*
 * Runs per-frame effects and car helpers: a pool of particles kept in parallel arrays indexed by
 * slot, a shared mesh rebuilt from them, settings and career progress stored in PlayerPrefs,
 * posing of car models and wheels, car-against-track-edge collisions, and tyre trail segments.
 * Most methods return nothing and pass results through class fields. dist_punto_retta_mnz leaves
 * its result in distanza_punto_retta, PointToPointDist leaves it in dis_p, and the intersection
 * helper leaves it in inte, xi and zi. Collision handling runs in two stages:
 * pre_controllo_intersezione_limiti builds a per-car candidate list that the intersection methods
 * then read. Arrays are saved one element per key, named as the array plus "_" plus the index.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

public partial class simple_racing_3d : MonoBehaviour
{
	/// <summary>
	/// Spawns volte + 1 particles, so volte = 0 gives exactly one. Each one takes the first free
	/// slot in 0..150, the slots that are drawn. When every slot is busy the particle is dropped
	/// and the loop still counts it.
	/// </summary>
	public virtual  void  attiva_particella ( int  tipo  ,   float  ang  ,   int  volte  ,   float  xx2  ,   float  yy2  ,   float  zz2  ,   float  velo  ,   float  fase  )
	{
		// The loop counters i and n are class fields, not locals.
		i = 0;
		while ( i <= volte )
		{
			che_particella = -1;
			ini = 0;
			fini = 150;
			n = ini;
			// Setting n to 1000 ends the search at the first hit, so the lowest free index wins.
			// For example, if slots 0 and 1 are busy and slot 2 is free, che_particella becomes 2.
			for (; n <= fini; n++)
			{
				if ( particella_attiva [ n ] == 0 )
				{
					che_particella = n;
					n = 1000;
				}
			}
			if ( che_particella > -1 )
			{
				// The ground height comes from v_float3, which is read right after
				// altezza_punto(xx2 + 140, zz2 + 140). The particle sits 0.2 above that height
				// plus yy2.
				altezza_punto(xx2 + 140, zz2 + 140);
				float yy3 = yy2 + v_float3 + 0.2f;
				particella_tipo [ che_particella ] = tipo;
				particella_x [ che_particella ] = xx2;
				particella_y [ che_particella ] = yy3;
				particella_z [ che_particella ] = zz2;
				particella_attiva [ che_particella ] = 1;
				// With int arguments, Random.Range excludes its maximum, so the lifetime is 10 to
				// 13 times ts.
				particella_durata [ che_particella ] = UnityEngine.Random.Range(10, 14) * ts;
				// Sets the time per animation frame to a fifth of the lifetime times ts. With ts =
				// 1 and durata = 12, each frame lasts 2.4 ticks.
				particella_framet2 [ che_particella ] = ts * particella_durata [ che_particella ] / 5f;
				particella_ang [ che_particella ] = ang;
				particella_frame [ che_particella ] = 0;
				// A timer of -1 makes the first gestione_particella call reload the timer at once
				// and step to frame 1.
				particella_framet [ che_particella ] = -1;
				particella_velo [ che_particella ] = velo;
				// Rain (temporale = 1) adds 0.35, which gives sizes from 0.79 to 1.10.
				particella_dime [ che_particella ] = UnityEngine.Random.Range(0.44f, 0.75f) + temporale * 0.35f;
				// Type 1 is a directional spark. Its speed is split into per-tick x and z steps by
				// the cosine and sine of ang. It is tiny, lives 18 to 31 ticks, and changes frame
				// every third of its life.
				if ( tipo == 1 )
				{
					particella_x [ che_particella ] = xx2;
					particella_y [ che_particella ] = yy3;
					particella_z [ che_particella ] = zz2;
					particella_dire_x [ che_particella ] = UnityEngine.Mathf.Cos(ang) * velo;
					particella_dire_z [ che_particella ] = UnityEngine.Mathf.Sin(ang) * velo;
					particella_velo [ che_particella ] = velo;
					particella_dime [ che_particella ] = UnityEngine.Random.Range(0.03f, 0.045f);
					particella_durata [ che_particella ] = UnityEngine.Random.Range(18, 32) * ts;
					particella_framet2 [ che_particella ] = ts * particella_durata [ che_particella ] / 3f;
				}
				// Type 2 only gets a longer life. framet2 was already set from the earlier
				// duration and is not recomputed here.
				if ( tipo == 2 )
				{
					particella_durata [ che_particella ] = UnityEngine.Random.Range(18, 24) * ts;
				}
			}
			i++;
		}
	}
	
	public virtual  void  gestione_particella ()
	{
		// n_particella starts at -1, so it ends at the number of active slots minus one.
		n_particella = -1;
		n = 0;
		for (; n <= 289; n++)
		{
			if ( particella_attiva [ n ] == 1 )
			{
				n_particella++;
				particella_durata [ n ] = particella_durata [ n ] - 2 * ts;
				// Lifetime falls by 2 * ts each call. With durata = 12 and ts = 1, the values go
				// 10, 8, 6, 4, 2, 0, -2, so the slot frees on the seventh call.
				if ( !(particella_durata [ n ] >= 0) )
				{
					particella_attiva [ n ] = 0;
				}
				particella_framet [ n ] = particella_framet [ n ] - 1 * ts;
				if ( !(particella_framet [ n ] >= 0) )
				{
					particella_framet [ n ] = particella_framet2 [ n ];
					particella_frame [ n ] = particella_frame [ n ] + 1;
					// Frames 0 to 7 index eight atlas cells. Stepping past 7 pins the frame to 7
					// and frees the slot.
					if ( !(particella_frame [ n ] <= 7) )
					{
						particella_frame [ n ] = 7;
						particella_attiva [ n ] = 0;
					}
				}
				// Type 0 grows 20% per call and rises 0.021; a size of 0.5 reaches 0.864 after
				// three calls. Type 1 shrinks 5% per call and moves by its direction. Type 2 does
				// not move.
				if ( particella_tipo [ n ] == 0 )
				{
					particella_dime [ n ] = particella_dime [ n ] * 1.2f;
					particella_y [ n ] = particella_y [ n ] + 0.021f;
				}
				if ( particella_tipo [ n ] == 1 )
				{
					particella_dime [ n ] = particella_dime [ n ] * 0.95f;
					particella_x [ n ] = particella_x [ n ] + particella_dire_x [ n ];
					particella_z [ n ] = particella_z [ n ] + particella_dire_z [ n ];
				}
			}
		}
	}
	
	public virtual  void  aggiorna_mesh_particelle ()
	{
		// Slot n owns vertices 4n to 4n+3, so the mesh needs at least 604 vertices for slots up to
		// 150. The arrays are new on each call, so every inactive slot leaves four zero vertices
		// at the origin.
		MeshFilter filter = ((MeshFilter) mesh_particelle.GetComponent(typeof(MeshFilter)));
		Mesh mesh = filter.mesh;
		Vector3[] vertici = mesh.vertices;
		Vector3[] newVertices = new Vector3[vertici.Length];
		Vector2[] newUV = new Vector2[vertici.Length];
		// The texture is an 8 by 8 atlas, and each cell spans 0.125. Frames 0 to 7 fill columns 0
		// and 1, from row 3 down to row 0.
		dimex = 0.125f;
		numero = 0;
		n = 0;
		for (; n <= 150; n++)
		{
			if ( !(particella_attiva [ n ] <= 0) )
			{
				posx = particella_x [ n ];
				posy = particella_y [ n ];
				posz = particella_z [ n ];
				pp = n * 4;
				vx = 0;
				vy = 0;
				if ( particella_frame [ n ] == 0 )
				{
					vx = 0;
					vy = 3;
				}
				if ( particella_frame [ n ] == 1 )
				{
					vx = 1;
					vy = 3;
				}
				if ( particella_frame [ n ] == 2 )
				{
					vx = 0;
					vy = 2;
				}
				if ( particella_frame [ n ] == 3 )
				{
					vx = 1;
					vy = 2;
				}
				if ( particella_frame [ n ] == 4 )
				{
					vx = 0;
					vy = 1;
				}
				if ( particella_frame [ n ] == 5 )
				{
					vx = 1;
					vy = 1;
				}
				if ( particella_frame [ n ] == 6 )
				{
					vx = 0;
					vy = 0;
				}
				if ( particella_frame [ n ] == 7 )
				{
					vx = 1;
					vy = 0;
				}
				// Type 1 shifts six columns and type 2 shifts four. For example, type 1 at frame 3
				// gives vx = 7 and vy = 2, so u runs from 0.8775 to 0.9975 and v from 0.2525 to
				// 0.3725.
				if ( particella_tipo [ n ] == 1 )
				{
					vx += 6;
				}
				if ( particella_tipo [ n ] == 2 )
				{
					vx += 4;
				}
				dimer = particella_dime [ n ];
				dimerz = dimer;
				// Each quad lies flat in the XZ plane with half-width dimer. The two corners on
				// the negative-x side drop 0.02 and 0.03 below posy.
				newVertices [ pp ] = new Vector3(dimer + posx, posy, -dimerz + posz);
				newVertices [ pp + 3 ] = new Vector3(dimer + posx, posy, dimerz + posz);
				newVertices [ pp + 2 ] = new Vector3(-dimer + posx, posy - 0.02f, dimerz + posz);
				newVertices [ pp + 1 ] = new Vector3(-dimer + posx, posy - 0.03f, -dimerz + posz);
				// The 0.02 inset on each side keeps sampling inside the cell.
				newUV [ pp ] = new Vector2((vx + 0.98f) * dimex, (vy + 0.02f) * dimex);
				newUV [ pp + 3 ] = new Vector2((vx + 0.98f) * dimex, (vy + 0.98f) * dimex);
				newUV [ pp + 2 ] = new Vector2((vx + 0.02f) * dimex, (vy + 0.98f) * dimex);
				newUV [ pp + 1 ] = new Vector2((vx + 0.02f) * dimex, (vy + 0.02f) * dimex);
				// numero counts the quads written in this call and is capped at 380.
				numero++;
				if ( numero > 380 )
				{
					numero = 380;
				}
			}
		}
		mesh.uv = newUV;
		mesh.vertices = newVertices;
	}
	
	public virtual  void  particelle_coll (int  num  )
	{
		// Emits a single type 1 spark (volte = 0) at the averaged hit point left by the collision
		// code. It flies in a random direction at 1% of the car's speed.
		attiva_particella(1, UnityEngine.Random.Range(-3.14f, 3.14f), 0, punto_intersezione_x, 0.15f, punto_intersezione_z, auto_velo [ num ] * 0.01f, 1f);
	}
	
	public virtual  void  controllo_particelle ()
	{
		posx = txp2 [ 0 ];
		posz = tzp2 [ 0 ];
		if ( !(Mathf.Abs(auto_velo [ 0 ]) < 0.05f) )
		{
			// Wheel points 0 to 3 of car 0. A wheel with in_pista = 0 throws dust. In rain, every
			// wheel on the track throws spray jittered by up to 0.1.
			for ( int ruota = 0; ruota <= 3; ruota++)
			{
				posx = txp2 [ ruota ];
				posz = tzp2 [ ruota ];
				if ( in_pista [ ruota ] == 0 )
				{
					attiva_particella(0, 0f, 0, posx, -0.4f, posz, 0.2f, 1f);
				}
				if ( temporale == 1 && in_pista [ ruota ] == 1 )
				{
					attiva_particella(0, 0f, 0, posx + UnityEngine.Random.Range(-0.1f, 0.1f), -0.4f, posz + UnityEngine.Random.Range(-0.1f, 0.1f), 0.2f, 1f);
				}
			}
		}
		// In rain, every other car from 1 to numero_auto that is faster than 0.1 sprays from all
		// four wheels. Each car has five points in txp2, starting at nk * 5.
		if ( temporale == 1 )
		{
			nk = 1;
			for (; nk <= numero_auto; nk++)
			{
				if ( !(auto_velo [ nk ] <= 0.1f) )
				{
					for ( int ruota = 0; ruota <= 3; ruota++)
					{
						posx = txp2 [ ruota + nk * 5 ];
						posz = tzp2 [ ruota + nk * 5 ];
						attiva_particella(0, 0f, 0, posx, -0.4f, posz, 0.2f, 1f);
					}
				}
			}
		}
	}
	
	public virtual  void  carica_iphone ()
	{
		// PlayerPrefs returns 0, or an empty string, for keys that were never saved. The checks
		// below turn those zeros into usable defaults.
		lingua = UnityEngine.PlayerPrefs.GetInt("lingua");
		volume_disattivo = UnityEngine.PlayerPrefs.GetInt("volume_disattivo");
		effetti_disattivo = UnityEngine.PlayerPrefs.GetInt("effetti_disattivo");
		che_pagina = UnityEngine.PlayerPrefs.GetInt("che_pagina");
		nome_player = UnityEngine.PlayerPrefs.GetString("nome_player");
		ultimo_punteggio = UnityEngine.PlayerPrefs.GetInt("ultimo_punteggio");
		punti = UnityEngine.PlayerPrefs.GetFloat("punti");
		tipo_auto = UnityEngine.PlayerPrefs.GetInt("tipo_auto");
		numero_livello = UnityEngine.PlayerPrefs.GetInt("numero_livello");
		premuto_gara_veloce = UnityEngine.PlayerPrefs.GetInt("premuto_gara_veloce");
		auto_accelerazione = UnityEngine.PlayerPrefs.GetInt("auto_accelerazione");
		aum_pressione_barra = UnityEngine.PlayerPrefs.GetFloat("aum_pressione_barra");
		numero_livello_campionato = UnityEngine.PlayerPrefs.GetInt("numero_livello_campionato");
		attivato_campionato = UnityEngine.PlayerPrefs.GetInt("attivato_campionato");
		pos_campionato = UnityEngine.PlayerPrefs.GetInt("pos_campionato");
		controllo_tipo = UnityEngine.PlayerPrefs.GetInt("controllo_tipo");
		camera_tipo = UnityEngine.PlayerPrefs.GetInt("camera_tipo");
		flip_controllo = UnityEngine.PlayerPrefs.GetInt("flip_controllo");
		tipo_anni = UnityEngine.PlayerPrefs.GetInt("tipo_anni");
		difficolta = UnityEngine.PlayerPrefs.GetInt("difficolta");
		pist_stop_carriera = 0;
		n = 0;
		while ( n <= 59 )
		{
			best_time_save [ n ] = UnityEngine.PlayerPrefs.GetFloat("best_time_save_" + n);
			if ( best_time_save [ n ] == 0 )
			{
				// A missing best time becomes 9999999, so any real lap time beats it.
				best_time_save [ n ] = 9999999;
			}
			n++;
		}
		// numero_livello + tipo_anni * 10 must stay within 0 to 59. For example, era 2 and level 3
		// read slot 23.
		best_time = best_time_save [ numero_livello + tipo_anni * 10 ];
		n = 0;
		for (; n <= 4; n++)
		{
			auto_proprieta [ n ] = UnityEngine.PlayerPrefs.GetFloat("auto_proprieta_" + n);
		}
		// Index 4 gets no default and stays 0 if it was never saved.
		if ( auto_proprieta [ 0 ] == 0 )
		{
			auto_proprieta [ 0 ] = 0.0197f;
		}
		if ( auto_proprieta [ 1 ] == 0 )
		{
			auto_proprieta [ 1 ] = 0.982f;
		}
		if ( auto_proprieta [ 2 ] == 0 )
		{
			auto_proprieta [ 2 ] = 0.9975f;
		}
		if ( auto_proprieta [ 3 ] == 0 )
		{
			auto_proprieta [ 3 ] = 3;
		}
		n = 0;
		for (; n <= 199; n++)
		{
			// These integer arrays are stored as floats and cast back to int when loaded.
			this.sblocco [ n ] = (int) UnityEngine.PlayerPrefs.GetFloat("sblocco_" + n);
		}
		n = 0;
		for (; n <= 99; n++)
		{
			vinto_gara [ n ] = (int) UnityEngine.PlayerPrefs.GetFloat("vinto_gara_" + n);
		}
		n = 0;
		for (; n <= 9; n++)
		{
			codice_sblocco [ n ] = (int) UnityEngine.PlayerPrefs.GetFloat("codice_sblocco_" + n);
		}
		n = 0;
		for (; n <= 499; n++)
		{
			tempo_gara_classifica_rec [ n ] = UnityEngine.PlayerPrefs.GetFloat("tempo_gara_classifica_rec_" + n);
		}
		if ( nome_player == string.Empty )
		{
			nome_player = "Player";
		}
	}
	
	/// <summary>
	/// Career progression after a win: marks the track as won, opens the first still-locked track
	/// and car of the era and, once every track of the era is won, the next era with its first two
	/// tracks and its first car. Each thing opened is queued in codice_sblocco (-1 is an empty
	/// slot) for the unlock screen.
	/// </summary>
	public virtual void controllo_vinto_gara ()
	{
		// Tracks use indices 10 + era * 10 + 0..7, cars use 70 + era * 10 + 0..3, and an era's own
		// flag sits at its era number. vinto_gara uses the same track indices as sblocco.
		vinto_gara [ 10 + tipo_anni * 10 + numero_livello ] = 1;
		for (int q = 0; q <= 9; q++) codice_sblocco [ q ] = -1;
		int coda = 0;
		// The list holds 6 entries: at most one track, one car and the four era entries.
		int[] da_aprire = new int[ 6 ];
		int quanti = 0;
		// Setting t or c to 100 stops each scan at the first locked item. For example, in era 0
		// with tracks 10 to 12 open and 13 locked, entry 13 is queued.
		for (int t = 0; t <= 7; t++) if (sblocco [ 10 + tipo_anni * 10 + t ] == 0) { da_aprire [ quanti++ ] = 10 + tipo_anni * 10 + t; t = 100; }
		for (int c = 0; c <= 3; c++) if (sblocco [ 70 + tipo_anni * 10 + c ] == 0) { da_aprire [ quanti++ ] = 70 + tipo_anni * 10 + c; c = 100; }
		int vinte = 0;
		for (int t = 0; t <= 7; t++) vinte += vinto_gara [ 10 + tipo_anni * 10 + t ];
		if (vinte == 8 && tipo_anni < 4)
		{
			da_aprire [ quanti++ ] = tipo_anni + 1;
			da_aprire [ quanti++ ] = 20 + tipo_anni * 10;
			da_aprire [ quanti++ ] = 21 + tipo_anni * 10;
			da_aprire [ quanti++ ] = 80 + tipo_anni * 10;
		}
		// Entries that are already open are skipped, so coda counts only new unlocks. It stays
		// below 10 because the list holds at most 6.
		for (int q = 0; q < quanti; q++)
		{
			if (sblocco [ da_aprire [ q ] ] == 0)
			{
				sblocco [ da_aprire [ q ] ] = 1;
				codice_sblocco [ coda++ ] = da_aprire [ q ];
				attivato_sblocco = 1;
			}
		}
	}
	
	public virtual  void  salva_iphone ()
	{
		UnityEngine.PlayerPrefs.SetInt("lingua", lingua);
		UnityEngine.PlayerPrefs.SetInt("volume_disattivo", volume_disattivo);
		UnityEngine.PlayerPrefs.SetInt("effetti_disattivo", effetti_disattivo);
		UnityEngine.PlayerPrefs.SetInt("che_pagina", che_pagina);
		UnityEngine.PlayerPrefs.SetString("nome_player", nome_player);
		UnityEngine.PlayerPrefs.SetInt("ultimo_punteggio", ultimo_punteggio);
		UnityEngine.PlayerPrefs.SetFloat("punti", punti);
		UnityEngine.PlayerPrefs.SetInt("tipo_auto", tipo_auto);
		UnityEngine.PlayerPrefs.SetInt("numero_livello", numero_livello);
		UnityEngine.PlayerPrefs.SetInt("auto_accelerazione", auto_accelerazione);
		UnityEngine.PlayerPrefs.SetFloat("aum_pressione_barra", aum_pressione_barra);
		UnityEngine.PlayerPrefs.SetInt("numero_livello_campionato", numero_livello_campionato);
		UnityEngine.PlayerPrefs.SetInt("controllo_tipo", controllo_tipo);
		UnityEngine.PlayerPrefs.SetInt("camera_tipo", camera_tipo);
		UnityEngine.PlayerPrefs.SetInt("flip_controllo", flip_controllo);
		UnityEngine.PlayerPrefs.SetInt("pist_stop_carriera", pist_stop_carriera);
		UnityEngine.PlayerPrefs.SetInt("attivato_campionato", attivato_campionato);
		UnityEngine.PlayerPrefs.SetInt("pos_campionato", pos_campionato);
		n = 0;
		for (; n <= 59; n++)
		{
			UnityEngine.PlayerPrefs.SetFloat("best_time_save_" + n, best_time_save [ n ]);
		}
		n = 0;
		for (; n <= 4; n++)
		{
			UnityEngine.PlayerPrefs.SetFloat("auto_proprieta_" + n, auto_proprieta [ n ]);
		}
		n = 0;
		for (; n <= 199; n++)
		{
			// Integer arrays are written through SetFloat, which matches the GetFloat casts in
			// carica_iphone.
			UnityEngine.PlayerPrefs.SetFloat("sblocco_" + n, this.sblocco [ n ]);
		}
		n = 0;
		for (; n <= 9; n++)
		{
			UnityEngine.PlayerPrefs.SetFloat("codice_sblocco_" + n, codice_sblocco [ n ]);
		}
		n = 0;
		for (; n <= 99; n++)
		{
			UnityEngine.PlayerPrefs.SetFloat("vinto_gara_" + n, vinto_gara [ n ]);
		}
		n = 0;
		for (; n <= 499; n++)
		{
			UnityEngine.PlayerPrefs.SetFloat("tempo_gara_classifica_rec_" + n, tempo_gara_classifica_rec [ n ]);
		}
	}
	
	public virtual  void  aggiorna_auto_3d ()
	{
		n = 0;
		while ( n <= numero_auto )
		{
			// The model sits 0.15 below the car's height. Wheel spin builds up by speed times 150
			// degrees per call, and it is held at 0 while uscita_menu > 0.
			auto_3d [ n ].transform.position = new Vector3(auto_x [ n ], altezza_auto [ n ] - 0.15f, auto_z [ n ]);
			ruota_rz [ n ] = ruota_rz [ n ] + auto_velo [ n ] * 150;
			if ( uscita_menu > 0 )
			{
				ruota_rz [ n ] = 0;
			}
			n++;
		}
		n = 0;
		for (; n <= numero_auto; n++)
		{
			// Yaw is offset by -90 degrees from auto_ry. Pitch and roll scale auto_rz by 56.3 and
			// auto_rx by 28.16.
			auto_3d [ n ].transform.localEulerAngles = new Vector3(auto_rz [ n ] * 56.3f, -90 + auto_ry [ n ], auto_rx [ n ] * 28.16f);
		}
		n = 0;
		while ( n <= numero_auto )
		{
			// Each car has four wheel meshes starting at n * 4. The first two also steer, at 0.65
			// of ruota_ry. The last two only spin.
			ruota_mesh [ 0 + n * 4 ].transform.localEulerAngles = new Vector3(0, ruota_ry [ n ] * 0.65f, -ruota_rz [ n ]);
			ruota_mesh [ 1 + n * 4 ].transform.localEulerAngles = new Vector3(0, ruota_ry [ n ] * 0.65f, -ruota_rz [ n ]);
			ruota_mesh [ 2 + n * 4 ].transform.localEulerAngles = new Vector3(0, 0, -ruota_rz [ n ]);
			ruota_mesh [ 3 + n * 4 ].transform.localEulerAngles = new Vector3(0, 0, -ruota_rz [ n ]);
			// The "idle" clip time is used as the steering-wheel pose. Negative steering maps to 0
			// to 0.25 and positive steering to 0.4 to 0.65. For example, ruota_ry = -40 gives 0.25
			// and ruota_ry = 20 gives 0.525.
			rotazione_volante = 0;
			if ( !(ruota_ry [ n ] >= 0) )
			{
				rotazione_volante = ruota_ry [ n ] / -160f;
				if ( !(rotazione_volante <= 0.25f) )
				{
					rotazione_volante = 0.25f;
				}
			}
			if ( !(ruota_ry [ n ] <= 0) )
			{
				rotazione_volante = ruota_ry [ n ] / 160f;
				if ( !(rotazione_volante <= 0.25f) )
				{
					rotazione_volante = 0.25f;
				}
				rotazione_volante += 0.4f;
			}
			// Steering under 0.1 in size snaps the pose back to 0.
			if ( !(Mathf.Abs(ruota_ry [ n ]) >= 0.1f) )
			{
				rotazione_volante = 0;
			}
			auto_3d [ n ].GetComponent<Animation>()[ "idle" ].time = rotazione_volante;
			n++;
		}
	}
	
	public virtual  void  pre_controllo_intersezione_limiti (int  num  )
	{
		// This broad phase checks every segment from 0 to fine_coll. Segment k has its endpoints
		// at 2k and 2k+1 and its centre at linea_xc[2k]. numero_pre_coll ends at the number of
		// candidates minus one, so -1 means none.
		numero_pre_coll [ num ] = -1;
		n2 = 0;
		while ( n2 <= fine_coll )
		{
			v_int2 = n2 * 2;
			xx = auto_x [ num ] - linea_xc [ n2 * 2 ];
			zz = auto_z [ num ] - linea_zc [ n2 * 2 ];
			// ottimizzazione_distanza_coll is compared with a squared distance. Only segments that
			// are near and not more than 0.12 on the negative side become candidates.
			if ( !(xx * xx + zz * zz >= ottimizzazione_distanza_coll) )
			{
				dist_punto_retta_mnz(auto_x [ num ], auto_z [ num ], linea_x [ n2 * 2 ], linea_z [ n2 * 2 ], linea_x [ n2 * 2 + 1 ], linea_z [ n2 * 2 + 1 ]);
				if ( !(distanza_punto_retta <= -0.12f) )
				{
					numero_pre_coll [ num ] = numero_pre_coll [ num ] + 1;
					v_int = numero_pre_coll [ num ] * 2;
					linea_nxc [ v_int ] = linea_xc [ v_int2 ];
					linea_nzc [ v_int ] = linea_zc [ v_int2 ];
					linea_nx [ v_int ] = linea_x [ v_int2 ];
					linea_nz [ v_int ] = linea_z [ v_int2 ];
					linea_nx [ v_int + 1 ] = linea_x [ v_int2 + 1 ];
					linea_nz [ v_int + 1 ] = linea_z [ v_int2 + 1 ];
					// Stores the array index 2 * n2 of the first endpoint, which the intersection
					// methods use directly. A car's block of 100 entries, used at even offsets,
					// holds up to 50 candidates.
					linea_codice [ v_int + num * 100 ] = n2 * 2;
				}
			}
			n2++;
		}
	}
	
	/// <summary>
	/// Tests each car edge (corner vertice to vertice+1) against every candidate segment and
	/// averages all hit points. ultimo_segmento keeps the last segment hit, and that segment decides
	/// the push direction.
	/// </summary>
	public virtual  void  controllo_intersezione_limiti555 (int  num  )
	{
		x_old = auto_x [ num ];
		z_old = auto_z [ num ];
		punto_intersezione_x = 0;
		punto_intersezione_z = 0;
		media_x = 0;
		media_z = 0;
		inte2 = 0;
		dis = 0;
		n2 = 0;
		float segmento;
		int vertice;
		float ultimo_segmento = 0;
		while ( n2 <= numero_pre_coll [ num ] )
		{
			segmento = linea_codice [ n2 * 2 + num * 100 ];
			n = 0;
			while ( n <= 3 )
			{
				// Car edges run from point num * 5 + n to the next point, so the fifth point, num
				// * 5 + 4, ends the fourth edge.
				vertice = num * 5 + n;
				intersezione_mnz_retta(tx2 [ vertice ], tz2 [ vertice ], tx2 [ vertice + 1 ], tz2 [ vertice + 1 ], linea_x [ (int) segmento ], linea_z [ (int) segmento ], linea_x [ (int) (segmento + 1) ], linea_z [ (int) (segmento + 1) ]);
				if ( inte == 1 )
				{
					inte2 += 1;
					media_x += xi;
					media_z += zi;
					ultimo_segmento = segmento;
				}
				n++;
			}
			n2++;
		}
		if ( !(inte2 <= 0) )
		{
			punto_intersezione_x = media_x / inte2;
			punto_intersezione_z = media_z / inte2;
			particelle_coll(num);
			n2 = (int) ultimo_segmento;
			xx = auto_x [ num ] - punto_intersezione_x;
			zz = auto_z [ num ] - punto_intersezione_z;
			// rad is the direction from the hit point to the car. rad3, from the direction of the
			// hit segment, is the direction the car is pushed. The turn step reads v_float after
			// AngleDifference.
			rad = 1.57f - Mathf.Atan2(xx, zz);
			xx = linea_x [ n2 + 1 ] - linea_x [ n2 ];
			zz = linea_z [ n2 + 1 ] - linea_z [ n2 ];
			rad3 = 3.14f - Mathf.Atan2(xx, zz);
			AngleDifference(rad3 * Mathf.Rad2Deg, rad * Mathf.Rad2Deg);
			px = auto_ry [ num ] * Mathf.Deg2Rad;
			rotazione_y [ num ] = rotazione_y [ num ] + v_float / 80f;
			auto_ry [ num ] = auto_ry [ num ] + rotazione_y [ num ];
			px0 = auto_ry [ num ] * Mathf.Deg2Rad;
			rotateasse(num, px0);
			dist_punto_retta_mnz(auto_x [ num ], auto_z [ num ], linea_x [ n2 ], linea_z [ n2 ], linea_x [ n2 + 1 ], linea_z [ n2 + 1 ]);
			// Finds the most negative signed distance among the four corners. spo is set to 1%
			// more than its size, so the car ends just past the edge.
			float distanza_minima = 1000;
			nkk = 0;
			while ( nkk <= 3 )
			{
				dist_punto_retta_mnz(tx2 [ nkk + num * 5 ], tz2 [ nkk + num * 5 ], linea_x [ n2 ], linea_z [ n2 ], linea_x [ n2 + 1 ], linea_z [ n2 + 1 ]);
				if ( !(distanza_punto_retta >= distanza_minima) )
				{
					distanza_minima = distanza_punto_retta;
				}
				nkk++;
			}
			if ( !(Mathf.Abs(distanza_minima) >= 1000) )
			{
				spo = Mathf.Abs(distanza_minima * 1.01f);
			}
			auto_x [ num ] = auto_x [ num ] + Mathf.Cos(rad3) * spo;
			auto_z [ num ] = auto_z [ num ] + Mathf.Sin(rad3) * spo;
			auto_sx [ num ] = 0;
			// A hit halves the speed.
			auto_velo [ num ] = auto_velo [ num ] * 0.5f;
			if ( effetti_disattivo == 0 )
			{
				if ( num > 0 )
				{
					xx = auto_x [ 0 ] - auto_x [ num ];
					zz = auto_z [ 0 ] - auto_z [ num ];
					dis = Mathf.Sqrt(xx * xx + zz * zz);
					// Other cars get quieter with distance from car 0. For example, dis = 10 and
					// speed 1 give ((1 - 0.286) - 0.1) * 0.25, about 0.154. At 35 units or more,
					// the volume is 0 for positive speeds.
					vol = ((1 - dis / 35) * auto_velo [ num ] - 0.1f) * 0.25f;
					if ( !(vol >= 0) )
					{
						vol = 0;
					}
				}
				else
				{
					vol = auto_velo [ num ] * 0.5f;
				}
				audio_collisione_muro.Play();
				audio_collisione_muro.volume = vol;
			}
		}
	}
	
	public virtual  void  controllo_intersezione_limiti (int  num  )
	{
		x_old = auto_x [ num ];
		z_old = auto_z [ num ];
		punto_intersezione_x = 0;
		punto_intersezione_z = 0;
		media_x = 0;
		media_z = 0;
		inte2 = 0;
		dis = 0;
		n2 = 0;
		float segmento;
		int vertice;
		float ultimo_segmento = 0;
		while ( n2 <= numero_pre_coll [ num ] )
		{
			segmento = linea_codice [ n2 * 2 + num * 100 ];
			n = 0;
			while ( n <= 3 )
			{
				vertice = num * 5 + n;
				intersezione_mnz_retta(tx2 [ vertice ], tz2 [ vertice ], tx2 [ vertice + 1 ], tz2 [ vertice + 1 ], linea_x [ (int) segmento ], linea_z [ (int) segmento ], linea_x [ (int) (segmento + 1) ], linea_z [ (int) (segmento + 1) ]);
				if ( inte == 1 )
				{
					inte2 += 1;
					media_x += xi;
					media_z += zi;
					ultimo_segmento = segmento;
				}
				n++;
			}
			n2++;
		}
		if ( !(inte2 <= 0) )
		{
			punto_intersezione_x = media_x / inte2;
			punto_intersezione_z = media_z / inte2;
			particelle_coll(num);
			n2 = (int) ultimo_segmento;
			xx = auto_x [ num ] - punto_intersezione_x;
			zz = auto_z [ num ] - punto_intersezione_z;
			rad = 1.57f - Mathf.Atan2(xx, zz);
			xx = linea_x [ n2 + 1 ] - linea_x [ n2 ];
			zz = linea_z [ n2 + 1 ] - linea_z [ n2 ];
			rad3 = 3.14f - Mathf.Atan2(xx, zz);
			AngleDifference(rad3 * Mathf.Rad2Deg, rad * Mathf.Rad2Deg);
			// The push grows with speed. For example, a speed of 0.6 gives 0.6 * 0.35 + 0.05 =
			// 0.26 along rad3.
			spo = Mathf.Abs(auto_velo [ num ]) * 0.35f;
			spo += 0.05f;
			auto_x [ num ] = x_old;
			auto_z [ num ] = z_old;
			auto_x [ num ] = auto_x [ num ] + Mathf.Cos(rad3) * spo;
			auto_z [ num ] = auto_z [ num ] + Mathf.Sin(rad3) * spo;
			rotazione_y [ num ] = rotazione_y [ num ] + v_float / -60f;
			// spo is 0 at this point, so spo_dx and spo_dz are cleared.
			spo = 0;
			spo_dx [ num ] = Mathf.Cos(rad3) * spo;
			spo_dz [ num ] = Mathf.Sin(rad3) * spo;
			auto_sx [ num ] = 0;
			auto_velo [ num ] = auto_velo [ num ] * 0.5f;
			if ( effetti_disattivo == 0 )
			{
				if ( num > 0 )
				{
					xx = auto_x [ 0 ] - auto_x [ num ];
					zz = auto_z [ 0 ] - auto_z [ num ];
					dis = Mathf.Sqrt(xx * xx + zz * zz);
					vol = ((1 - dis / 35) * auto_velo [ num ] - 0.1f) * 0.25f;
					if ( !(vol >= 0) )
					{
						vol = 0;
					}
				}
				else
				{
					// Car 0 here uses its full speed as the volume, where
					// controllo_intersezione_limiti555 uses half of it.
					vol = auto_velo [ num ];
				}
				audio_collisione_muro.Play();
				audio_collisione_muro.volume = vol;
			}
		}
	}
	
	public virtual  void  dist_punto_retta_mnz ( float  px  ,   float  py  ,   float  x1  ,   float  y1  ,   float  x2  ,   float  y2  )
	{
		// A segment of zero length falls back to the plain point distance, which is never
		// negative.
		if ( x1 == x2 && y1 == y2 )
		{
			PointToPointDist(px, py, x1, y1);
			distanza_punto_retta = dis_p;
		}
		else
		{
			sx = x2 - x1;
			sy = y2 - y1;
			// q is the projection of the point onto the segment, clamped to 0..1 so the nearest
			// point stays between the endpoints.
			q = ((px - x1) * (x2 - x1) + (py - y1) * (y2 - y1)) / (sx * sx + sy * sy);
			if ( !(q >= 0) )
			{
				q = 0;
			}
			if ( !(q <= 1f) )
			{
				q = 1f;
			}
			PointToPointDist(px, py, (1 - q) * x1 + q * x2, (1 - q) * y1 + q * y2);
			// The sign comes from testing the far endpoint against the line through the point and
			// the first endpoint. For segment (0,0)-(1,0), point (0,1) gives 1 * 1 = 1, so +1.
			// Point (0,-1) gives -1, so -1.
			a2 = py - y1;
			b2 = x1 - px;
			cc22 = px * y1 - py * x1;
			if ( !(a2 * x2 + b2 * y2 + cc22 < 0) )
			{
				distanza_punto_retta = dis_p;
			}
			else
			{
				distanza_punto_retta = -dis_p;
			}
		}
	}
	
	public virtual  void  PointToPointDist ( float  x1  ,   float  y1  ,   float  x2  ,   float  y2  )
	{
		dx2 = x1 - x2;
		dy2 = y1 - y2;
		// dx2, dy2 and the result dis_p are class fields.
		dis_p = Mathf.Sqrt(dx2 * dx2 + dy2 * dy2);
	}
	
	public virtual  void  calcolo_scia ( int  num  )
	{
		// A per-car countdown. Trail points are recorded only while it stays at 0 or above after
		// the decrement.
		attiva_calcolo_scia [ num ] = attiva_calcolo_scia [ num ] - 1;
		if ( attiva_calcolo_scia [ num ] >= 0 )
		{
			aum_scia = 0;
			// Each call ages all 200 trail slots by one. The first slot at 0 or below is taken.
			for ( int slot = 0; slot <= 199; slot++)
			{
				scia_attiva [ slot ] = scia_attiva [ slot ] - 1;
			}
			for ( int slot = 0; slot <= 199; slot++)
			{
				if ( !(scia_attiva [ slot ] > 0) )
				{
					aum_scia = slot;
					slot = 10000;
				}
			}
			// Clamping to 198 keeps aum_scia + 1 inside the 200 slots.
			if ( aum_scia > 198 )
			{
				aum_scia = 198;
			}
			scia_attiva [ aum_scia ] = tempo_max_scia;
			// Each car keeps a ring of 200 samples that wraps from 199 to 0. A sample stores wheel
			// points 0 and 3 of the car.
			aum_scia_auto [ num ] = aum_scia_auto [ num ] + 1;
			if ( !(aum_scia_auto [ num ] <= 199) )
			{
				aum_scia_auto [ num ] = 0;
			}
			v_int = (int) aum_scia_auto [ num ];
			scia_sx [ v_int ] = txp2 [ 0 + num * 5 ];
			scia_sy [ v_int ] = typ2 [ 0 + num * 5 ];
			scia_sz [ v_int ] = tzp2 [ 0 + num * 5 ];
			scia_dx [ v_int ] = txp2 [ 3 + num * 5 ];
			scia_dy [ v_int ] = typ2 [ 3 + num * 5 ];
			scia_dz [ v_int ] = tzp2 [ 3 + num * 5 ];
			scia_tipo [ aum_scia ] = 0;
			// The drawn segment joins the previous sample to this one. At ring index 0 there is no
			// previous sample, so none is written. A squared jump over 10 sets the slot to -1,
			// which ends its life.
			if ( v_int > 0 )
			{
				xx = scia_sx [ v_int ] - scia_sx [ v_int - 1 ];
				zz = scia_sz [ v_int ] - scia_sz [ v_int - 1 ];
				if ( !(xx * xx + zz * zz <= 10) )
				{
					scia_attiva [ aum_scia ] = -1;
				}
				scia_sx0 [ aum_scia ] = scia_sx [ v_int - 1 ];
				scia_sy0 [ aum_scia ] = scia_sy [ v_int - 1 ];
				scia_sz0 [ aum_scia ] = scia_sz [ v_int - 1 ];
				scia_dx0 [ aum_scia ] = scia_dx [ v_int - 1 ];
				scia_dy0 [ aum_scia ] = scia_dy [ v_int - 1 ];
				scia_dz0 [ aum_scia ] = scia_dz [ v_int - 1 ];
				scia_sx1 [ aum_scia ] = scia_sx [ v_int ];
				scia_sy1 [ aum_scia ] = scia_sy [ v_int ];
				scia_sz1 [ aum_scia ] = scia_sz [ v_int ];
				scia_dx1 [ aum_scia ] = scia_dx [ v_int ];
				scia_dy1 [ aum_scia ] = scia_dy [ v_int ];
				scia_dz1 [ aum_scia ] = scia_dz [ v_int ];
			}
			if ( num == 880 )
			{
				scia_sxa [ v_int ] = txp2 [ 1 + num * 5 ];
				scia_sza [ v_int ] = tzp2 [ 1 + num * 5 ];
				scia_dxa [ v_int ] = txp2 [ 2 + num * 5 ];
				scia_dza [ v_int ] = tzp2 [ 2 + num * 5 ];
				if ( v_int > 0 )
				{
					scia_attiva [ aum_scia + 1 ] = tempo_max_scia;
					xx = scia_sxa [ v_int ] - scia_sxa [ v_int - 1 ];
					zz = scia_sza [ v_int ] - scia_sza [ v_int - 1 ];
					float distanza_quadrata = xx * xx + zz * zz;
					if ( distanza_quadrata > 10 || !(distanza_quadrata >= 0.01f) )
					{
						scia_attiva [ aum_scia ] = -1;
					}
					scia_sx0 [ aum_scia + 1 ] = scia_sxa [ v_int - 1 ];
					scia_sz0 [ aum_scia + 1 ] = scia_sza [ v_int - 1 ];
					scia_dx0 [ aum_scia + 1 ] = scia_dxa [ v_int - 1 ];
					scia_dz0 [ aum_scia + 1 ] = scia_dza [ v_int - 1 ];
					scia_sx1 [ aum_scia + 1 ] = scia_sxa [ v_int ];
					scia_sz1 [ aum_scia + 1 ] = scia_sza [ v_int ];
					scia_dx1 [ aum_scia + 1 ] = scia_dxa [ v_int ];
					scia_dz1 [ aum_scia + 1 ] = scia_dza [ v_int ];
				}
			}
		}
	}
}
