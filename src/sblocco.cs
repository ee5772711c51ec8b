/*
 * Shows a screen for the code held in slot 0 of codice_sblocco, then, on a click, moves to the
 * next queued code or back to the menu. Awake allocates the arrays. Start reads the saved prefs,
 * sizes five quad animations from their text asset headers, allocates one shared vertex buffer,
 * fills it, and builds one mesh per object. Update redraws every mesh from its current frame on
 * each tick. The code's range picks a year, track or car panel and material, and for cars the stat
 * bars are shortened by the car's gap from the base values. Every read_data_pre_anim call must
 * come before vertex is allocated and filled by read_anim, and create_static_object must size a
 * mesh before play_object writes to it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class sblocco : UnityEngine.MonoBehaviour {
/// <summary>
/// Current touch positions. The first four slots are reset to -1000 each frame, so an unused slot
/// sits far outside the screen.
/// </summary>
private float[] touch_x;
private float[] touch_y;
/// <summary>
/// Positions from the previous frame, copied from touch_x and touch_y before those are refilled.
/// </summary>
private float[] touch_xo;
private float[] touch_yo;
private float[] tempo_gara_classifica;
private int ultimo_punteggio;
private float punti;
private string nome_player;
private int tipo_auto;
private int numero_livello;
private int numero_livello_campionato;
private int camera_tipo;
private int max_objects;
private int max_vertex;
/// <summary>
/// Last frame index of each animation, read from the fourth line of its text asset. Frames run from
/// 0 to this value inclusive.
/// </summary>
private int[] max_frames_import;
/// <summary>
/// Start index of each animation's slice in vertex, set by read_data_pre_anim to the running total
/// at the time of its call.
/// </summary>
private int[] partenza_array_anim;
/// <summary>
/// Running total of floats needed by all animations read so far. Start allocates vertex with this
/// size.
/// </summary>
private int dimensione_array_anim;
private GameObject[] object_animate;
/// <summary>
/// Highest object index of each animation, so each animation has this value plus one quads.
/// </summary>
private int[] numero_objects;
/// <summary>
/// Current fractional frame of each animation, advanced by its velocity in play_object.
/// </summary>
private float[] frames_anim;
/// <summary>
/// One flat buffer for all animations, ordered by animation, then frame, then object, with
/// max_vertex floats per object as read_anim writes them.
/// </summary>
private float[] vertex;
private float[] pos_object_x;
private float[] pos_object_y;
private float c_red;
private float c_green;
private float c_blu;
private float alpha;
private string level_s;
private TextAsset asset;
private int[] anim_mode;
/// <summary>
/// Token of the last play_anim request for each animation. A call that repeats the token is
/// ignored, so callers pass a fresh aumento_anim.
/// </summary>
private int[] anim_numero;
private int[] anim_mode_start;
private int[] anim_mode_finish;
private int[] anim_layers_start;
private int[] anim_layers_finish;
private float[] anim_mode_velocity;
private float divisore;
private float v_float;
private float v_float2;
private float posx;
private float posy;
private float posz;
private System.IO.StreamReader sr;
private int numero;
private int max_vert;
/// <summary>
/// Integer frame set by play_object and also read by create_static_object. It stays 0 until the
/// first play_object call.
/// </summary>
private int frames;
private int tipo_export;
private int max_layers;
private int n;
private int k;
private int ff;
private int v_int;
private float rif_u0;
private float rif_u1;
private float rif_v0;
private float rif_v1;
private float xx2;
private float yy2;
private float xx3;
private float yy3;
private int xm;
private int ym;
private int inizio;
private float molt_scala;
private AudioClip[] effetti;
/// <summary>
/// Frames left before a click is accepted. Start sets it to 10 and each Update lowers it by one.
/// </summary>
private int premuto_pulsante_tempo;
private int premuto_pulsante;
private int pagina;
private int partenza_anim;
private int lingua;
private int difficolta;
private int che_pagina;
private int volume_disattivo;
private int effetti_disattivo;
private float volume_musica;
private float volume_effetti;
private int[] pulsante_attivo;
private float xx;
private float yy;
private int android_attivo;
private int flip_controllo;
private int controllo_tipo;
private int aumento_anim;
private int auto_iphone;
private float diff_x;
private float spostamento_xm;
private float spostamento_xxm;
private float aum_velocita;
private float aum_pressione_barra;
private int pagina_scroll;
private float aum_velo2;
private float aum_velo3;
private float spostamento;
private float spostamento_scroll;
private float spostamento_scroll_x;
private int tipo_anni;
private int pagina_scroll_old;
private int tempo_carica;
private int risoluzione_x;
private int risoluzione_y;
private float[] click_x;
private float[] click_y;
private float rapporto_risoluzione;
private float spostamento_sx;
private float spostamento_dx;
private int tempo_pressione;
private int tempo_pressione_no;
private int rilascio2;
private int pressione_zona;
private float dx;
private float reg_x;
private float dx2;
private float[] auto_proprieta;
/// <summary>
/// Stats of the car shown. leggi_proprieta_auto fills it only for listed codes, and unlisted codes
/// leave zeros.
/// </summary>
private float[] auto_proprieta_tipo;
/// <summary>
/// Reference stats that the car bars are measured against.
/// </summary>
private float[] auto_proprieta_base;
private int[] a;
/// <summary>
/// Saved codes. Slot 0 is the one shown, slots 1 to 3 are pending and are checked in that order,
/// and any value of -1 or below counts as empty.
/// </summary>
private int[] codice_sblocco;
private int riattiva_sblocco;
public AudioSource musica_source;

	// Use this for initialization
	public virtual void  Start (){				
		// Countdown that Update checks before it accepts a click. It first drops below zero on the
		// eleventh Update.
		premuto_pulsante_tempo = 10;
		android_attivo = 0;
		auto_iphone = 0;
		
		// Must run before anything reads codice_sblocco, because every panel choice and the car
		// stats below depend on slot 0.
		carica_iphone();		
		UnityEngine.Debug.Log("codice_sblocco[0]  " + codice_sblocco[0]);
		
		// Reads slot 0, so it has to follow carica_iphone.
		leggi_proprieta_auto();
		che_pagina = 0;
		
		// Overrides the values set above. With auto_iphone at 1, Update reads touches and does not
		// copy the mouse into slot 0.
		android_attivo = 1;
		auto_iphone = 1;
		
		// This first pass only reads each header to reserve a slice. read_anim must repeat the
		// same num and path so the data lands in the reserved slice.
		read_data_pre_anim(0, "menu/sfondo0");
		read_data_pre_anim(1, "menu/titolo0");	
		// The ranges choose the panel data: below 10 is a year, 10 to 69 is a track and 70 and
		// above is a car.
		if (codice_sblocco[0]<10) read_data_pre_anim(2, "menu/anni0");
		if (codice_sblocco[0]>9 && codice_sblocco[0]<70) read_data_pre_anim(2, "menu/track0");
		if (codice_sblocco[0]>=70) read_data_pre_anim(2, "menu/car0");
		read_data_pre_anim(3, "menu/card" + lingua);
		read_data_pre_anim(4, "menu/fade0");
		
		
		
		// Allocated only after every header pass, so all five slices fit.
		vertex = new float[dimensione_array_anim];
	
		read_anim(0, "menu/sfondo0");
		read_anim(1, "menu/titolo0");	
		if (codice_sblocco[0]<10) read_anim(2, "menu/anni0");
		if (codice_sblocco[0]>9 && codice_sblocco[0]<70) read_anim(2, "menu/track0");
		if (codice_sblocco[0]>=70) read_anim(2, "menu/car0");
		read_anim(3, "menu/card" + lingua);
		read_anim(4, "menu/fade0");
	
		
		// For each object: clone the quad prefab, set its material, build its mesh, then start its
		// animation with a fresh token.
		object_animate[0] = (GameObject)(Instantiate(Resources.Load("quad3", typeof(GameObject))));
		object_animate[0].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/" + "sfondo0", typeof(Material)));		
		create_static_object(0);
		aumento_anim++;
		// Mode 1 loops the background from frame 0. The finish of 980 is clamped to the file's
		// last frame.
		play_anim(0, 1, aumento_anim, 0, 7, 0, 980, 1);		
		// Render queues order the layers: background 2800, panels 3500, and fade 4000, which draws
		// last.
		object_animate[0].GetComponent<Renderer>().sharedMaterial.renderQueue = 2800;
		
		object_animate[1] = (GameObject)(Instantiate(Resources.Load("quad3", typeof(GameObject))));
		object_animate[1].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/" + "titolo0", typeof(Material)));		
		create_static_object(1);
		aumento_anim++;
		play_anim(1, 0, aumento_anim, 0, 7, 0, 0, 1);
		
		object_animate[2] = (GameObject)(Instantiate(Resources.Load("quad3", typeof(GameObject))));
		if (codice_sblocco[0]<10) object_animate[2].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/" + "anni0", typeof(Material)));
		// The track material index is the tens digit counted from 10. For example, code 34 gives
		// (34-10)/10 = 2 and loads track2.
		if (codice_sblocco[0]>=10 && codice_sblocco[0]<70) { v_int = (codice_sblocco[0]-10)/10;
		object_animate[2].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/track" + v_int, typeof(Material)));
		}
		// The car material follows the same rule counted from 70, with a trailing 0. For example,
		// code 93 gives 2 and loads car20.
		if (codice_sblocco[0]>=70) { v_int = (codice_sblocco[0]-70)/10;
		object_animate[2].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/car" + v_int + "0", typeof(Material)));
		}
		create_static_object(2);
		aumento_anim++;
		play_anim(2, 0, aumento_anim, 0, 7, 0, 120, 1);
		object_animate[2].GetComponent<Renderer>().sharedMaterial.renderQueue = 3500;
		
		object_animate[3] = (GameObject)(Instantiate(Resources.Load("quad3", typeof(GameObject))));
		object_animate[3].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/card" + lingua, typeof(Material)));		
		create_static_object(3);
		aumento_anim++;
		play_anim(3, 0, aumento_anim, 0, 7, 0, 120, 1);
		object_animate[3].GetComponent<Renderer>().sharedMaterial.renderQueue = 3500;
		
		object_animate[4] = (GameObject)(Instantiate(Resources.Load("quad3", typeof(GameObject))));
		object_animate[4].GetComponent<Renderer>().sharedMaterial = (Material)(Resources.Load("menu/Materials/" + "fade0", typeof(Material)));		
		create_static_object(4);
		aumento_anim++;
		play_anim(4, 0, aumento_anim, 0, 7, 0, 120, 1);
		object_animate[4].GetComponent<Renderer>().sharedMaterial.renderQueue = 4000;
		
		effetti[0] = (AudioClip)Resources.Load("audio/premuto2", typeof(AudioClip));
		effetti[1] = (AudioClip)Resources.Load("audio/pas_menu", typeof(AudioClip));
		effetti[2] = (AudioClip)Resources.Load("audio/go", typeof(AudioClip));
	}
	
	/// <summary>
	/// Stores the screen size and aspect, and sets spostamento_sx from the aspect's distance from
	/// 4:3. For example, 1920 by 1080 gives (1.778 - 1.333) * -38 ≈ -16.9, and a 4:3 screen gives
	/// 0.
	/// </summary>
	public virtual void  controllo_risoluzione (){
		risoluzione_x = Screen.width;
		risoluzione_y = Screen.height;
		xx = risoluzione_x;
		yy = xx/risoluzione_y;
		spostamento_sx = (yy - 4f/3f) * -38;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Set every frame. A volume_disattivo of 0 plays the music at 0.6, and any other value
		// mutes it.
		musica_source.volume = 0;
		if (volume_disattivo == 0) musica_source.volume = 0.6f;
		controllo_risoluzione();
	
		// Blocks the main thread for 25 ms every frame, so the frame rate stays below about 40 per
		// second.
		System.Threading.Thread.Sleep(25);
		n = 0;
		while (n <= 3) {
			touch_xo[n] = touch_x[n];
			touch_yo[n] = touch_y[n];
			n++;
		}
		n = 0;
		while (n <= 3) {
			touch_x[n] = -1000;
			touch_y[n] = -1000;
			n++;
		}
		n = 0;
		// Touch n fills slot n, and slots without a touch keep -1000.
		while (n < Input.touchCount) {
			Touch t = Input.GetTouch(n);
			touch_x[n] = t.position.x;
			touch_y[n] = t.position.y;
			n++;
		}
	
		xm = (int)Input.mousePosition.x;
		ym = (int)Input.mousePosition.y;
		// Only in mouse mode: the mouse position takes slot 0 and the other three slots are
		// cleared.
		if (auto_iphone == 0) {
			touch_x[0] = xm;
			touch_y[0] = ym;
			n = 1;
			while (n <= 3) {
				touch_x[n] = -1000;
				touch_y[n] = -1000;
				n++;
			}
		}
	
	
		premuto_pulsante_tempo--;
	
		risoluzione_x = Screen.width;
		risoluzione_y = Screen.height;
		xx = risoluzione_x;
		yy = xx/risoluzione_y;
		molt_scala = yy/6;
		if (!(molt_scala <= 0.11f)) {
			molt_scala = 0.11f;
		}
		// The scale applied to all five objects is this fixed value.
		molt_scala = 0.153f;
	
		// Each object is refreshed, then scaled and placed. The z values put the background at the
		// back and the fade at the front.
		play_object(0);
		object_animate[0].transform.localScale = new Vector3(molt_scala, molt_scala, molt_scala);
		object_animate[0].transform.position = new Vector3(0, 0, 0.01f);
		play_object(1);
		object_animate[1].transform.localScale = new Vector3(molt_scala, molt_scala, molt_scala);
		object_animate[1].transform.position = new Vector3(0, 0, 0);
		play_object(2);
		object_animate[2].transform.localScale = new Vector3(molt_scala, molt_scala, molt_scala);
		object_animate[2].transform.position = new Vector3(0, 0, -0.1f);
		play_object(3);
		object_animate[3].transform.localScale = new Vector3(molt_scala, molt_scala, molt_scala);
		object_animate[3].transform.position = new Vector3(0, 0, -0.1f);
		play_object(4);
		object_animate[4].transform.localScale = new Vector3(molt_scala, molt_scala, molt_scala);
		object_animate[4].transform.position = new Vector3(0, 0, -0.2f);
	
		// The nested ifs count a press only after the countdown has dropped below zero.
		if (premuto_pulsante_tempo<0) if (Input.GetMouseButtonDown(0)) {
		
			riattiva_sblocco = 0;
			// Clears the shown code, then promotes the first pending code from slots 1 to 3, and
			// riattiva_sblocco stops later slots once one is taken. For example, slots [34, -1,
			// 72, 85] become [72, -1, -1, 85] and the scene reloads to show 72.
			codice_sblocco[0] = -1;
			if (codice_sblocco[1]>-1) { codice_sblocco[0] = codice_sblocco[1];
			codice_sblocco[1] = -1;
			riattiva_sblocco = 1;
			}
			if (codice_sblocco[2]>-1 && riattiva_sblocco == 0) { codice_sblocco[0] = codice_sblocco[2];
			codice_sblocco[2] = -1;
			riattiva_sblocco = 1;
			}
			if (codice_sblocco[3]>-1 && riattiva_sblocco == 0) { codice_sblocco[0] = codice_sblocco[3];
			codice_sblocco[3] = -1;
			riattiva_sblocco = 1;
			}
			// Saves before loading a scene, so the next Start reads the updated queue.
			salva_iphone();
			
			// If nothing is pending, the menu loads. Otherwise this scene reloads and Start shows
			// the new slot 0.
			if (riattiva_sblocco == 0) Application.LoadLevel("menu");
			else Application.LoadLevel("sblocco");
		}
	}
	
	public virtual void  OnGUI (){
		GUI.color = new Color(1, 0, 0);
	}
	
	// === PLAY ANIMAZIONE IN ARRAY =======================================================
	// 0 animazione avanti, 1 animazione continua, 2 animazione invertita
	public virtual void  play_anim (int num, int tipo, int number, int start_layers, int finish_layers, int start, int finish, float anim_speed){
		// Only a new token restarts the animation. A repeated token leaves a running animation as
		// it is.
		if (anim_numero[num]!=number) { anim_numero[num] = number;
		anim_mode[num] = tipo;
		anim_mode_start[num] = start;
		anim_mode_finish[num] = finish;
		anim_mode_velocity[num] = anim_speed;
		anim_layers_start[num] = start_layers;
		anim_layers_finish[num] = finish_layers;
		// Every restart also resets premuto_pulsante and rilascio2.
		premuto_pulsante = - 1;
		rilascio2 = 0;
	
		// Start and finish are clamped to the last frame, but frames_anim takes the raw start
		// argument.
		if (anim_mode_start[num]>=max_frames_import[num]) anim_mode_start[num] = max_frames_import[num];
		if (anim_mode_finish[num]>=max_frames_import[num]) anim_mode_finish[num] = max_frames_import[num];
	
		frames_anim[num] = start;}
	}
	
	// === LEGGI DATA DELL'ANIMAZIONE-PRE-ANIMAZIONE DAL FILE ============================
	public virtual void  read_data_pre_anim (int num, string path2){
		asset = (TextAsset)Resources.Load(path2, typeof(TextAsset));
		divisore = 100000;
		sr = new System.IO.StreamReader(new System.IO.MemoryStream(asset.bytes));
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		max_frames_import[num] = UnityScript.Lang.UnityBuiltins.parseInt(level_s);
		level_s = sr.ReadLine();
		numero_objects[num] = UnityScript.Lang.UnityBuiltins.parseInt(level_s);
	
		partenza_array_anim[num] = dimensione_array_anim;
		// Reserves (objects+1)*19 floats per frame for frames+1 frames, plus one more frame's
		// worth. For example, 7 and 20 give 8*19*21 + 8*19 = 3192 + 152 = 3344 floats.
		dimensione_array_anim += (numero_objects[num] + 1)*max_vertex*(max_frames_import[num] + 1) + (numero_objects[num] + 1)*max_vertex;
		sr.Close();
	}
	
	// === LEGGI ANIMAZIONE E LAYERS DAL FILE ==============================================
	public virtual void  read_anim (int num, string path2){			
			UnityEngine.Debug.Log((string.Empty + path2));
			asset = (TextAsset)Resources.Load(path2, typeof(TextAsset));
			divisore = 100000;
			sr = new System.IO.StreamReader(new System.IO.MemoryStream(asset.bytes));
			level_s = sr.ReadLine();
			level_s = sr.ReadLine();
			level_s = sr.ReadLine();
			level_s = sr.ReadLine();
			max_frames_import[num] = UnityScript.Lang.UnityBuiltins.parseInt(level_s);
			level_s = sr.ReadLine();
			numero_objects[num] = UnityScript.Lang.UnityBuiltins.parseInt(level_s);
			// A sixth header line is skipped before the frame data starts.
			level_s = sr.ReadLine();
	
								
			divisore = 100000;
			ff = 0;
			// Frames and objects both include their last index. Each object record takes 20 lines:
			// 19 values and one skipped line.
			while (ff <= max_frames_import[num]) {
				n = 0;
				while (n <= numero_objects[num]) {
					// Index of this object's record. For example, with 7 as the highest object,
					// frame 2 and object 3 give 19*3 + 19*8*2 = 361 past the slice start.
					v_int = max_vertex*n + max_vertex*(numero_objects[num] + 1)*ff + partenza_array_anim[num];
					level_s = sr.ReadLine();
					// Values 0 to 3 are the four corner x values, scaled by 1/100000.
					vertex[v_int + 0] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 1] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 2] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 3] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					// Values 4 to 7 are the corner y values, divided by -100000, which flips their
					// sign.
					vertex[v_int + 4] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / -divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 5] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / -divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 6] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / -divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 7] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / -divisore;
					level_s = sr.ReadLine();
					// Values 8 to 15 are scaled like x. play_object uses 8 as alpha, 9 to 11 as
					// red, green and blue, and 12 to 15 as the u and v bounds.
					vertex[v_int + 8] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 9] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 10] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 11] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 12] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 13] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 14] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					vertex[v_int + 15] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s) / divisore;
					level_s = sr.ReadLine();
					// Values 16 to 18 are stored unscaled.
					vertex[v_int + 16] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s);
					level_s = sr.ReadLine();
					vertex[v_int + 17] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s);
					level_s = sr.ReadLine();
					vertex[v_int + 18] = UnityScript.Lang.UnityBuiltins.parseFloat(level_s);
					level_s = sr.ReadLine();
					n++;
				}
				ff++;
			}
			// Reads one line past the last record.
			level_s = sr.ReadLine();
			sr.Close();
	}
	
	// === CREO OGGETTO STATICO =====================================================
	public virtual void  create_static_object (int num){
		// Builds four vertices and two triangles per object. The triangles 0,1,2 and 1,3,2 split
		// each quad along its 1-to-2 diagonal.
		MeshFilter meshFilter = (MeshFilter)object_animate[num].GetComponent(typeof(MeshFilter));
		Mesh mesh = meshFilter.mesh;
		max_vert = (numero_objects[num] + 1)*4;
		mesh.Clear();
		Vector3[] nuovo = new Vector3[max_vert];
		Vector2[] new_uv = new Vector2[max_vert];
		int[] triangles = new int[max_vert*3];
		numero = 0;
		for (int j = 0; j <= numero_objects[num]; j++) {
			// As in play_object, this index adds partenza_array_anim, so it reads this
			// animation's own slice, using the frame left in the shared frames field.
			v_int = j*max_vertex + (numero_objects[num] + 1)*frames*max_vertex + partenza_array_anim[num];
			// When called from Start, frames, posx and posy are still 0, so each quad gets its
			// frame 0 geometry at its file position.
			nuovo[0 + numero*4] = new Vector3(posx + vertex[v_int + 0], posy + vertex[v_int + 4], 0);
			nuovo[1 + numero*4] = new Vector3(posx + vertex[v_int + 1], posy + vertex[v_int + 5], 0);
			nuovo[2 + numero*4] = new Vector3(posx + vertex[v_int + 2], posy + vertex[v_int + 6], 0);
			nuovo[3 + numero*4] = new Vector3(posx + vertex[v_int + 3], posy + vertex[v_int + 7], 0);
			rif_u0 = vertex[v_int + 12];
			rif_u1 = vertex[v_int + 13];
			rif_v0 = vertex[v_int + 14];
			rif_v1 = vertex[v_int + 15];
			// Corner 0 gets (u0,v0), 1 gets (u1,v0), 2 gets (u0,v1) and 3 gets (u1,v1), matching
			// the corner order of the positions.
			new_uv[0 + numero*4] = new Vector2(rif_u0, rif_v0);     
			new_uv[1 + numero*4] = new Vector2(rif_u1, rif_v0);
			new_uv[2 + numero*4] = new Vector2(rif_u0, rif_v1);
			new_uv[3 + numero*4] = new Vector2(rif_u1, rif_v1);
			triangles[0 + numero*6] = 0 + numero*4;
			triangles[1 + numero*6] = 1 + numero*4;
			triangles[2 + numero*6] = 2 + numero*4;
			triangles[3 + numero*6] = 1 + numero*4;
			triangles[4 + numero*6] = 3 + numero*4;
			triangles[5 + numero*6] = 2 + numero*4;
			numero++;
		}
		mesh.vertices = nuovo;
		mesh.uv = new_uv;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
	}
	
	// === PLAY OBJECTS ANIMATION ================================================
	public virtual void  play_object (int num){
		MeshFilter meshFilter = (MeshFilter)object_animate[num].GetComponent(typeof(MeshFilter));
		Mesh mesh = meshFilter.mesh;
		// The output arrays take the mesh's current vertex count, so create_static_object must
		// have built the mesh first.
		Vector3[] vertices = mesh.vertices;
		Vector3[] nuovo = new Vector3[vertices.Length];
		Vector2[] new_uv = new Vector2[vertices.Length];	
		Color[] colors = new Color[vertices.Length];
		frames_anim[num] += anim_mode_velocity[num];
		// The else binds to the inner if. Past the finish, mode 1 wraps to the start and every
		// other mode holds at the finish.
		if (!(frames_anim[num] <= anim_mode_finish[num])) if (anim_mode[num] == 1) {
			frames_anim[num] = anim_mode_start[num];
		}
		else frames_anim[num] = anim_mode_finish[num];
		frames = (int)frames_anim[num];
		// The panel animation always shows frame 20.
		if (num == 2) frames = 20;
		numero = 0;
		posz = 0;
		for (int j = 0; j <= numero_objects[num]; j++) {
			v_int = j*max_vertex + (numero_objects[num] + 1)*frames*max_vertex + partenza_array_anim[num];
			alpha = vertex[v_int + 8];
			// Offsets are reset for each object, so by default an object sits at its file
			// position.
			posx = 0;
			posy = 0;
			dx2 = 0;
			if (num == 2 && codice_sblocco[0]<10) {
				// Year panel: every object is moved 500 to the right, and only the one matching
				// the code comes back, at -82.5 minus 60 per step. For example, code 3 puts object
				// 3 at -202.5, and code 0 brings none back.
				posx = 500;
				posy = 8;
				if (j==1 && codice_sblocco[0]==1) posx = -82.5f;
				if (j==2 && codice_sblocco[0]==2) posx = -142.5f;
				if (j==3 && codice_sblocco[0]==3) posx = -202.5f;
				if (j==4 && codice_sblocco[0]==4) posx = -262.5f;
				if (j==5 && codice_sblocco[0]==5) posx = -322.5f;
			}
			
			if (num == 2 && codice_sblocco[0]>=10 && codice_sblocco[0]<70) {
				posx = 500;
				posy = 6;
				// Track panel: object j comes back for codes 10 to 57 whose last digit is j, at -3
				// - 42j. For example, code 34 puts object 4 at -171.
				if (j==0) if (codice_sblocco[0]==10 || codice_sblocco[0]==20 || codice_sblocco[0]==30 || codice_sblocco[0]==40 || codice_sblocco[0]==50) posx = (-3 - j*42);
				if (j==1) if (codice_sblocco[0]==11 || codice_sblocco[0]==21 || codice_sblocco[0]==31 || codice_sblocco[0]==41 || codice_sblocco[0]==51) posx = (-3 - j*42);
				if (j==2) if (codice_sblocco[0]==12 || codice_sblocco[0]==22 || codice_sblocco[0]==32 || codice_sblocco[0]==42 || codice_sblocco[0]==52) posx = (-3 - j*42);
				if (j==3) if (codice_sblocco[0]==13 || codice_sblocco[0]==23 || codice_sblocco[0]==33 || codice_sblocco[0]==43 || codice_sblocco[0]==53) posx = (-3 - j*42);
				if (j==4) if (codice_sblocco[0]==14 || codice_sblocco[0]==24 || codice_sblocco[0]==34 || codice_sblocco[0]==44 || codice_sblocco[0]==54) posx = (-3 - j*42);
				if (j==5) if (codice_sblocco[0]==15 || codice_sblocco[0]==25 || codice_sblocco[0]==35 || codice_sblocco[0]==45 || codice_sblocco[0]==55) posx = (-3 - j*42);
				if (j==6) if (codice_sblocco[0]==16 || codice_sblocco[0]==26 || codice_sblocco[0]==36 || codice_sblocco[0]==46 || codice_sblocco[0]==56) posx = (-3 - j*42);
				if (j==7) if (codice_sblocco[0]==17 || codice_sblocco[0]==27 || codice_sblocco[0]==37 || codice_sblocco[0]==47 || codice_sblocco[0]==57) posx = (-3 - j*42);
			}
			if (num == 2 && codice_sblocco[0]>=70) {
				posx = 500;
				posy = 7.5f;
				// Car panel: object j comes back for codes from 70 to 113 ending in j, at -5 -
				// 40j. For example, code 102 puts object 2 at -85.
				if (j==0) if (codice_sblocco[0]==70 || codice_sblocco[0]==80 || codice_sblocco[0]==90 || codice_sblocco[0]==100 || codice_sblocco[0]==110) posx = (-5 - j*40);
				if (j==1) if (codice_sblocco[0]==71 || codice_sblocco[0]==81 || codice_sblocco[0]==91 || codice_sblocco[0]==101 || codice_sblocco[0]==111) posx = (-5 - j*40);
				if (j==2) if (codice_sblocco[0]==72 || codice_sblocco[0]==82 || codice_sblocco[0]==92 || codice_sblocco[0]==102 || codice_sblocco[0]==112) posx = (-5 - j*40);
				if (j==3) if (codice_sblocco[0]==73 || codice_sblocco[0]==83 || codice_sblocco[0]==93 || codice_sblocco[0]==103 || codice_sblocco[0]==113) posx = (-5 - j*40);
				// Objects 8 to 10 are shown at -5 for every car code.
				switch (j) {case 8: case 9: case 10:
				posx = -5;
				break;
				}
				// dx2 moves corners 1 and 3 by the gap between the base and car stat times a
				// factor, which shortens the bar. For code 70: (0.0223-0.0205)*-3000 = -5.4,
				// (0.9888-0.982)*-700 = -4.76 and (3.25-3.00)*-13.5 = -3.375. Code 113 matches
				// base stat 0, so object 9 keeps its full length.
				if (j==9) dx2 = (auto_proprieta_base[0] - auto_proprieta_tipo[0])*-3000;
				if (j==8) dx2 = (auto_proprieta_base[1] - auto_proprieta_tipo[1])*-700;
				if (j==10) dx2 = (auto_proprieta_base[3] - auto_proprieta_tipo[3])*-13.5f;
			}
			if (num == 3) {
				// Card: only the entry for the code's range comes back, with 0 for years, 1 for
				// tracks and 2 for cars.
				posx = 500;
				posy = 4;
				if (j==0 && codice_sblocco[0]<10) posx = 0;
				if (j==1 && codice_sblocco[0]>=10 && codice_sblocco[0]<70) posx = -3;
				if (j==2 && codice_sblocco[0]>=70) posx = -5;
			}
			
			// Only corners 1 and 3 get dx2, so each bar keeps its left edge and loses length on
			// its right.
			nuovo[0 + numero*4] = new Vector3(posx + vertex[v_int + 0], posy + vertex[v_int + 4] + dx, 0);
			nuovo[1 + numero*4] = new Vector3(posx + vertex[v_int + 1] + dx2, posy + vertex[v_int + 5] + dx, 0);
			nuovo[2 + numero*4] = new Vector3(posx + vertex[v_int + 2], posy + vertex[v_int + 6] - dx, 0);
			nuovo[3 + numero*4] = new Vector3(posx + vertex[v_int + 3] + dx2, posy + vertex[v_int + 7] - dx, 0);
			rif_u0 = vertex[v_int + 12];
			rif_u1 = vertex[v_int + 13];
			rif_v0 = vertex[v_int + 14];
			rif_v1 = vertex[v_int + 15];
			new_uv[0 + numero*4] = new Vector2(rif_u0, rif_v0);     
			new_uv[1 + numero*4] = new Vector2(rif_u1, rif_v0);
			new_uv[2 + numero*4] = new Vector2(rif_u0, rif_v1);
			new_uv[3 + numero*4] = new Vector2(rif_u1, rif_v1);
			c_red = vertex[v_int + 9];
			c_green = vertex[v_int + 10];
			c_blu = vertex[v_int + 11];
			// All four corners share the record's color, with value 8 as alpha.
			colors[0 + numero*4] = new Color(c_red, c_green, c_blu, alpha);
			colors[1 + numero*4] = new Color(c_red, c_green, c_blu, alpha);
			colors[2 + numero*4] = new Color(c_red, c_green, c_blu, alpha);
			colors[3 + numero*4] = new Color(c_red, c_green, c_blu, alpha);
			new_uv[0 + numero*4] = new Vector2(rif_u0, rif_v0);     
			new_uv[1 + numero*4] = new Vector2(rif_u1, rif_v0);
			new_uv[2 + numero*4] = new Vector2(rif_u0, rif_v1);
			new_uv[3 + numero*4] = new Vector2(rif_u1, rif_v1);
			numero++;
		}
		mesh.vertices = nuovo;
		mesh.uv = new_uv;
		// The triangles stay as create_static_object set them. Only positions, uv and colors
		// change.
		mesh.colors = colors;
	}
	
	// Carica i dati nell'iphone
	public virtual void  carica_iphone (){
		// Missing keys read as 0, so with no saved codes slot 0 is 0 and the year panel shows with
		// no object brought back.
		lingua =  PlayerPrefs.GetInt("lingua");
		volume_disattivo =  PlayerPrefs.GetInt("volume_disattivo");
		effetti_disattivo =  PlayerPrefs.GetInt("effetti_disattivo");
		n = 0;
		while (n <= 9) {
			// Codes are stored as floats and truncated back to int. salva_iphone writes them the
			// same way.
			codice_sblocco[n] = (int)PlayerPrefs.GetFloat("codice_sblocco_" + n);
			n++;
		}
	}
	
	// Salva i dati nell'iphone
	public virtual void  salva_iphone (){
		// Also stores che_pagina as 1 under its own key.
		che_pagina = 1;
		PlayerPrefs.SetInt("che_pagina", che_pagina);
		n = 0;
		while (n <= 9) {
			PlayerPrefs.SetFloat("codice_sblocco_" + n, codice_sblocco[n]);
			n++;
		}
	}
	
	// === Proprieta Auto ================================
	
	// 0 vel, 1 ster, 2 mot, 3 amm
	
	public virtual void  leggi_proprieta_auto (){
		
		// Each car value below is at most its base, so every gap is zero or positive and dx2 never
		// lengthens a bar.
		auto_proprieta_base[0] = 0.0223f;
		auto_proprieta_base[1] = 0.9888f;
		auto_proprieta_base[2] = 0.996f;
		auto_proprieta_base[3] = 3.25f;
		
		// manta blue
		if (codice_sblocco[0]==70) {
			auto_proprieta_tipo[0] = 0.0205f;
			auto_proprieta_tipo[1] = 0.9820f;
			auto_proprieta_tipo[2] = 0.990f;
			auto_proprieta_tipo[3] = 3.00f;
		}
		// manta red
		if (codice_sblocco[0]==71) {
			auto_proprieta_tipo[0] = 0.0206f;
			auto_proprieta_tipo[1] = 0.983f;
			auto_proprieta_tipo[2] = 0.991f;
			auto_proprieta_tipo[3] = 3.00f;
		}
		// manta pink
		if (codice_sblocco[0]==72) {
			auto_proprieta_tipo[0] = 0.0207f;
			auto_proprieta_tipo[1] = 0.9840f;
			auto_proprieta_tipo[2] = 0.992f;
			auto_proprieta_tipo[3] = 3.05f;
		}
		// manta white
		if (codice_sblocco[0]==73) {
			auto_proprieta_tipo[0] = 0.0208f;
			auto_proprieta_tipo[1] = 0.983f;
			auto_proprieta_tipo[2] = 0.991f;
			auto_proprieta_tipo[3] = 3.07f;
		}
		
		// starter 2001 blue
		if (codice_sblocco[0]==80) {
			auto_proprieta_tipo[0] = 0.0210f;
			auto_proprieta_tipo[1] = 0.9830f;
			auto_proprieta_tipo[2] = 0.990f;
			auto_proprieta_tipo[3] = 3.10f;
		}
		// starter 2001 purple
		if (codice_sblocco[0]==81) {
			auto_proprieta_tipo[0] = 0.0211f;
			auto_proprieta_tipo[1] = 0.9830f;
			auto_proprieta_tipo[2] = 0.991f;
			auto_proprieta_tipo[3] = 3.08f;
		}
		// starter 2001	yellow
		if (codice_sblocco[0]==82) {
			auto_proprieta_tipo[0] = 0.0211f;
			auto_proprieta_tipo[1] = 0.9850f;
			auto_proprieta_tipo[2] = 0.992f;
			auto_proprieta_tipo[3] = 3.10f;
		}
		// starter 2001	orange
		if (codice_sblocco[0]==83) {
			auto_proprieta_tipo[0] = 0.0212f;
			auto_proprieta_tipo[1] = 0.9840f;
			auto_proprieta_tipo[2] = 0.993f;
			auto_proprieta_tipo[3] = 3.13f;
		}
		
		// capricio 2002 black
		if (codice_sblocco[0]==90) {
			auto_proprieta_tipo[0] = 0.0212f;
			auto_proprieta_tipo[1] = 0.9830f;
			auto_proprieta_tipo[2] = 0.990f;
			auto_proprieta_tipo[3] = 3.10f;
		}
		// capricio 2002 green
		if (codice_sblocco[0]==91) {
			auto_proprieta_tipo[0] = 0.0213f;
			auto_proprieta_tipo[1] = 0.9840f;
			auto_proprieta_tipo[2] = 0.991f;
			auto_proprieta_tipo[3] = 3.08f;
		}
		// capricio 2002 white
		if (codice_sblocco[0]==92) {
			auto_proprieta_tipo[0] = 0.02140f;
			auto_proprieta_tipo[1] = 0.9850f;
			auto_proprieta_tipo[2] = 0.992f;
			auto_proprieta_tipo[3] = 3.10f;
		}
		// capricio 2002 red
		if (codice_sblocco[0]==93) {
			auto_proprieta_tipo[0] = 0.0215f;
			auto_proprieta_tipo[1] = 0.9840f;
			auto_proprieta_tipo[2] = 0.993f;
			auto_proprieta_tipo[3] = 3.13f;
		}
		
		// vector 2003 black
		if (codice_sblocco[0]==100) {
			auto_proprieta_tipo[0] = 0.0216f;
			auto_proprieta_tipo[1] = 0.9860f;
			auto_proprieta_tipo[2] = 0.992f;
			auto_proprieta_tipo[3] = 3.15f;
		}
		// vector 2003 purple
		if (codice_sblocco[0]==101) {
			auto_proprieta_tipo[0] = 0.0217f;
			auto_proprieta_tipo[1] = 0.9870f;
			auto_proprieta_tipo[2] = 0.993f;
			auto_proprieta_tipo[3] = 3.14f;
		}
		// vector 2003 yellow
		if (codice_sblocco[0]==102) {
			auto_proprieta_tipo[0] = 0.0218f;
			auto_proprieta_tipo[1] = 0.9860f;
			auto_proprieta_tipo[2] = 0.993f;
			auto_proprieta_tipo[3] = 3.16f;
		}
		// vector 2003 orange
		if (codice_sblocco[0]==103) {
			auto_proprieta_tipo[0] = 0.0219f;
			auto_proprieta_tipo[1] = 0.9870f;
			auto_proprieta_tipo[2] = 0.994f;
			auto_proprieta_tipo[3] = 3.18f;
		}
		
		// alpha 2003 black
		if (codice_sblocco[0]==110) {
			auto_proprieta_tipo[0] = 0.0220f;
			auto_proprieta_tipo[1] = 0.9870f;
			auto_proprieta_tipo[2] = 0.992f;
			auto_proprieta_tipo[3] = 3.18f;
		}
		// alpha 2003 purple
		if (codice_sblocco[0]==111) {
			auto_proprieta_tipo[0] = 0.0221f;
			auto_proprieta_tipo[1] = 0.988f;
			auto_proprieta_tipo[2] = 0.993f;
			auto_proprieta_tipo[3] = 3.21f;
		}
		// alpha 2003 yellow
		if (codice_sblocco[0]==112) {
			auto_proprieta_tipo[0] = 0.0222f;
			auto_proprieta_tipo[1] = 0.9885f;
			auto_proprieta_tipo[2] = 0.993f;
			auto_proprieta_tipo[3] = 3.20f;
		}
		// alpha 2003 orange
		if (codice_sblocco[0]==113) {
			auto_proprieta_tipo[0] = 0.0223f;
			auto_proprieta_tipo[1] = 0.9887f;
			auto_proprieta_tipo[2] = 0.994f;
			auto_proprieta_tipo[3] = 3.23f;
		}
		
	}
	
	/// <summary>
	/// Main allocates every array and must run before Start: Awake calls it.
	/// </summary>
	public virtual void  Main (){
		touch_x = new float[15];
		touch_y = new float[15];
		touch_xo = new float[15];
		touch_yo = new float[15];
		tempo_gara_classifica = new float[250];
		max_objects = 20;
		// Each quad record holds 19 values, the count read_anim stores.
		max_vertex = 19;
		max_frames_import = new int[max_objects];
		partenza_array_anim = new int[max_objects];
		object_animate = new GameObject[max_objects];
		numero_objects = new int[max_objects];
		frames_anim = new float[max_objects];
		pos_object_x = new float[max_objects];
		pos_object_y = new float[max_objects];
		anim_mode = new int[max_objects];
		anim_numero = new int[max_objects];
		anim_mode_start = new int[max_objects];
		anim_mode_finish = new int[max_objects];
		anim_layers_start = new int[max_objects];
		anim_layers_finish = new int[max_objects];
		anim_mode_velocity = new float[max_objects];
		effetti = new AudioClip[20];
		pulsante_attivo = new int[152];
		click_x = new float[30];
		click_y = new float[30];
		auto_proprieta = new float[6];
		auto_proprieta_tipo = new float[60];
		auto_proprieta_base = new float[6];
		a = new int[200];
		// Ten slots, matching the 0-to-9 loops in carica_iphone and salva_iphone.
		codice_sblocco = new int[10];
	}
	
	void Awake (){
		Main();
	}
}
