/*
 * Runs a championship-selection menu scene in Unity. Awake allocates the arrays. Start loads saved
 * state from PlayerPrefs, reads two text-encoded quad animations into one shared flat vertex
 * buffer and builds a mesh for each. Each Update polls touch or mouse input, slides the page
 * strip, raycasts the first touch, and lets play_object redraw each mesh while recording the quad
 * under the touch. controllo_pressione then turns that hit into a held-frames count in rilascio2,
 * which Update uses to start a race, leave, change difficulty or call acquisto. read_data_pre_anim
 * must run for every object before vertex is allocated and before read_anim, because it sets each
 * object's offset and the total buffer size.
 */
using System.Threading;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class campionato : MonoBehaviour
{
	/// <summary>
	/// Current-frame screen positions of up to four touches; -1000 marks an empty slot, so tests
	/// like touch_x[0]&gt;0 mean "touching".
	/// </summary>
	float[] touch_x;
	float[] touch_y;
	/// <summary>
	/// Previous frame's touch positions, copied at the start of Update, used to measure drag speed
	/// and to detect a fresh press (old &lt;0, new &gt;0).
	/// </summary>
	float[] touch_xo;
	float[] touch_yo;
	
	// classifiche
	float[] tempo_gara_classifica;

	// per network
	int ultimo_punteggio;
	float punti;
	string nome_player;

	
	// livelli
	int tipo_auto;
	int numero_livello;
	int numero_livello_campionato;
	
	int camera_tipo; // default
	
	// matrice
	int max_objects;
	/// <summary>
	/// Floats stored per quad per frame: x of 4 corners (0-3), y of 4 corners (4-7), alpha (8), rgb
	/// (9-11), uv bounds (12-15) and three position values (16-18).
	/// </summary>
	int max_vertex;
	int[] max_frames_import;
	/// <summary>
	/// Index in vertex where each object's block begins, set by read_data_pre_anim from the running
	/// total.
	/// </summary>
	int[] partenza_array_anim;
	/// <summary>
	/// Running total of floats needed by all objects pre-read so far; becomes the length of vertex.
	/// </summary>
	int dimensione_array_anim;
	GameObject[] object_animate;
	/// <summary>
	/// Highest quad index of each object, not a count: loops run i &lt;= numero_objects, so an
	/// object has numero_objects+1 quads.
	/// </summary>
	int[] numero_objects;
	/// <summary>
	/// Fractional frame position per object; play_object adds anim_mode_velocity each call and
	/// truncates it to pick the frame.
	/// </summary>
	float[] frames_anim;
	/// <summary>
	/// Flat buffer indexed as start + frame*(quads)*19 + quad*19 + field, with quads =
	/// numero_objects+1.
	/// </summary>
	float[] vertex;
	float[] pos_object_x;
	float[] pos_object_y;
	float c_red;
	float c_green;
	float c_blu;
	float alpha;

	// anim
	string level_s;
	TextAsset asset;
	/// <summary>
	/// Playback mode per object: 1 wraps back to anim_mode_start after the finish frame, any other
	/// value holds on the finish frame.
	/// </summary>
	int[] anim_mode;
	/// <summary>
	/// Id of the last accepted play_anim request; a call with the same id is ignored, which is why
	/// callers bump aumento_anim first.
	/// </summary>
	int[] anim_numero;
	int[] anim_mode_start;
	int[] anim_mode_finish;
	int[] anim_layers_start;
	int[] anim_layers_finish;
	float[] anim_mode_velocity;
	/// <summary>
	/// Fixed-point scale: file values are integers to be divided by 100000 (for example 12500
	/// becomes 0.125).
	/// </summary>
	float divisore;
	float v_float;
	float v_float2;
	float posx;
	float posy;
	float posz;
	StreamReader sr;
	int numero;
	int max_vert;
	int frames;
	int tipo_export;
	int max_layers;
	int n;
	int k;
	int ff;
	int v_int;
	float rif_u0;
	float rif_u1;
	float rif_v0;
	float rif_v1;
	float xx2;
	float yy2;
	float xx3;
	float yy3;
	int xm;
	int ym;
	int inizio;
	/// <summary>
	/// World scale shared by the meshes and by the hit test in play_object, so both must use the
	/// same value.
	/// </summary>
	float molt_scala;

	// per tocco risoluzione
	AudioClip[] effetti;
	/// <summary>
	/// Countdown reset to 8 whenever play_object finds a hit and lowered by one each Update;
	/// controllo_pressione drops releases when it is below 5.
	/// </summary>
	int premuto_pulsante_tempo;
	/// <summary>
	/// Quad index last found under the touch, or -1 for none.
	/// </summary>
	int premuto_pulsante;
	int pagina;
	int partenza_anim;
	int lingua; // 0 ita 1 eng
	int difficolta; // 0 facile 1 normale 2 difficile 3 molto difficile
	int che_pagina; // 0 menu 1 carriera 2 gara veloce 3 time attack 4 campionato
	int volume_disattivo;
	int effetti_disattivo;
	float volume_musica; // 0 1
	float volume_effetti; // 0 1
	/// <summary>
	/// Indexed by quad index in play_object; Update clears entries 0 to 100 each frame before the
	/// page turns its buttons back on.
	/// </summary>
	int[] pulsante_attivo; // gestire zone di tocco che sono attivate o disattivate
	float xx;
	float yy;
	int android_attivo;
	int flip_controllo;
	int controllo_tipo;
	int aumento_anim;
	int auto_iphone; // 1 iphone --- 0 pc
	float diff_x;
	/// <summary>
	/// Horizontal offset of the page strip in mesh units; page p rests at -60*p (for example page 3
	/// at -180).
	/// </summary>
	float spostamento_xm;
	float spostamento_xxm;
	float aum_velocita;
	float aum_pressione_barra;
	/// <summary>
	/// Target page of the strip; clamped to 0..4 on page 0.
	/// </summary>
	int pagina_scroll;
	/// <summary>
	/// Last drag speed above 1 (rightward) while the finger was down, used as a fling on release;
	/// aum_velo3 keeps the leftward counterpart below -1.
	/// </summary>
	float aum_velo2;
	float aum_velo3;
	/// <summary>
	/// Scroll state: 0 idle, -1 moving spostamento_xm up toward the target, 1 moving it down.
	/// </summary>
	float spostamento;
	/// <summary>
	/// Page width; set to 60 every Update.
	/// </summary>
	float spostamento_scroll;
	float spostamento_scroll_x;
	/// <summary>
	/// Selected championship; chooses the start page, the rows of leggi_proprieta_auto and
	/// pos_campionato.
	/// </summary>
	int tipo_anni;
	int pagina_scroll_old;
	int tempo_carica;
	int risoluzione_x;
	int risoluzione_y;
	float[] click_x;
	float[] click_y;
	float rapporto_risoluzione;
	/// <summary>
	/// Aspect-ratio offset: 0 at 4:3, negative on wider screens; see controllo_risoluzione.
	/// </summary>
	float spostamento_sx;
	float spostamento_dx;
	/// <summary>
	/// Frames the touch has stayed on a button; becomes rilascio2 on release.
	/// </summary>
	int tempo_pressione;
	/// <summary>
	/// Frames with no hit; a release is only processed once this passes 2, and it is set to -5
	/// afterwards as a cooldown.
	/// </summary>
	int tempo_pressione_no;
	/// <summary>
	/// Held-frame count of the last release; Update actions require it above 0, and championship
	/// tiles also require it below 8.
	/// </summary>
	int rilascio2;
	int pressione_zona;
	float dx;
	/// <summary>
	/// Screen x where the current touch began; moving more than 10 px away cancels the hold.
	/// </summary>
	float reg_x;
	float dx2;
	
	/// <summary>
	/// Five saved values (0-4), loaded and saved under auto_proprieta_n.
	/// </summary>
	float[] auto_proprieta;
	/// <summary>
	/// Four values per car at a stride of 5 (0-3, 5-8, 10-13, 15-18), filled by
	/// leggi_proprieta_auto.
	/// </summary>
	float[] auto_proprieta_tipo;
	float[] auto_proprieta_base;
	
	/// <summary>
	/// Unlock flags 0..199, stored in PlayerPrefs as floats and cast back to int on load.
	/// </summary>
	int[] sblocco;
	/// <summary>
	/// Flags 10..14 decide whether object 1's quads 11..15 stay visible.
	/// </summary>
	int[] codice_sblocco;
	int[] vinto_gara;
	int premuto_gara_veloce;
	int percentuale_1;
	int percentuale_2;
	int percentuale_3;
	int percentuale_4;
	int percentuale_5;
	int percentuale_6;
	int percentuale_7;
	int percentuale_8;
	int percentuale_9;
	
	// gamecenter
	int taltevel_gamecenter_attivato;
	int acquisto_full;
	/// <summary>
	/// Cooldown decremented every Update; acquisto only acts when it has gone negative.
	/// </summary>
	int tempo_pressione_acquisto;
	
	public Font f;
	
	// libero
	int fase_inserimento_nome;
	string ss2;
	int pist_stop_carriera;
	/// <summary>
	/// Unlocked championship count 0..5, recomputed every Update from sblocco.
	/// </summary>
	int sblocco_campionato;
	int attivato_campionato;
	/// <summary>
	/// Set to tipo_anni*10 when a championship starts from a tile; quad 21 hides while it equals
	/// tipo_anni*10.
	/// </summary>
	int pos_campionato;
	
	int che_tipo_pagina;
	
	public AudioSource musica_source;
	
	
	/// <summary>
	/// Calls Main from Awake so every array exists before Start and Update run.
	/// </summary>
	public void Awake ()
	{
		Main();
	}
	
	/// <summary>
	/// Allocates the fixed-size arrays; those sized by max_objects are indexed by animation object
	/// slot (0 background, 1 page here).
	/// </summary>
	public virtual void Main ()
	{
		touch_x = new float[15];
		touch_y = new float[15];
		touch_xo = new float[15];
		touch_yo = new float[15];
		tempo_gara_classifica = new float[250];
		max_objects = 5;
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
		this.sblocco = new int[200];
		codice_sblocco = new int[20];
		vinto_gara = new int[100];
	}
	
	public void Start ()
	{		
		controllo_risoluzione();
		// Must run before the resource loads below, because lingua picks the language variant of
		// the page file and tipo_anni sets the start page.
		carica_iphone();
		
		acquisto_full = PlayerPrefs.GetInt("acquisto_full");
		
		// A full purchase marks all 200 flags unlocked in memory, overriding what was loaded; they
		// reach PlayerPrefs only when salva_iphone runs.
		if (acquisto_full>0){
			n = 0;
			while (n <= 199){
				this.sblocco[n] = 1;
				n++;
			}
		}
				
		che_pagina = 0;
		android_attivo = 1;
		
		
		auto_iphone = 1;
		// Both pre-reads must come before the allocation so dimensione_array_anim covers both
		// objects and object 1's offset follows object 0's block.
		read_data_pre_anim(0, "menu/sfondo0");
		read_data_pre_anim(1, "menu/campionato" + lingua);
		vertex=new float[dimensione_array_anim];
		read_anim(0, "menu/sfondo0");
		read_anim(1, "menu/campionato" + lingua);
		
		// The quad3 prefab must carry a MeshFilter and Renderer; create_static_object then
		// replaces its mesh with one quad per file entry.
		object_animate[0] = (GameObject) Instantiate(Resources.Load("quad3", typeof (GameObject)));
		object_animate[0].GetComponent<Renderer>().material = (Material)(Resources.Load("menu/Materials/sfondo0", typeof(Material)));
		// Builds the mesh from the frames field, which is still 0 here, so the first geometry is
		// frame 0.
		create_static_object(0);
		aumento_anim++;
		// Looping playback of frames 0..980; play_anim clamps 980 down to the frame count read
		// from the file.
		play_anim(0, 1, aumento_anim, 0, 7, 0, 980, 1);
		
		// Queue 2800 is below the default transparent queue 3000, so the background draws before
		// transparent geometry in the higher queue.
		object_animate[0].GetComponent<Renderer>().material.renderQueue = 2800;

		object_animate[1] = (GameObject) Instantiate(Resources.Load("quad3", typeof (GameObject)));
		object_animate[1].GetComponent<Renderer>().material = (Material)(Resources.Load("menu/Materials/campionato" + lingua, typeof(Material)));
		create_static_object(1);
		aumento_anim++;
		play_anim(1, 1, aumento_anim, 0, 7, 0, 0, 1);

		effetti[0] = (AudioClip)Resources.Load("audio/premuto2", typeof (AudioClip));
		effetti[1] = (AudioClip)Resources.Load("audio/pas_menu", typeof (AudioClip));
		effetti[2] = (AudioClip)Resources.Load("audio/premuto2", typeof (AudioClip));
				
		aumento_anim++;
		// A new id replaces the looping request made for object 1 above, so the page plays frames
		// 0..20 once and holds on the last frame.
		play_anim(1, 0, aumento_anim, 0, 7, 0, 20, 1);
		
		premuto_pulsante = -1;
		
		// Starts 20 units right of page tipo_anni with spostamento=1, so the strip slides in: for
		// tipo_anni=2, xm goes -100, -107.2, -114.4, then snaps to -120.
		pagina_scroll = tipo_anni;
		spostamento = 1;
		spostamento_xm = -60 * tipo_anni + 20;
	}
	
	/// <summary>
	/// Computes the aspect ratio and its offset from 4:3: at 1920x1080, yy=1.7778 and
	/// spostamento_sx = 0.4444 * -38 = -16.89.
	/// </summary>
	public virtual void controllo_risoluzione ()
	{
		risoluzione_x = Screen.width;
		risoluzione_y = Screen.height;
		xx = risoluzione_x;
		yy = (xx / risoluzione_y);
		spostamento_sx = (yy - 1.3333334f) * -38;
	}
	
	/// <summary>
	/// Per-frame driver; the order of input, scrolling, raycast, controllo_pressione and
	/// play_object decides which frame's hit each step sees.
	/// </summary>
	public void Update ()
	{
		musica_source.volume = 0;
		if (volume_disattivo==0) musica_source.volume = 0.6f;
		che_tipo_pagina = 8;
		// Stores the page type on every frame so other scenes can read it.
		PlayerPrefs.SetInt("che_tipo_pagina", che_tipo_pagina);
		tempo_pressione_acquisto--;
				
		attivato_campionato = 1;
		
		// Each row needs all eight flags; a later complete row overrides an earlier one, so rows
		// 10-17 and 30-37 complete with 20-27 incomplete give 3.
		sblocco_campionato = 0;
		if (this.sblocco[10] == 1 && this.sblocco[11] == 1 && this.sblocco[12] == 1 && this.sblocco[13] == 1 && this.sblocco[14] == 1 && this.sblocco[15] == 1 && this.sblocco[16] == 1 && this.sblocco[17] == 1) sblocco_campionato = 1;
		if (this.sblocco[20] == 1 && this.sblocco[21] == 1 && this.sblocco[22] == 1 && this.sblocco[23] == 1 && this.sblocco[24] == 1 && this.sblocco[25] == 1 && this.sblocco[26] == 1 && this.sblocco[27] == 1) sblocco_campionato = 2;
		if (this.sblocco[30] == 1 && this.sblocco[31] == 1 && this.sblocco[32] == 1 && this.sblocco[33] == 1 && this.sblocco[34] == 1 && this.sblocco[35] == 1 && this.sblocco[36] == 1 && this.sblocco[37] == 1) sblocco_campionato = 3;
		if (this.sblocco[40] == 1 && this.sblocco[41] == 1 && this.sblocco[42] == 1 && this.sblocco[43] == 1 && this.sblocco[44] == 1 && this.sblocco[45] == 1 && this.sblocco[46] == 1 && this.sblocco[47] == 1) sblocco_campionato = 4;
		if (this.sblocco[50] == 1 && this.sblocco[51] == 1 && this.sblocco[52] == 1 && this.sblocco[53] == 1 && this.sblocco[54] == 1 && this.sblocco[55] == 1 && this.sblocco[56] == 1 && this.sblocco[57] == 1) sblocco_campionato = 5;
		
		controllo_risoluzione();
		// Blocks the main thread for 25 ms every frame, so frame-counted timers here (8-frame hit
		// window, 20-frame purchase cooldown) last at least 25 ms per tick.
		Thread.Sleep(25);
		
		
		////////////////////////////////////////////////////////////////////////////////////
		// tocchi
		////////////////////////////////////////////////////////////////////////////////////
		n = 0;
		// Keep last frame's positions before overwriting, for drag speed and press-start
		// detection.
		while (n <= 3){
			touch_xo[n] = touch_x[n];
			touch_yo[n] = touch_y[n];
			n++;
		}
		
		n = 0;
		while (n <= 3){
			touch_x[n] = -1000;
			touch_y[n] = -1000;
			n++;
		}
		n = 0;
		// Fills slots in Input order; slots with no touch keep the -1000 set just above.
		while (n < Input.touchCount){
			Touch tempo = Input.GetTouch(n);
			touch_x[n] = tempo.position.x;
			touch_y[n] = tempo.position.y;
			n++;
		}
		
		xm = (int) Input.mousePosition.x;
		ym = (int) Input.mousePosition.y;
		
		// On desktop the mouse always fills slot 0, so the raycast runs every frame and a click is
		// recognized through GetMouseButtonDown in controllo_pressione.
		if (auto_iphone==0){
			touch_x[0] = xm;
			touch_y[0] = ym;
			n = 1;
			while (n <= 3){
				touch_x[n] = -1000;
				touch_y[n] = -1000;
				n++;
			}
		}
		////////////////////////////////////////////////////////////////////////////////////
		
				
		////////////////////////////////////////////////////////////////////////////////////
		// scroller pagine
		////////////////////////////////////////////////////////////////////////////////////
		if (spostamento==0){
			if (auto_iphone==0){
				pagina_scroll_old = pagina_scroll;
				if (che_pagina == 0){
					// The "right" and "left" buttons must exist in the Input settings; past page 4
					// the move is cancelled so no slide starts.
					if (Input.GetButtonDown("right") || Input.GetAxis("Mouse ScrollWheel")>0){
						spostamento = 1;
						pagina_scroll++;
						v_int = 4;
						if (pagina_scroll>v_int){
							pagina_scroll = v_int;
							spostamento = 0;
						}
					}
					if (Input.GetButtonDown("left") || Input.GetAxis("Mouse ScrollWheel")<0){
						pagina_scroll--;
						spostamento = -1;
						if (pagina_scroll<0) pagina_scroll = 0;
					}
					// The slide sound plays only when the page actually changed.
					if (spostamento!=0 && pagina_scroll_old != pagina_scroll){
						if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[1]);
					}
				}
			}
			
			if (auto_iphone==1){
				// While dragging, the strip follows the finger: a 30 px move to the right gives
				// aum_velocita = +3 added to spostamento_xm.
				if (touch_xo[0]>0 && touch_x[0]>0){
					aum_velocita = (touch_xo[0]-touch_x[0]) * -0.1f;
					
					if (aum_velocita>1) aum_velo2 = aum_velocita;
					if (aum_velocita<-1) aum_velo3 = aum_velocita;
					
					spostamento_xm += aum_velocita;
				}
				else{
					
					// Finger lifted: remember the page so the sound plays only on a real change.
					n = pagina_scroll;
					
					if (che_pagina == 0 || che_pagina == 3 || che_pagina == 4){
						// Keeps only the stronger fling: with aum_velo2=2 and aum_velo3=-3, 3>2
						// zeroes aum_velo2, so the fling advances one page.
						if (-aum_velo3>aum_velo2) aum_velo2 = 0; else aum_velo3 = 0;
						if (aum_velo2>1.0f){
							pagina_scroll--;
							spostamento = -1;
						}
						if (aum_velo3<-1.0f){
							pagina_scroll++;
							spostamento = 1;
						}
					}
					
					// With no fling, snap to the page whose band holds xm; on a shared edge the
					// later band wins (xm=-90 gives page 2). The sign points toward -60*p: xm=-100
					// gives page 2, sign(-100+120)=+1, moving down; exactly on target gives 0 and
					// no motion.
					if (che_pagina == 0 && spostamento==0){
						if (spostamento_xm>=-30){
							pagina_scroll = 0;
							spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
						}
						
						if (spostamento_xm>=-90 && spostamento_xm<=-30){
							pagina_scroll = 1;
							spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
						}
					
						if (spostamento_xm>=-150 && spostamento_xm<=-90){
							pagina_scroll = 2;
							spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
						}
	
						if (spostamento_xm>=-210 && spostamento_xm<=-150){
							pagina_scroll = 3;
							spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
						}
	
						if (spostamento_xm>=-370 && spostamento_xm<=-210){
							pagina_scroll = 4;
							spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
						}
					}
					
					if (spostamento!=0 && n!=pagina_scroll){
						if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[1]);
					}
				}
			}
			
			// Page limits per page type: 4 on page 0, 3 on page 3 and 2 on page 4.
			if (pagina_scroll<0) pagina_scroll = 0;
			if (pagina_scroll>4 && che_pagina==0) pagina_scroll = 4;
			if (pagina_scroll>3 && che_pagina==3) pagina_scroll = 3; 
			if (pagina_scroll>2 && che_pagina==4) pagina_scroll = 2;
		}
		
		spostamento_scroll = 60;
		spostamento_scroll_x = 0;
		
		// Moves 7.2 units per frame (60*0.12) and snaps on passing the target, so one full page
		// takes 9 frames; flings are cleared so they can't trigger again.
		if (spostamento==-1){
			aum_velo2 = 0;
			aum_velo3 = 0;
			spostamento_xm += spostamento_scroll * 0.12f;
			if (spostamento_xm>-pagina_scroll * spostamento_scroll + spostamento_scroll_x){
				spostamento = 0;
				spostamento_xm = -pagina_scroll * spostamento_scroll + spostamento_scroll_x;
			}
		}
		
		
		if (spostamento==1){
			aum_velo2 = 0;
			aum_velo3 = 0;
			spostamento_xm -= spostamento_scroll * 0.12f;
			if (spostamento_xm<-pagina_scroll * spostamento_scroll + spostamento_scroll_x){
				spostamento = 0;
				spostamento_xm = -pagina_scroll * spostamento_scroll + spostamento_scroll_x;
			}
		}
		////////////////////////////////////////////////////////////////////////////////////
		
		premuto_pulsante_tempo--;
		
		// -200 sentinels mean "no hit"; controllo_pressione treats x at or below -20 as no touch
		// and play_object only hit-tests when x > -100.
		xx2 = -200;
		yy2 = -200;
		xx3 = -200;
		yy3 = -200;
		if (touch_x[0]>0){
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(touch_x[0],touch_y[0],0));
			RaycastHit hit = new RaycastHit();
			
			// Uses whatever collider the ray meets within 100 units; only its x and y feed the
			// button tests.
			if (Physics.Raycast(ray, out hit, 100)){
				xx3 = hit.point.x;
				yy3 = hit.point.y;
				xx2 = xx3;
				yy2 = yy3;
			}
		}
		// Runs before play_object(1) below, so it judges the button found during the previous
		// frame.
		controllo_pressione();
		
		risoluzione_x = Screen.width;
		risoluzione_y = Screen.height;
		xx = risoluzione_x;
		yy = (xx / risoluzione_y);
		
		molt_scala = (yy / 6.0f);
		
		if (molt_scala>0.11f) molt_scala = 0.11f;
		
		// This fixed value is what the meshes and the hit test use.
		molt_scala = 0.153f;
		
		
		////////////////////////////////////////////////////////////////////////////////////
		// matrice salvataggio
		////////////////////////////////////////////////////////////////////////////////////
		play_object(0);
		
		// Slightly larger and 0.01 behind the page quads at z 0.
		object_animate[0].transform.localScale = new Vector3(molt_scala * 1.01f,molt_scala * 1.01f,molt_scala * 1.01f);
		object_animate[0].transform.position = new Vector3(0, 0, 0.01f);
		
		
		n = 0;
		while (n <= 100){
			pulsante_attivo[n] = 0;
			n++;
		}
		
		// Only these quad indices can register a hit on this page: tiles 0-4, back 5, 16,
		// difficulty 17 and continue 21.
		if (che_pagina == 0){
			premuto_gara_veloce = 0;
			pulsante_attivo[0] = 1;
			pulsante_attivo[1] = 1;
			pulsante_attivo[2] = 1;
			pulsante_attivo[3] = 1;
			pulsante_attivo[4] = 1;
			pulsante_attivo[5] = 1;
			pulsante_attivo[16] = 1;
			pulsante_attivo[17] = 1;
			pulsante_attivo[21] = 1;
					
			object_animate[0].GetComponent<Renderer>().enabled = true;
			object_animate[1].GetComponent<Renderer>().enabled = true;
			
			// Runs after the flags are set, so only the enabled quads can set premuto_pulsante.
			play_object(1);
			object_animate[1].transform.localScale = new Vector3(molt_scala ,molt_scala ,molt_scala);
			object_animate[1].transform.position = new Vector3(0,0,0);
			// Tiles 0-4 start a race when tapped for 1-7 frames and already unlocked: with
			// sblocco_campionato=2, tiles 0 and 1 start and tiles 2-4 call acquisto. State is
			// saved first so the race scene can read tipo_anni, pos_campionato and
			// numero_livello=0.
			if (premuto_pulsante>=0 && premuto_pulsante<=4 && rilascio2>0 && rilascio2<8 && sblocco_campionato>premuto_pulsante){
				tipo_anni = premuto_pulsante;
				premuto_pulsante = -1;
				pos_campionato = tipo_anni * 10;
				numero_livello = 0;
				if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);

				salva_iphone();
				Application.LoadLevel("simple_racing");
			}
			else{
				if (premuto_pulsante>=0 && premuto_pulsante<=4 && rilascio2>0 && rilascio2<8 && sblocco_campionato<=premuto_pulsante){
					Debug.Log("1020");
					acquisto();
				}
			}
			
			// Back button: saves and returns to the menu scene.
			if (premuto_pulsante==5 && rilascio2>0){
				if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
				che_pagina = 0;
				salva_iphone();
				Application.LoadLevel("menu");
			}
			
			// Cycles difficolta 0,1,2,3,0; clearing premuto_pulsante keeps one release from
			// stepping more than once.
			if (premuto_pulsante==17 && rilascio2>0){
				premuto_pulsante = -1;
				difficolta++;
				if (difficolta>3) difficolta = 0;
				if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
			}
			// Continue button: keeps the stored tipo_anni and pos_campionato and reloads the race
			// scene.
			if (premuto_pulsante==21 && rilascio2>0){
				if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
				che_pagina = 0;
				attivato_campionato = 1;
				salva_iphone();
				Application.LoadLevel("simple_racing");
			}
		}
		
		
		////////////////////////////////////////////////////////////////////////////////////
		// escape
		////////////////////////////////////////////////////////////////////////////////////
		if (android_attivo==1 || auto_iphone==0){
			if (Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("menu");
				if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
			}
		}
		////////////////////////////////////////////////////////////////////////////////////
		
	}
	
	
	public void OnGUI ()
	{
		// Sets the GUI font and a white tint each GUI pass; nothing is drawn here.
		GUI.skin.font = f;
		GUI.color = new Color(1, 1, 1);
		
		n = 0;
		while (n <= 7){
			n++;
		}
	}
	
	
	/// <summary>
	/// Accepts a request only when number differs from the stored id, so repeated calls each frame
	/// don't restart the clip. Start and finish are clamped to the file's frame count: finish 980
	/// with a 120-frame file becomes 120. It also clears premuto_pulsante and rilascio2, dropping
	/// any pending press.
	/// </summary>
	public virtual void play_anim (int num, int tipo, int number, int start_layers, int finish_layers, int start, int finish, float anim_speed)
	{
		if (anim_numero[num] != number){
			anim_numero[num] = number;
			anim_mode[num] = tipo;
			anim_mode_start[num] = start;
			anim_mode_finish[num] = finish;
			anim_mode_velocity[num] = anim_speed;
			anim_layers_start[num] = start_layers;
			anim_layers_finish[num] = finish_layers;
			premuto_pulsante = -1;
			rilascio2 = 0;
			if (anim_mode_start[num] >= max_frames_import[num]) anim_mode_start[num] = max_frames_import[num];
			if (anim_mode_finish[num] >= max_frames_import[num]) anim_mode_finish[num] = max_frames_import[num];
			frames_anim[num] = start;
		}
	}
	
	
	/// <summary>
	/// Reads only the header: three lines are skipped, the fourth is the frame count and the fifth
	/// the highest quad index. The block reserves quads*19 floats for each of frames+1 frames plus
	/// one more frame: 21 quads (index 20) over 11 frames gives 399*11 + 399 = 4788. Each call adds
	/// to the total, so call it once per object and in slot order.
	/// </summary>
	public virtual void read_data_pre_anim (int num, string path2)
	{
		asset = (TextAsset)(Resources.Load(path2, typeof(TextAsset)));
		divisore = 100000;
		
		sr = new StreamReader(new MemoryStream(asset.bytes));
				
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		level_s = sr.ReadLine(); // zero
		level_s = sr.ReadLine(); 
		max_frames_import[num] = UnityBuiltins.parseInt(level_s);
		level_s = sr.ReadLine(); 
		numero_objects[num] = UnityBuiltins.parseInt(level_s);
		
		partenza_array_anim[num] = dimensione_array_anim;
		dimensione_array_anim = dimensione_array_anim + ((numero_objects[num]+1) * max_vertex) * (max_frames_import[num]+1) + ((numero_objects[num]+1) * max_vertex);
		
		sr.Close();
	}
	
	
	/// <summary>
	/// Fills this object's block: for each frame, then each quad, 19 value lines and one separator
	/// line. Frame 3 of quad 2 with 21 quads lands at 2*19 + 3*399 + start = 1235 + start. A file
	/// shorter than the header claims leaves ReadLine returning null for the missing lines.
	/// </summary>
	public virtual void read_anim (int num, string path2)
	{
		asset = (TextAsset)(Resources.Load(path2, typeof(TextAsset)));
		divisore = 100000;
		sr = new StreamReader(new MemoryStream(asset.bytes));
		
		
		// read data
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		level_s = sr.ReadLine();
		
		max_frames_import[num] = UnityBuiltins.parseInt(level_s);
		level_s = sr.ReadLine();
		
		numero_objects[num] = UnityBuiltins.parseInt(level_s);
		// Skips the line after the quad count before the data begins.
		level_s = sr.ReadLine();

		divisore = 100000;
		
		ff = 0;
		while (ff <= max_frames_import[num]){
			n = 0;
			while (n <= numero_objects[num]){
				v_int = max_vertex * n + max_vertex * (numero_objects[num] + 1) * ff + partenza_array_anim[num];
				level_s = sr.ReadLine();
				vertex[v_int + 0] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				level_s = sr.ReadLine();
				vertex[v_int + 1] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				level_s = sr.ReadLine();
				vertex[v_int + 2] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				level_s = sr.ReadLine();
				vertex[v_int + 3] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				level_s = sr.ReadLine();
				// Y corners are divided by a negative scale, flipping the file's downward y axis
				// to Unity's upward one.
				vertex[v_int + 4] = UnityBuiltins.parseFloat(level_s) / -divisore;
				
				level_s = sr.ReadLine();
				vertex[v_int + 5] = UnityBuiltins.parseFloat(level_s) / -divisore;
				
				level_s = sr.ReadLine();
				vertex[v_int + 6] = UnityBuiltins.parseFloat(level_s) / -divisore;
				
				level_s = sr.ReadLine();
				vertex[v_int + 7] = UnityBuiltins.parseFloat(level_s) / -divisore;
				
				// alpha
				level_s = sr.ReadLine();
				vertex[v_int + 8] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				// red
				level_s = sr.ReadLine();
				vertex[v_int + 9] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				// green
				level_s = sr.ReadLine();
				vertex[v_int + 10] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				// blue
				level_s = sr.ReadLine();
				vertex[v_int + 11] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				// x e y e z di rif
				level_s = sr.ReadLine();
				vertex[v_int + 12] = UnityBuiltins.parseFloat(level_s) / divisore;
				level_s = sr.ReadLine();
				vertex[v_int + 13] = UnityBuiltins.parseFloat(level_s) / divisore;
				level_s = sr.ReadLine();
				vertex[v_int + 14] = UnityBuiltins.parseFloat(level_s) / divisore;
				level_s = sr.ReadLine();
				vertex[v_int + 15] = UnityBuiltins.parseFloat(level_s) / divisore;
				
				// pos x iniziale
				level_s = sr.ReadLine();
				// Position values are stored as read, without the fixed-point scale.
				vertex[v_int + 16] = UnityBuiltins.parseFloat(level_s);
				level_s = sr.ReadLine();
				vertex[v_int + 17] = UnityBuiltins.parseFloat(level_s);
				// pos z iniziale
				level_s = sr.ReadLine();
				vertex[v_int + 18] = UnityBuiltins.parseFloat(level_s);
				
				
				// Separator line between quads, discarded.
				level_s = sr.ReadLine();
				n++;
			}
			ff++;
		}
		
		level_s = sr.ReadLine();
		sr.Close();	
	}
	
	/// <summary>
	/// Builds one mesh quad (4 vertices, 2 triangles) per file quad from the frame in the frames
	/// field, offset by the current posx and posy. play_object later reuses this vertex count, so
	/// this must run once for each object before it.
	/// </summary>
	public virtual void create_static_object (int num)
	{
		MeshFilter filter = (MeshFilter)(object_animate[num].GetComponent(typeof(MeshFilter)));
		Mesh mesh = filter.mesh;
		max_vert = (numero_objects[num] + 1) * 4;
		
		mesh.Clear();
		Vector3[]  vertici = new Vector3[max_vert];
		Vector2[]  uv = new Vector2[max_vert];
		int[]  triangoli = new int[max_vert * 3];
		
		numero = 0;
		for (int i = 0; i <= numero_objects[num]; i++){
			v_int = i * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
			
			// VERTEX
			vertici[0 + numero * 4] = new Vector3(posx + vertex[v_int], posy + vertex[v_int + 4], 0);
			vertici[1 + numero * 4] = new Vector3(posx + vertex[v_int + 1], posy + vertex[v_int + 5], 0);
			vertici[2 + numero * 4] = new Vector3(posx + vertex[v_int + 2], posy + vertex[v_int + 6], 0);
			vertici[3 + numero * 4] = new Vector3(posx + vertex[v_int + 3], posy + vertex[v_int + 7], 0);
			
			rif_u0 = vertex[v_int + 12];
			rif_u1 = vertex[v_int + 13];
			rif_v0 = vertex[v_int + 14];
			rif_v1 = vertex[v_int + 15];
						
			// uv
			uv[0 + numero * 4] = new Vector2(rif_u0,rif_v0);
			uv[1 + numero * 4] = new Vector2(rif_u1,rif_v0);
			uv[2 + numero * 4] = new Vector2(rif_u0,rif_v1);
			uv[3 + numero * 4] = new Vector2(rif_u1,rif_v1);
			
			
			// face		
			triangoli[0 + numero * 6] = 0 + numero * 4;
			triangoli[1 + numero * 6] = 1 + numero * 4;
			triangoli[2 + numero * 6] = 2 + numero * 4;
			
			triangoli[3 + numero * 6] = 1 + numero * 4;
			triangoli[4 + numero * 6] = 3 + numero * 4;
			triangoli[5 + numero * 6] = 2 + numero * 4;
			
			numero++;				
		}
		
		mesh.vertices = vertici;
		mesh.uv = uv;
		mesh.triangles = triangoli;
       	mesh.RecalculateNormals();

	}
	
	
	
	/// <summary>
	/// Advances the object's frame, rewrites positions, uvs and colors of its existing mesh from
	/// that frame, and hit-tests each enabled quad against the raycast point. For object 1 it also
	/// applies per-quad layout offsets: aspect compensation, scrolling, hiding at x 500 and the
	/// difficulty sprite.
	/// </summary>
	public virtual void play_object (int num)
	{
		MeshFilter filter = (MeshFilter)(object_animate[num].GetComponent(typeof(MeshFilter)));
		Mesh mesh = filter.mesh;
		Vector3[] vertici = mesh.vertices;
		
		Vector3[] vertci2 = new Vector3[vertici.Length];
		Vector2[] uv = new Vector2[vertici.Length];
		Color[] colori = new Color[vertici.Length];

		// stop 
		// speed
		frames_anim[num] = frames_anim[num]+anim_mode_velocity[num];
		// Example: start 0, finish 20, speed 1, mode 0: frame 21 becomes 20 and stays there; in
		// mode 1 it returns to 0.
		if (frames_anim[num]>anim_mode_finish[num]){
			if (anim_mode[num] == 1) frames_anim[num] = anim_mode_start[num];
			else{
				frames_anim[num] = anim_mode_finish[num];
			}
		}
		
		frames = (int)frames_anim[num];
		numero = 0;
		
		posz = 0;
		
		if (num==5) leggi_proprieta_auto();
		
		for (int i = 0; i <= numero_objects[num]; i++){
			v_int = i * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
			
			alpha = vertex[v_int + 8];
			// Offsets are reset per quad so one quad's shift doesn't carry into the next.
			posx = 0;
			posy = 0;
			dx = 0;
			dx2 = 0;
			if (num==1){
				// Quads 5 and 6 move by spostamento_sx and quads 16 and 17 by its opposite: at
				// 16:9, 16.89 units left and right respectively.
				if (i==5 || i==6) posx = posx + spostamento_sx;
				if (i==16 || i==17) posx = posx - spostamento_sx;
				
				// Moving a quad to x 500 takes it out of view; the same offset enters the hit
				// test, which then checks near x 76 or beyond.
				if (i==7 && sblocco_campionato>1) posx = 500;
				if (i==8 && sblocco_campionato>2) posx = 500;
				if (i==9 && sblocco_campionato>3) posx = 500;
				if (i==10 && sblocco_campionato>4) posx = 500;
				
				if (i==6) posy = 0.4f; // sopra
				
				if (i==11 && codice_sblocco[10]==0) posx = 500;
				if (i==12 && codice_sblocco[11]==0) posx = 500;
				if (i==13 && codice_sblocco[12]==0) posx = 500;
				if (i==14 && codice_sblocco[13]==0) posx = 500;
				if (i==15 && codice_sblocco[14]==0) posx = 500;
				
				// Quads below 16, other than 5 and 6, ride on the scrolling strip.
				if (i<16 && i!=5 && i!=6) posx = posx + spostamento_xm;
				if (pos_campionato == tipo_anni * 10 && i==21) posx = 500;
			}
			
			
			
			// VERTEX
			vertci2[0 + numero * 4] = new Vector3(posx + vertex[v_int], posy + vertex[v_int + 4], 0);
			vertci2[1 + numero * 4] = new Vector3(posx + vertex[v_int + 1], posy + vertex[v_int + 5], 0);
			vertci2[2 + numero * 4] = new Vector3(posx + vertex[v_int + 2], posy + vertex[v_int + 6], 0);
			vertci2[3 + numero * 4] = new Vector3(posx + vertex[v_int + 3], posy + vertex[v_int + 7], 0);
			if (num==1){
				// Quad 17 keeps its own geometry but takes texture and color from quad
				// 17+difficolta, so difficulty 0..3 shows the art of quads 17..20.
				if (i==17) v_int = (17 + difficolta) * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num]; // lumaca	
			}		
			rif_u0 = vertex[v_int + 12];
			rif_u1 = vertex[v_int + 13];
			rif_v0 = vertex[v_int + 14];
			rif_v1 = vertex[v_int + 15];
			
			// uv
			uv[0 + numero * 4] = new Vector2(rif_u0,rif_v0);
			uv[1 + numero * 4] = new Vector2(rif_u1,rif_v0);
			uv[2 + numero * 4] = new Vector2(rif_u0,rif_v1);
			uv[3 + numero * 4] = new Vector2(rif_u1,rif_v1);
			
			c_red = vertex[v_int + 9];
			c_green = vertex[v_int + 10];
			c_blu = vertex[v_int + 11];
			colori[0 + numero * 4] = new Color(c_red,c_green,c_blu,alpha);
			colori[1 + numero * 4] = new Color(c_red,c_green,c_blu,alpha);
			colori[2 + numero * 4] = new Color(c_red,c_green,c_blu,alpha);
			colori[3 + numero * 4] = new Color(c_red,c_green,c_blu,alpha);
			
			// uv
			uv[0 + numero * 4] = new Vector2(rif_u0,rif_v0);
			uv[1 + numero * 4] = new Vector2(rif_u1,rif_v0);
			uv[2 + numero * 4] = new Vector2(rif_u0,rif_v1);
			uv[3 + numero * 4] = new Vector2(rif_u1,rif_v1);
			
			// Restores the quad's own index so the hit test uses its geometry, not the difficulty
			// sprite's.
			v_int = i * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
			numero++;
			
			// The hit box is the quad's x span and corner 6 to corner 4 y span times molt_scala,
			// with posx but not posy. A later quad overwrites an earlier one, so on overlap the
			// highest index wins; no hit leaves premuto_pulsante unchanged.
			if (xx3>-100 && pulsante_attivo[i]>0 && num!=0){
				if (xx3>(posx + vertex[v_int]) * molt_scala && xx3<(posx + vertex[v_int + 1]) * molt_scala && yy3<vertex[v_int + 4] * molt_scala && yy3>vertex[v_int + 6] * molt_scala){
					premuto_pulsante = i;
					premuto_pulsante_tempo = 8;	
				}	
			}		
		}
		// Sizes match the mesh built by create_static_object, one quad per loop pass.
		mesh.vertices = vertci2;
		mesh.uv = uv;
		mesh.colors = colori;
	}
	
	/// <summary>
	/// Loads settings and progress; keys never saved read as 0, 0f or an empty string.
	/// </summary>
	public virtual void carica_iphone ()
	{
		lingua = PlayerPrefs.GetInt("lingua");
		volume_disattivo = PlayerPrefs.GetInt("volume_disattivo");
		effetti_disattivo = PlayerPrefs.GetInt("effetti_disattivo");
		che_pagina = PlayerPrefs.GetInt("che_pagina");
		nome_player = PlayerPrefs.GetString("nome_player");
		ultimo_punteggio = PlayerPrefs.GetInt("ultimo_punteggio");
		punti = PlayerPrefs.GetFloat("punti");
		tipo_auto = PlayerPrefs.GetInt("tipo_auto");
		numero_livello = PlayerPrefs.GetInt("numero_livello");
		premuto_gara_veloce = PlayerPrefs.GetInt("premuto_gara_veloce");
		difficolta = PlayerPrefs.GetInt("difficolta");
		pist_stop_carriera = PlayerPrefs.GetInt("pist_stop_carriera"); // se 1 hai gasato i pist
		attivato_campionato = PlayerPrefs.GetInt("attivato_campionato");
		pos_campionato = PlayerPrefs.GetInt("pos_campionato");
		aum_pressione_barra = PlayerPrefs.GetFloat("aum_pressione_barra");
		numero_livello_campionato = PlayerPrefs.GetInt("numero_livello_campionato");
		controllo_tipo = PlayerPrefs.GetInt("controllo_tipo");
		camera_tipo = PlayerPrefs.GetInt("camera_tipo");
		
		flip_controllo = PlayerPrefs.GetInt("flip_controllo");
		tipo_anni = PlayerPrefs.GetInt("tipo_anni");
		
		n = 0;
		while (n <= 4){
			auto_proprieta[n] = PlayerPrefs.GetFloat("auto_proprieta_".ToString() + n);
			n++;
		}
		
		n = 0;
		while (n <= 199){
			this.sblocco[n] = (int)PlayerPrefs.GetFloat("sblocco_".ToString() + n);
			n += 1;
		}
		
		// These four flags are forced to 1 on every load, whatever was saved.
		this.sblocco[0] = 1;
		this.sblocco[10] = 1;
		this.sblocco[11] = 1;
		this.sblocco[70] = 1;
		
		
		n = 0;
		while (n <= 19){
			codice_sblocco[n] = (int)PlayerPrefs.GetFloat("codice_sblocco_".ToString() + n);
			n += 1;
		}
		
		n = 0;
		while (n <= 99){
			vinto_gara[n] = (int)PlayerPrefs.GetFloat("vinto_gara_".ToString() + n);
			n += 1;
		}
		
		// tempi classifica
		n = 0;
		// Entries 0..240 are loaded; the array holds 250.
		while (n <= 240){
			tempo_gara_classifica[n] = PlayerPrefs.GetFloat("tempo_gara_classifica_".ToString() + n);
			n += 1;
		}
		

		// An unset name reads back empty and is replaced here.
		if (nome_player == string.Empty) nome_player = "Player";
	}
	
	/// <summary>
	/// Writes back every key carried by carica_iphone, with matching names and types, including
	/// flags forced on at load or by a full purchase.
	/// </summary>
	public virtual void salva_iphone ()
	{
		PlayerPrefs.SetInt("lingua", lingua);
		PlayerPrefs.SetInt("volume_disattivo", volume_disattivo);
		PlayerPrefs.SetInt("effetti_disattivo", effetti_disattivo);
		PlayerPrefs.SetInt("che_pagina", che_pagina);
		PlayerPrefs.SetString("nome_player", nome_player);
		PlayerPrefs.SetInt("ultimo_punteggio", ultimo_punteggio);
		PlayerPrefs.SetFloat("punti", punti);
		PlayerPrefs.SetInt("tipo_auto", tipo_auto);
		PlayerPrefs.SetInt("numero_livello", numero_livello);
		PlayerPrefs.SetInt("premuto_gara_veloce", premuto_gara_veloce);
		PlayerPrefs.SetInt("difficolta", difficolta);
		PlayerPrefs.SetInt("pist_stop_carriera", pist_stop_carriera);
		PlayerPrefs.SetInt("attivato_campionato", attivato_campionato);
		PlayerPrefs.SetInt("pos_campionato", pos_campionato);
		PlayerPrefs.SetFloat("aum_pressione_barra", aum_pressione_barra);
		PlayerPrefs.SetInt("numero_livello_campionato", numero_livello_campionato);
		PlayerPrefs.SetInt("controllo_tipo", controllo_tipo);
		PlayerPrefs.SetInt("camera_tipo", camera_tipo);
		
		PlayerPrefs.SetInt("flip_controllo", flip_controllo);
		PlayerPrefs.SetInt("tipo_anni", tipo_anni);

		n = 0;
		while (n <= 4){
			PlayerPrefs.SetFloat("auto_proprieta_".ToString() + n, auto_proprieta[n]);
			n += 1;
		}
		
		n = 0;
		while (n <= 199){
			PlayerPrefs.SetFloat("sblocco_".ToString() + n, this.sblocco[n]);
			n += 1;
		}
		
		n = 0;
		while (n <= 19){
			PlayerPrefs.SetFloat("codice_sblocco_".ToString() + n, codice_sblocco[n]);
			n += 1;
		}
		
		n = 0;
		while (n <= 240){
			PlayerPrefs.SetFloat("tempo_gara_classifica_".ToString() + n, tempo_gara_classifica[n]);
			n += 1;
		}
		
		n = 0;
		while (n <= 99){
			PlayerPrefs.SetFloat("vinto_gara_".ToString() + n, vinto_gara[n]);
			n += 1;
		}
	}
	
	
	/// <summary>
	/// Turns hits into a release count in rilascio2. On desktop a click while a quad was under the
	/// cursor gives 2 for that frame only. On touch, frames on a button are counted; 3 frames after
	/// the finger leaves, the count becomes rilascio2. The release is kept only if
	/// premuto_pulsante_tempo is still at least 5, that is, the button was hit in the last frame
	/// the finger touched (8 minus 3 = 5).
	/// </summary>
	public virtual void controllo_pressione ()
	{
		
		if (auto_iphone==0){
			rilascio2 = 0;
			if (premuto_pulsante>-1 && Input.GetMouseButtonDown(0)) rilascio2 = 2;
		}
		else{
			if (xx2>-20){
				if (premuto_pulsante>-1){
					pressione_zona = premuto_pulsante;
					tempo_pressione_no = 0;
					tempo_pressione++;
				}
				else tempo_pressione = 0;
				
				if (touch_x[0]>0 && touch_xo[0]<0) reg_x = touch_x[0];
				// A touch that slides more than 10 px from where it began restarts the count, so
				// drags across buttons don't act as taps.
				if (Mathf.Abs(reg_x-touch_x[0])>10) tempo_pressione = 0;
			}
			
			if (xx2<=-20){
				tempo_pressione_no++;
				if (tempo_pressione_no>2){
					if (tempo_pressione>0){
						rilascio2 = tempo_pressione;
						tempo_pressione = 0;
						// Cooldown: about 8 more no-hit frames pass before the next release can be
						// processed.
						tempo_pressione_no = -5;
						if (premuto_pulsante_tempo<5){
							rilascio2 = 0;
							premuto_pulsante = -1;
						}
					}
					else{
						// No hold counted: clears the release and the button.
						rilascio2 = 0;
						premuto_pulsante = -1;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Fills four base values and, for the current tipo_anni, four values per car at stride 5; a
	/// tipo_anni outside 0..4 leaves the previous table values.
	/// </summary>
	public virtual void leggi_proprieta_auto ()
	{
		// base
		auto_proprieta_base[0] = 0.0223f;
		auto_proprieta_base[1] = 0.9888f;
		auto_proprieta_base[2] = 1.0f;
		auto_proprieta_base[3] = 3.25f;
						
		if (tipo_anni == 0){
			// pagani
			auto_proprieta_tipo[0] = 0.0197f;
			auto_proprieta_tipo[1] = 0.9820f;
			auto_proprieta_tipo[2] = 0.9975f;
			auto_proprieta_tipo[3] = 3.00f;
			
			// enzo
			auto_proprieta_tipo[5] = 0.0198f;
			auto_proprieta_tipo[6] = 0.9830f;
			auto_proprieta_tipo[7] = 0.9977f;
			auto_proprieta_tipo[8] = 3.00f;
			
			// veyron
			auto_proprieta_tipo[10] = 0.0199f;
			auto_proprieta_tipo[11] = 0.9840f;
			auto_proprieta_tipo[12] = 0.9978f;
			auto_proprieta_tipo[13] = 3.05f;
			
			// one
			auto_proprieta_tipo[15] = 0.02000f;
			auto_proprieta_tipo[16] = 0.9830f;
			auto_proprieta_tipo[17] = 0.9980f;
			auto_proprieta_tipo[18] = 3.07f;
		}
		
		
		
		if (tipo_anni == 1){
			// 50cent - anno 50
			auto_proprieta_tipo[0] = 0.0208f;	
			auto_proprieta_tipo[1] = 0.9830f;
			auto_proprieta_tipo[2] = 0.9990f;
			auto_proprieta_tipo[3] = 3.10f;

			// 60cent - anni 60
			auto_proprieta_tipo[5] = 0.0209f;	
			auto_proprieta_tipo[6] = 0.9830f;
			auto_proprieta_tipo[7] = 0.9990f;
			auto_proprieta_tipo[8] = 3.08f;

			// 70cent - anni 70
			auto_proprieta_tipo[10] = 0.0210f;	
			auto_proprieta_tipo[11] = 0.9850f;
			auto_proprieta_tipo[12] = 0.9990f;
			auto_proprieta_tipo[13] = 3.10f;

			// euro50
			auto_proprieta_tipo[15] = 0.02105f;	
			auto_proprieta_tipo[16] = 0.9840f;
			auto_proprieta_tipo[17] = 0.9990f;
			auto_proprieta_tipo[18] = 3.13f;
		}
		
		
		if (tipo_anni == 2){
			// porsche
			auto_proprieta_tipo[0] = 0.0213f;	
			auto_proprieta_tipo[1] = 0.9830f;
			auto_proprieta_tipo[2] = 0.9995f;
			auto_proprieta_tipo[3] = 3.10f;
	
			// maserati
			auto_proprieta_tipo[5] = 0.02135f;	
			auto_proprieta_tipo[6] = 0.9840f;
			auto_proprieta_tipo[7] = 0.99950f;
			auto_proprieta_tipo[8] = 3.08f;
			
			// bmw
			auto_proprieta_tipo[10] = 0.0214f;	
			auto_proprieta_tipo[11] = 0.9850f;
			auto_proprieta_tipo[12] = 0.99960f;
			auto_proprieta_tipo[13] = 3.10f;
			
			// mercedes
			auto_proprieta_tipo[15] = 0.02145f;	
			auto_proprieta_tipo[16] = 0.9840f;
			auto_proprieta_tipo[17] = 0.99960f;
			auto_proprieta_tipo[18] = 3.13f;
		}
		
		
		
		if (tipo_anni == 3){
			// peugeot
			auto_proprieta_tipo[0] = 0.02165f;	
			auto_proprieta_tipo[1] = 0.9860f;
			auto_proprieta_tipo[2] = 0.99970f;
			auto_proprieta_tipo[3] = 3.15f;

			// renault
			auto_proprieta_tipo[5] = 0.021700f;	
			auto_proprieta_tipo[6] = 0.987f;
			auto_proprieta_tipo[7] = 0.99970f;
			auto_proprieta_tipo[8] = 3.14f;

			// citroen
			auto_proprieta_tipo[10] = 0.021800f;	
			auto_proprieta_tipo[11] = 0.986f;
			auto_proprieta_tipo[12] = 0.99970f;
			auto_proprieta_tipo[13] = 3.16f;

			// dacia
			auto_proprieta_tipo[15] = 0.02185f;	
			auto_proprieta_tipo[16] = 0.987f;
			auto_proprieta_tipo[17] = 0.99975f;
			auto_proprieta_tipo[18] = 3.18f;
		}
		
		
		if (tipo_anni == 4){
			// lamborghini
			auto_proprieta_tipo[0] = 0.022100f;	
			auto_proprieta_tipo[1] = 0.987f;
			auto_proprieta_tipo[2] = 0.99980f;
			auto_proprieta_tipo[3] = 3.18f;
			
			// ferrari
			auto_proprieta_tipo[5] = 0.022100f;	
			auto_proprieta_tipo[6] = 0.988f;
			auto_proprieta_tipo[7] = 0.99980f;
			auto_proprieta_tipo[8] = 3.21f;
			
			// lancia
			auto_proprieta_tipo[10] = 0.022200f;	
			auto_proprieta_tipo[11] = 0.9885f;
			auto_proprieta_tipo[12] = 0.99980f;
			auto_proprieta_tipo[13] = 3.20f;
			
			// fiat
			auto_proprieta_tipo[15] = 0.022300f;	
			auto_proprieta_tipo[16] = 0.9887f;
			auto_proprieta_tipo[17] = 0.99985f;
			auto_proprieta_tipo[18] = 3.23f;
		}
	}
	
	/// <summary>
	/// When the full version isn't owned and the cooldown has expired, writes premuto_full = 10 to
	/// PlayerPrefs and restarts a 20-Update cooldown, so held taps on locked tiles don't write it
	/// every frame.
	/// </summary>
	public virtual void acquisto ()
	{
		if (acquisto_full==0 && tempo_pressione_acquisto<0){
			tempo_pressione_acquisto = 20;	// 0.6 sec
			// gioco completo - 1,99
			PlayerPrefs.SetInt("premuto_full", 10);
		}
		
	}
}
