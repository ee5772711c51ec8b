/*
 * Loads a 3D race scene step by step and then hands each frame to the race update. Update sets the
 * music and rain volumes and the screen offsets on every frame. While the counter caricamento is
 * below 100, caricamento_gara raises it by one per frame. On each of those frames,
 * caricamento_gara and inizio_livello act only on the steps whose number matches the counter, so
 * the interface, sounds, cars, wheels, sky, track pieces, crowds and ground layers are
 * instantiated from Resources across many frames. The step numbers fix the order: race state
 * resets at 20, cars load from 30, wheel geometry is chosen at 45, wheels attach from 50, and
 * collision, AI, checkpoint and height data are read at 80, 90 and 99. Everything shares state
 * through the fields below rather than through arguments, and click_mouse copies up to four touch
 * positions, or the mouse position, into those shared arrays.
 */
using System.IO;
using UnityEngine;

public partial class simple_racing_3d : MonoBehaviour
{
  public int assistenza_frenata;
  public AudioSource audio_collisione_muro;
  public AudioSource[] auto_audio = new AudioSource[11];
  public Camera cam;
  public GameObject mesh_64;
  public GameObject mesh_check;
  public GameObject mesh_particelle;
  public GameObject mesh_pioggia_verticale;
  public GameObject mesh_pioggia;
  public GameObject mesh_testo;
  public AudioSource musica_source;
  public int partenza_pit_stop;
  public AudioSource pioggia_source;
  public GameObject scia_mesh;
  public int temporale;
  /// <summary>
  /// Seconds between resets of the frame counters in OnGUI; timeleft counts down from this value.
  /// </summary>
  public float updateInterval = 0.5f;
  private float a1;
  private float a2;
  private float a22;
  private float ab;
  private float abc;
  private float accelerazione_tempo;
  private float accum;
  private int acquisto_full;
  private int aggiorna_albero;
  private int aggiorna_pista;
  private GameObject albero_3d;
  private GameObject albero_piatto;
  private float alpha;
  private float[] altezza_auto;
  private float altezza_auto_cam;
  private float altezza_cam;
  private float altezza_cam2;
  private float altezza_ruote_a;
  private float altezza_ruote_d;
  private int android_attivo;
  private float ang;
  private float ang2;
  private float ang_0;
  private float ang_1;
  private float ang_n0;
  private float ang_n1;
  private float ang_rota_camera;
  private int ang_spo;
  private int[] anim_layers_finish;
  private int[] anim_layers_start;
  private int[] anim_mode;
  private int[] anim_mode_finish;
  private int[] anim_mode_start;
  private float[] anim_mode_velocity;
  private int[] anim_numero;
  private float ap;
  private TextAsset asset;
  private int[] attiva_calcolo_scia;
  private float[] attiva_pit_stop;
  private int attivare_uscita_menu;
  private int attivato_campionato;
  private int attivato_sblocco;
  private int au;
  private float aum_pressione_barra;
  private float[] aum_rota_ia;
  private int aum_scia;
  private float[] aum_scia_auto;
  private float aumento_laterale_x;
  private int aumento_retro;
  /// <summary>
  /// Car bodies by car index. Index 0 is loaded at step 30 from the model chosen by tipo_auto, and
  /// indexes 1 to numero_auto at steps 33 onward from fixed models. Each body is the parent of its
  /// brake part and its four wheels.
  /// </summary>
  private GameObject[] auto_3d;
  private int auto_accelerazione;
  private float auto_differenza;
  private GameObject[] auto_freno_3d;
  private int auto_iphone;
  private float[] auto_proprieta;
  private float[] auto_rif;
  private float[] auto_rx;
  private float[] auto_ry;
  private float[] auto_rz;
  private float[] auto_sx;
  private float[] auto_sz;
  private float[] auto_velo;
  private float[] auto_velo_partenza;
  private float[] auto_x;
  private float[] auto_xo;
  private float[] auto_y;
  private float[] auto_z;
  private float[] auto_zo;
  private float b1;
  private float b2;
  private float b22;
  private GameObject base_ex;
  private GameObject base_ombra;
  private GameObject base_sfondo;
  private GameObject base_traccia;
  private float bc;
  private float best_time;
  private float[] best_time_save;
  private GameObject bidoni;
  private int blocco_fps;
  private int blocco_ia;
  private float bp;
  private float c_blu;
  private float c_green;
  private float c_red;
  private float ca;
  private int cam_auto;
  private float cam_rif;
  private float camera_partenza;
  private int camera_tipo;
  /// <summary>
  /// Loading step counter, raised by one per frame in caricamento_gara while below 100. Each
  /// loading action runs only on the frame whose value it matches, and from 100 on Update runs the
  /// race instead.
  /// </summary>
  private int caricamento;
  private int carlo;
  private float cc1;
  private float cc22;
  private int che_pagina;
  private int che_particella;
  private int che_pioggia;
  private int[] che_pit_stop;
  private int che_pos_mia;
  private int che_pos_mia_lap;
  private float[] check_point_auto;
  private float[] check_point_auto_punto;
  private int check_point_max;
  private float[] check_point_ry;
  private float[] check_point_x;
  private float[] check_point_z;
  private GameObject cielo;
  private float[] click_x;
  private float[] click_y;
  private int[] codice_sblocco;
  private float coeff_cam_x;
  private int coeff_cam_y;
  private int coeff_cam_y_partenza;
  private float coeff_cam_z;
  private int coeff_x_tipo_anni;
  private float coeff_z_tipo_anni;
  private int collisione_avvenuta;
  private int contatore_folla2;
  private int controllo_fine_gara;
  private int controllo_pit_stop;
  private int controllo_tipo;
  private float cp;
  private float[] crash_auto;
  private GameObject[] cubo_rif;
  private GameObject[] cubo_rif2;
  private float delta_time;
  private float differenza_angolon;
  private int difficolta;
  private float difx;
  private float difz;
  private float dime2;
  private int dimensione_array_anim;
  private float dimer;
  private float dimerx;
  private float dimerz;
  private float dimex;
  private float dis;
  private float dis_p;
  private float distanza_punto_retta;
  private float[] distribuzione_auto;
  private float div;
  private float divisore;
  private float dx2;
  private float dy2;
  private AudioClip[] effetti;
  private int effetti_disattivo;
  private int effetto_audio_curvatura;
  private float err;
  private int ff;
  private int fine_coll;
  private int fine_corsa;
  private int fine_corsa_aum;
  private int fini;
  private int flip_controllo;
  private GameObject[] folla_pista;
  private int frames;
  private int frames_2d;
  private float[] frames_anim;
  private GameObject fusione_pista;
  private float[] giro_auto;
  /// <summary>
  /// Laps for the race, set at step 20: 4 by default, 5 on levels 1 and 4, random on a quick race,
  /// and 0 when auto_iphone is 0.
  /// </summary>
  private int giro_max;
  private float[] griglia_ry;
  private float[] griglia_x;
  private float[] griglia_z;
  private int i;
  private float[] in_pista;
  private int ini;
  private float[] int_ia_pos;
  private float[] int_ia_x;
  private float[] int_ia_xi;
  private float[] int_ia_z;
  private float[] int_ia_zi;
  private int inte;
  private int inte2;
  private int k;
  private int kk;
  private int[] legame;
  private int legame_rallentamento;
  private float[] legami_ia_0;
  private float[] legami_ia_1;
  private float[] legami_ia_2;
  private string level_s;
  private float[] linea_codice;
  private float[] linea_nx;
  private float[] linea_nxc;
  private float[] linea_nz;
  private float[] linea_nzc;
  private float[] linea_x;
  private float[] linea_xc;
  private float[] linea_z;
  private float[] linea_zc;
  private int lingua;
  private Texture2D mappa_collisione;
  private Texture2D mappa_collisione_camera;
  private float max_distanza_pit;
  private int[] max_frames_import;
  private int max_objects;
  private float max_velo_ia;
  private int max_vert;
  private int max_vertex;
  private int maxx;
  private float media_x;
  private float media_z;
  private string message2;
  private int millesimi;
  private int minuti;
  private float movimento_dito;
  private int n;
  private int n2;
  private int n_particella;
  private int new_ord;
  private int nk;
  private int nk2;
  private int nkk;
  private string[] nome_drive;
  private string[] nome_pilota;
  private string nome_player;
  private int num;
  private int numero;
  private int numero_auto;
  private int numero_auto_x_finale;
  /// <summary>
  /// Highest filled index in folla_pista, or -1 when the level loads no crowd; level 1 ends at 4,
  /// meaning five crowd objects.
  /// </summary>
  private int numero_folla;
  private int numero_livello;
  private int numero_livello_campionato;
  private int[] numero_objects;
  private int[] numero_pre_coll;
  private GameObject[] object_animate;
  private float[] ogg_dx2;
  private float[] ogg_dxs;
  private float[] ogg_dz2;
  private float[] ogg_dzs;
  private float[] ogg_ry2;
  private float[] ogg_tipo2;
  private int[] ogg_tipos;
  private float[] ogg_x2;
  private float[] ogg_xn2;
  private float[] ogg_xs;
  private float[] ogg_z2;
  private float[] ogg_zn2;
  private float[] ogg_zs;
  private int ok;
  private int ok_frenata;
  private int ok_pre;
  private float[] ombra_x;
  private float[] ombra_y;
  private float[] ombra_z;
  private int ord;
  private int[] ordine;
  private int ordine_differenza;
  private int[] ordine_finale;
  private int ottimizzazione_distanza_coll;
  private int[] partenza_array_anim;
  private float[] partenza_x;
  private float[] partenza_z;
  private float[] particella_ang;
  private float[] particella_ang2;
  private float[] particella_ang3;
  private float[] particella_attiva;
  private float[] particella_dime;
  private float[] particella_dire_x;
  private float[] particella_dire_z;
  private float[] particella_durata;
  private float[] particella_frame;
  private float[] particella_framet;
  private float[] particella_framet2;
  private float[] particella_tipo;
  private float[] particella_velo;
  private float[] particella_x;
  private float[] particella_y;
  private float[] particella_z;
  private float pcy;
  /// <summary>
  /// Resource folder for the chosen era, built at step 30 and reused by the car steps from 33 and
  /// the wheel steps from 50, so it must be set before those run.
  /// </summary>
  private string percorso_auto;
  private float[] pioggia_attiva;
  private float[] pioggia_dime;
  private float[] pioggia_f;
  private float[] pioggia_tipo;
  private float[] pioggia_vattiva;
  private float[] pioggia_vry;
  private float[] pioggia_vx;
  private float[] pioggia_vy;
  private float[] pioggia_vz;
  private float[] pioggia_x;
  private float[] pioggia_y;
  private float[] pioggia_z;
  private int pist_stop_carriera;
  private byte[] pista_img;
  private byte[] pista_img_cam;
  private int[] pit_stop_effettuato;
  private float pos;
  private float pos_0;
  private float pos_1;
  private float pos_2;
  private float pos_3;
  private int pos_campionato;
  private float[] pos_object_x;
  private float[] pos_object_y;
  private float[] pos_pitstop_x;
  private float[] pos_pitstop_z;
  private float[] pos_x_click;
  private float pos_x_ruota_a;
  private float pos_x_ruota_d;
  private float[] pos_x_sfere_coll;
  private float[] pos_y_click;
  private float[] pos_z_sfere_coll;
  private float posx;
  private float posx_umx;
  private float posx_umz;
  private float posy;
  private float posz;
  private int pp;
  private int premi_start;
  private int premuto_acceleratore;
  private int premuto_gara_veloce;
  private int premuto_pulsante_acc;
  private int premuto_pulsante_dir;
  private int premuto_uscita_campionato;
  private float[] pressione_tasto;
  private int[] pulsante_click;
  private float punti;
  private float[] punti_auto;
  private float[] punti_auto_finale;
  private float punto_intersezione_x;
  private float punto_intersezione_z;
  private float px;
  private float px0;
  private float px1;
  private float px2;
  private float px3;
  private float[] px_alt;
  private float px_cam;
  private float px_cam3;
  private float[] py_alt;
  private float py_cam;
  private float py_cam3;
  private float pz;
  private float pz0;
  private float pz1;
  private float pz2;
  private float pz3;
  private float[] pz_alt;
  private float pz_cam;
  private float pz_cam3;
  private float q;
  private int quale_pioggia;
  private int quanti_pitstop;
  private float[] quanto_premuto_pulsante;
  private float rad;
  private float rad3;
  private float rif_u0;
  private float rif_u1;
  private float rif_v0;
  private float rif_v1;
  private int risoluzione_x;
  private int risoluzione_y;
  private float[] rnd_x;
  private float[] rnd_y;
  private float[] rnd_z;
  private float rota_cielo;
  private float rotazione_volante;
  private float[] rotazione_y;
  /// <summary>
  /// Four wheels per car at indexes k*4 to k*4+3, in the order of the four loads at step 50+k; car
  /// 2 uses 8 to 11.
  /// </summary>
  private GameObject[] ruota_mesh;
  private float[] ruota_ry;
  private float[] ruota_rz;
  private int[] sblocco;
  private float scale_um;
  private float scale_umx;
  private float[] scia_attiva;
  private float[] scia_dx;
  private float[] scia_dx0;
  private float[] scia_dx1;
  private float[] scia_dxa;
  private float[] scia_dy;
  private float[] scia_dy0;
  private float[] scia_dy1;
  private float[] scia_dz;
  private float[] scia_dz0;
  private float[] scia_dz1;
  private float[] scia_dza;
  private float[] scia_sx;
  private float[] scia_sx0;
  private float[] scia_sx1;
  private float[] scia_sxa;
  private float[] scia_sy;
  private float[] scia_sy0;
  private float[] scia_sy1;
  private float[] scia_sz;
  private float[] scia_sz0;
  private float[] scia_sz1;
  private float[] scia_sza;
  private float[] scia_tipo;
  private float secondi;
  private float settaggio_calibrazione;
  private int somma;
  private float spo;
  private float[] spo_dx;
  private float[] spo_dz;
  private float spostamento_dx_um;
  private float spostamento_sx;
  private StreamReader sr;
  private int ssz;
  private float sx;
  private float sy;
  private float[] tc_x2;
  private float[] tc_z2;
  private float tempo2;
  private int tempo_aggiorna_classifica;
  private int tempo_attesa_partenza;
  private int tempo_attesa_partenza_gara;
  private float tempo_blocco;
  private float tempo_blocco2;
  private int tempo_cambio_audio;
  private float[] tempo_car_crash;
  private float tempo_differenza;
  private int tempo_differenza_visuale;
  private float[] tempo_finale;
  private int tempo_flash_pitstop;
  private float[] tempo_gara;
  private float[] tempo_gara_classifica;
  private float[] tempo_gara_classifica_rec;
  /// <summary>
  /// Lap times with a stride of 20 per car: step 20 clears slots n*20 to n*20+10, so car 3 uses 60
  /// to 70.
  /// </summary>
  private float[] tempo_giro;
  private float tempo_iniziale_pit_stop;
  private float tempo_max_scia;
  private float tempo_old;
  private float[] tempo_p_auto;
  private float tempo_partenza;
  private int tempo_pre_calcolo;
  private int tempo_pressione_premi_start;
  private float[] tempo_somma;
  private int tempo_sort;
  private int tempo_uscita;
  private int tempo_visione_best;
  private int tempo_visione_lap;
  private int tempo_visione_last_lap;
  private float timeleft;
  private int tipo_anni;
  private int tipo_auto;
  private int[] tipo_grafica_auto;
  private string[] tipo_lingua;
  private int[] tipo_vx;
  private int[] tipo_vy;
  /// <summary>
  /// Current touch x per slot in screen pixels, with -1000 marking a slot that has no touch this
  /// frame; touch_xo keeps the previous call's values.
  /// </summary>
  private float[] touch_x;
  private float[] touch_xo;
  private float[] touch_y;
  private float[] touch_yo;
  private float ts;
  private float[] tx;
  private float[] tx2;
  private float[] txp2;
  private float[] txv;
  private float[] txv2;
  private float[] ty2;
  private float[] typ2;
  private float[] tz;
  private float[] tz2;
  private float[] tzp2;
  private float[] tzv;
  private float[] tzv2;
  private int ultimo_punteggio;
  private int uscita_gioco;
  private int uscita_menu;
  private float v_cos;
  private float v_float;
  private float v_float2;
  private float v_float3;
  private float v_float4;
  private int v_int;
  private int v_int2;
  private float v_maxx;
  private float v_rand;
  private float v_rand2;
  private int[] v_score2;
  private int[] v_score_mil;
  private int[] v_score_min;
  private int[] v_score_sec;
  private float v_sin;
  private string[] v_testo;
  private float val_coseno;
  private float val_seno;
  private float valore_aum_rota;
  private float valore_cam_verde;
  private float valore_cam_verde2;
  private float ve;
  private float ve0;
  private float ve1;
  private float velo_mm;
  private float velo_mm_rota;
  private float[] vertex;
  private int vincitore;
  private int[] vinto_gara;
  private float vol;
  private float vol2;
  private int volume_disattivo;
  private float volume_effetti;
  private float vx;
  private int vy;
  private float x_old;
  private float xi;
  private int xm;
  private float xx;
  private float xx2;
  private float xx4;
  private float xx5;
  private int xxi1;
  private int xxi2;
  private int ym;
  private float yy;
  private float[] yyo;
  private float z0_ruote;
  private float z1_ruote;
  private float z_old;
  private float zi;
  private float zz;
  private float zz5;
  private int zzi1;
  private int zzi2;
  /// <summary>
  /// Runs on every loading frame and does only the work tied to the current caricamento value, so
  /// each block executes once as the counter passes it. Car slots are keyed as 32 plus the car
  /// index and wheel slots as 50 plus the car index. With numero_auto at 7 these cover 33 to 39 and
  /// 50 to 57, which must stay clear of steps 45 and 60.
  /// </summary>
  public virtual void inizio_livello()
  {
    if (caricamento == 20)
    {
		  // Step 20 resets race state ahead of the car steps that start at 30.
		  quanti_pitstop = -1;
		 camera_partenza = 45;
		  tempo_attesa_partenza = 60;
		  tempo_attesa_partenza_gara = 230;
		  tempo_pre_calcolo = 5;
		  tempo_max_scia = 120f;
		  n = 0;
		  // This loop uses numero_auto as it stood before the assignment to 7 a few lines down. It
		  // gives each car its own graphics slot and clears its lap slots.
		  while (n <= numero_auto) {
		    tipo_grafica_auto[n] = n;
		    k = 0;
		    while (k <= 10) {
		      tempo_giro[n * 20 + k] = 0;
		      k++;
		    }
		    n++;
		  }
		  // Seven is the highest car index, so loops written as n <= numero_auto visit eight cars,
		  // 0 to 7.
		  numero_auto = 7;
		  max_velo_ia = 0.5f;
		  aggiorna_pista = 0;
		  vincitore = -1;
		  giro_max = 4;
		  if (numero_livello == 1) {
		    giro_max = 5;
		  }
		  if (numero_livello == 4) {
		    giro_max = 5;
		  }
		  if (premuto_gara_veloce == 1) {
		   // Random.Range with float bounds can return either bound, and the cast truncates, so
		   // laps are 2 to 6 except when exactly 7 comes back.
		   giro_max = (int) Random.Range(2f, 7f);
		  }
		  // This check comes last, so it overrides every lap count chosen above.
		  if (auto_iphone == 0) {
		    giro_max = 0;
		  }
		  n = 0;
		  // Checkpoint and lap progress are cleared for slots 0 to 10, and checkpoint points for
		  // slots 0 to 11.
		  while (n <= 10) {
		    check_point_auto[n] = 0;
		    giro_auto[n] = 0;
		    n++;
		  }
		  n = 0;
		  while (n <= 11) {
		    check_point_auto_punto[n] = 0;
		    n++;
		  }
		}
    if (caricamento == 30)
    {
		  // tipo_anni picks the era folder in steps of ten: 0 gives F1_60 and 2 gives F1_80. The
		  // brake model path is built the same way.
		  percorso_auto = "Racing_Cars_Pack/F1_" + (60 + (tipo_anni * 10)) + "/";
		  // Car 0's body comes from tipo_auto within the era folder; for example, tipo_auto 2
		  // loads auto_no_ruote_2.
		  auto_3d[0] = (GameObject) Instantiate(Resources.Load(percorso_auto + "auto_no_ruote_" + tipo_auto, typeof(GameObject)));
		  // Starts the body's idle animation clip; only car 0 gets this call in the load steps.
		  auto_3d[0].GetComponent<Animation>().Play("idle");
		  auto_freno_3d[0] = (GameObject) Instantiate(Resources.Load("Racing_Cars_Pack/freno_auto_" + (60 + (tipo_anni * 10)), typeof(GameObject)));
		  auto_freno_3d[0].transform.parent = auto_3d[0].transform;
		}
    n = 1;
    while (n <= numero_auto) {
      // Each car n loads on frame 32 + n, so car 1 loads on 33 and car 7 on 39.
      if (caricamento == 32 + n) {
        if (n == 1) {
          // Models are shared: car 1 and cars 8 and 9 use model 0, cars 2 and 3 use model 1, cars
          // 4 and 5 use model 2, and cars 6 and 7 use model 3.
          auto_3d[n] = (GameObject) Instantiate(Resources.Load(percorso_auto + "auto_no_ruote_0", typeof(GameObject)));
        }
        if (n == 2 || n == 3) {
          auto_3d[n] = (GameObject) Instantiate(Resources.Load(percorso_auto + "auto_no_ruote_1", typeof(GameObject)));
        }
        if (n == 4 || n == 5) {
          auto_3d[n] = (GameObject) Instantiate(Resources.Load(percorso_auto + "auto_no_ruote_2", typeof(GameObject)));
        }
        if (n == 6 || n == 7) {
          auto_3d[n] = (GameObject) Instantiate(Resources.Load(percorso_auto + "auto_no_ruote_3", typeof(GameObject)));
        }
        if (n == 8 || n == 9) {
          auto_3d[n] = (GameObject) Instantiate(Resources.Load(percorso_auto + "auto_no_ruote_0", typeof(GameObject)));
        }
        auto_freno_3d[n] = (GameObject) Instantiate(Resources.Load("Racing_Cars_Pack/freno_auto_" + (60 + (tipo_anni * 10)), typeof(GameObject)));
        auto_freno_3d[n].transform.parent = auto_3d[n].transform;
      }
      n++;
    }
    if (caricamento == 45)
    {
		  // Step 45 sets the wheel placement used by the wheel steps from 50. These first six
		  // values serve tipo_anni 0 and any value outside 1 to 4, and each block below replaces
		  // all six for eras 1 to 4. Front wheels sit at positive x and rear wheels at negative x,
		  // and each pair is mirrored across z, so x runs along the car and z across it.
		  altezza_ruote_a = 0.287f;
		  altezza_ruote_d = 0.287f;
		  z0_ruote = 0.462f;
		  z1_ruote = 0.462f;
		  pos_x_ruota_a = 0.99f;
		  pos_x_ruota_d = -0.747f;
		  if (tipo_anni == 1) {
		    altezza_ruote_a = 0.287f;
		    altezza_ruote_d = 0.331f;
		    z0_ruote = 0.809f;
		    z1_ruote = 0.829f;
		    pos_x_ruota_a = 1.158f;
		    pos_x_ruota_d = -1.333f;
		  }
		  if (tipo_anni == 2) {
		    altezza_ruote_a = 0.248f;
		    altezza_ruote_d = 0.285f;
		    z0_ruote = 0.791f;
		    z1_ruote = 0.735f;
		    pos_x_ruota_a = 1.124f;
		    pos_x_ruota_d = -1.337f;
		  }
		  if (tipo_anni == 3) {
		    altezza_ruote_a = 0.339f;
		    altezza_ruote_d = 0.339f;
		    z0_ruote = 0.901f;
		    z1_ruote = 0.855f;
		    pos_x_ruota_a = 1.064f;
		    pos_x_ruota_d = -2.083f;
		  }
		  if (tipo_anni == 4) {
		    altezza_ruote_a = 0.323f;
		    altezza_ruote_d = 0.323f;
		    z0_ruote = 0.742f;
		    z1_ruote = 0.717f;
		    pos_x_ruota_a = 1.136f;
		    pos_x_ruota_d = -2.285f;
		  }
		}
    k = 0;
    while (k <= numero_auto) {
      if (caricamento == 50 + k) {
        // Car k's four wheels take slots k*4 to k*4+3; on frame 52, car 2 fills slots 8 to 11.
        ruota_mesh[0 + k * 4] = (GameObject) Instantiate(Resources.Load(percorso_auto + "ruota_davanti_sinistra", typeof(GameObject)));
        ruota_mesh[1 + k * 4] = (GameObject) Instantiate(Resources.Load(percorso_auto + "ruota_davanti_destra", typeof(GameObject)));
        ruota_mesh[2 + k * 4] = (GameObject) Instantiate(Resources.Load(percorso_auto + "ruota_dietro_sinistra", typeof(GameObject)));
        ruota_mesh[3 + k * 4] = (GameObject) Instantiate(Resources.Load(percorso_auto + "ruota_dietro_destra", typeof(GameObject)));
        // Once parented, the wheels move with the body.
        ruota_mesh[0 + k * 4].transform.parent = auto_3d[k].transform;
        ruota_mesh[1 + k * 4].transform.parent = auto_3d[k].transform;
        ruota_mesh[2 + k * 4].transform.parent = auto_3d[k].transform;
        ruota_mesh[3 + k * 4].transform.parent = auto_3d[k].transform;
        // transform.position is in world space, so these coordinates equal the offsets from the
        // body only while the body sits at the origin with no rotation or scale.
        ruota_mesh[0 + k * 4].transform.position = new Vector3(pos_x_ruota_a, altezza_ruote_a, z0_ruote);
        ruota_mesh[1 + k * 4].transform.position = new Vector3(pos_x_ruota_a, altezza_ruote_a, -z0_ruote);
        ruota_mesh[2 + k * 4].transform.position = new Vector3(pos_x_ruota_d, altezza_ruote_d, z1_ruote);
        ruota_mesh[3 + k * 4].transform.position = new Vector3(pos_x_ruota_d, altezza_ruote_d, -z1_ruote);
      }
      k++;
    }
    if (caricamento == 60)
    {
		  // The track pieces at steps 60, 62, 64, 67 and 86 load from the folder pista_ plus the
		  // level number. Each is mirrored on x by a scale of -1, so they all share one mirrored
		  // frame.
		  albero_3d = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/albero_3d", typeof(GameObject)));
		  albero_3d.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 61)
    {
		  // With temporale 0, the sky depends on the platform flags. A random one of cielo0 to
		  // cielo3 is used when auto_iphone is 0, or when android_attivo is 0 with auto_iphone 1;
		  // the cast of 0 to 3.99 gives 0 to 3. cielo1 is used when android_attivo is 1. Any other
		  // temporale value gives cielo4.
		  if (temporale == 0) {
		    if (auto_iphone == 0 || (auto_iphone == 1 && android_attivo == 0)) {
		      v_int = (int) Random.Range(0.0f, 3.99f);
		      cielo = (GameObject) Instantiate(Resources.Load("cielo/cielo" + v_int, typeof(GameObject)));
		    }
		    if (android_attivo == 1) {
		      cielo = (GameObject) Instantiate(Resources.Load("cielo/cielo1", typeof(GameObject)));
		    }
		  } else {
		    cielo = (GameObject) Instantiate(Resources.Load("cielo/cielo4", typeof(GameObject)));
		  }
		  cielo.transform.position = new Vector3(0, 45, 0);
		  cielo.transform.localScale = new Vector3(2.8f, 0.75f, 2.8f);
		}
    if (caricamento == 62)
    {
		  albero_piatto = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/albero_piatto", typeof(GameObject)));
		  albero_piatto.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 64)
    {
		  base_ex = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/base_ex", typeof(GameObject)));
		  base_ex.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 86)
    {
		  bidoni = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/bidoni", typeof(GameObject)));
		  bidoni.transform.localScale = new Vector3(-1, 1, 1);
		  // numero_folla starts at -1 and ends as the last filled folla_pista index. Levels other
		  // than 0 to 7 load no crowd and keep -1. Every level reads its crowd models from the
		  // pista_0 folder.
		  numero_folla = -1;
		  if (numero_livello == 0) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista0", typeof(GameObject)));
		    numero_folla = 0;
		  }
		  if (numero_livello == 1) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista2", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista3", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista4", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista5", typeof(GameObject)));
		    folla_pista[4] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista6", typeof(GameObject)));
		    numero_folla = 4;
		  }
		  if (numero_livello == 2) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista7", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista8", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista9", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista10", typeof(GameObject)));
		    folla_pista[4] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista11", typeof(GameObject)));
		    numero_folla = 4;
		  }
		  if (numero_livello == 3) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista12", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista13", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista14", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista15", typeof(GameObject)));
		    numero_folla = 3;
		  }
		  if (numero_livello == 4) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista16", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista17", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista18", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista19", typeof(GameObject)));
		    numero_folla = 3;
		  }
		  if (numero_livello == 5) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista20", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista21", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista22", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista23", typeof(GameObject)));
		    numero_folla = 3;
		  }
		  if (numero_livello == 6) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista24", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista25", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista26", typeof(GameObject)));
		    numero_folla = 2;
		  }
		  if (numero_livello == 7) {
		    folla_pista[0] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista27", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista28", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate(Resources.Load("pista_0/folla_pista29", typeof(GameObject)));
		    numero_folla = 2;
		  }
		}
    if (caricamento == 67)
    {
		  fusione_pista = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/fusione_pista", typeof(GameObject)));
		  fusione_pista.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 68)
    {
		}
    if (caricamento == 69)
    {
		  // Steps 69, 70 and 72 instantiate the same base_altezza model three times, at heights
		  // -0.15, 0.095 and 0.95. Each copy is turned 180 degrees about y and given its own
		  // material, forming stacked ground layers.
		  base_sfondo = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/base_altezza", typeof(GameObject)));
		  base_sfondo.transform.position = new Vector3(0, -0.15f, 0);
		  base_sfondo.transform.localEulerAngles = new Vector3(0, 180, 0);
		  base_sfondo.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("pista_" + numero_livello + "/Materials/piano_sopra2", typeof(Material));
		  // renderQueue is set on the shared material, so every renderer using that material draws
		  // in queue 2000, the Geometry queue, not just this one.
		  base_sfondo.GetComponent<Renderer>().sharedMaterial.renderQueue = 2000;
		}
    if (caricamento == 70)
    {
		  base_traccia = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/base_altezza", typeof(GameObject)));
		  base_traccia.transform.position = new Vector3(0, 0.095f, 0);
		  base_traccia.transform.localEulerAngles = new Vector3(0, 180, 0);
		  base_traccia.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("pista_" + numero_livello + "/Materials/piano_sopra_traccia", typeof(Material));
		}
    if (caricamento == 72)
    {
		  base_ombra = (GameObject) Instantiate(Resources.Load("pista_" + numero_livello + "/base_altezza", typeof(GameObject)));
		  base_ombra.transform.position = new Vector3(0, 0.95f, 0);
		  base_ombra.transform.localEulerAngles = new Vector3(0, 180, 0);
		  base_ombra.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("pista_" + numero_livello + "/Materials/pista_base", typeof(Material));
		}
    if (caricamento == 74)
    {
		  // The shadow material for mesh_64 follows the era like the car paths; tipo_anni 1 gives
		  // ombra_totale_70.
		  mesh_64.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("simple_f1/Materials/ombra_totale_" + (60 + (tipo_anni * 10)), typeof(Material));
		  sposta_vertici(mesh_64, 400f);
		}
  }
  
  /// <summary>
  /// Reading MeshFilter.mesh gives this object its own mesh instance, detached from the shared
  /// asset. mesh.vertices returns a copy, so the rebuilt array takes effect only once it is
  /// assigned back, as the last line does.
  /// </summary>
  public virtual void sposta_vertici(GameObject mesh_game_object, float sposta)
  {
    MeshFilter mesh_filter = (MeshFilter) mesh_game_object.GetComponent(typeof(MeshFilter));
    Mesh mesh = mesh_filter.mesh;
    Vector3[] vertici = mesh.vertices;
    Vector3[] newVertices = new Vector3[vertici.Length];
    for (int i = 0; i < vertici.Length; i++)
    {
      newVertices[i] = new Vector3(vertici[i].x, vertici[i].y, vertici[i].z);
    }
    mesh.vertices = newVertices;
  }
  
  void Awake()
  {
    // Awake runs before Start, so Main has run before anything in Start.
    Main();
  }
  
  public virtual void Start()
  {
    // Both flags are set to 1 before carica_iphone runs, so that call sees them as set.
    android_attivo = 1;
    auto_iphone = 1;
    carica_iphone();
    // PlayerPrefs.GetInt returns 0 when the key has never been saved.
    acquisto_full = PlayerPrefs.GetInt("acquisto_full");
    controllo_fine_gara = 1;
  }
  
  /// <summary>
  /// Screen size and the HUD offsets for screens wider than 4:3: left-hand elements move by
  /// spostamento_sx, right-hand ones by spostamento_dx_um, the tap areas by aumento_laterale_x
  /// pixels (half the extra width), and panel 80 stretches by scale_um.
  /// </summary>
  public virtual void controllo_risoluzione()
  {
    // On a 1920 by 1080 screen, yy is 1.778, spostamento_sx is about -16.9, spostamento_dx_um is
    // 16.9, aumento_laterale_x is (1920 - 1440) * 0.5 = 240 and scale_um is 1.333. A 4:3 screen
    // gives 0, 0, 0 and 1.
    risoluzione_x = Screen.width;
    risoluzione_y = Screen.height;
    xx = risoluzione_x;
    // xx is a float copy of the width, so this division is done in floating point rather than as
    // integer division.
    yy = xx / risoluzione_y;
    spostamento_sx = (yy - 1.33333333f) * (-38);
    spostamento_dx_um = -spostamento_sx;
    aumento_laterale_x = (risoluzione_x - risoluzione_y * 1.33333333f) * 0.5f;
    scale_um = yy / 1.33333333f;
  }
  
  public virtual void OnGUI()
  {
    GUI.color = new Color(1, 1, 1);
    // Each call adds one to frames and adds that frame's rate scaled by timeScale to accum. Both
    // counters restart once updateInterval seconds have passed, 0.5 by default. OnGUI can run more
    // than once per frame, so frames counts calls rather than rendered frames.
    timeleft -= Time.deltaTime;
    accum += Time.timeScale / Time.deltaTime;
    ++frames;
    if (!(timeleft > 0))
    {
      timeleft = updateInterval;
      accum = 0;
      frames = 0;
    }
    n = 0;
    while (n <= 7) {
      n++;
    }
    n = 0;
    while (n <= 3) {
      n++;
    }
    n = 0;
    while (n <= 10) {
      n++;
    }
  }
  
  public virtual void click_mouse()
  {
    // Values from the last call move to touch_xo and touch_yo before the current ones are read, so
    // the two sets can be compared to find movement.
    n = 0;
    while (n <= 3) {
      touch_xo[n] = touch_x[n];
      touch_yo[n] = touch_y[n];
      n++;
    }
    n = 0;
    while (n <= 3) {
      // -1000 lies off screen, so a slot without a touch this frame cannot fall inside any screen
      // rectangle.
      touch_x[n] = -1000;
      touch_y[n] = -1000;
      n++;
    }
    n = 0;
    // Touches fill slots in Input order from 0, in pixels measured from the bottom-left corner of
    // the screen.
    while (n < Input.touchCount) {
      Touch the_touch = Input.GetTouch(n);
      touch_x[n] = the_touch.position.x;
      touch_y[n] = the_touch.position.y;
      n++;
    }
    // When auto_iphone is 0, slot 0 takes the position held in xm and ym, overwriting any touch in
    // that slot.
    if (auto_iphone == 0)
    {
		  n = 0;
		  while (n <= 0) {
		    touch_x[n] = xm;
		    touch_y[n] = ym;
		    n++;
		  }
		}
  }
  
  public virtual void Update()
  {
    // The sky angle advances by a fixed 0.025 per frame, not per second, so at the 30 fps target
    // set at step 99 it turns 0.75 per second.
    if (temporale == 1)
    {
		  rota_cielo += 0.025f;
		}
    // Volumes are reapplied every frame from the mute flags: music plays at 0.6 unless
    // volume_disattivo is set, and rain plays at 0.7 only during a storm with effects on.
    musica_source.volume = 0;
    if (volume_disattivo == 0)
    {
		  musica_source.volume = 0.6f;
		}
    pioggia_source.volume = 0;
    if (effetti_disattivo == 0 && temporale == 1)
    {
		  pioggia_source.volume = 0.7f;
		}
    // Screen offsets are recomputed every frame, so a change of resolution or orientation is
    // picked up at once.
    controllo_risoluzione();
    // While caricamento is below 100, each frame advances loading by one step. The frame where it
    // reaches 99 already runs one race update from inside caricamento_gara. The next frame only
    // moves the counter to 100, and from then on every frame runs Update_gara.
    if (caricamento < 100)
    {
		  caricamento_gara();
		} else {
		  Update_gara();
		}
  }
  
  public virtual void caricamento_gara()
  {
    // The counter is raised first, so the first frame runs step 1 and never step 0.
    caricamento++;
    if (caricamento == 1)
    {
		  // read_data_pre_anim must run first because it sets dimensione_array_anim, which sizes
		  // vertex before read_anim fills it.
		  read_data_pre_anim(0, "menu/interfaccia_gioco" + lingua);
		  vertex = new float[dimensione_array_anim];
		  read_anim(0, "menu/interfaccia_gioco" + lingua);
		  object_animate[0] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
		  object_animate[0].GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("menu/Materials/interfaccia_gioco" + lingua, typeof(Material));
		  create_static_object(0);
		  object_animate[0].transform.parent = this.transform;
		  object_animate[0].transform.position = new Vector3(0, 0, 2.1f);
		  play_anim(0, 1, 1, 0, 7, 0, 180, 1f);
		  float scala = 0.0147f;
		  object_animate[0].transform.localScale = new Vector3(scala, scala, scala);
		  // uscita_menu stays at 4 during loading and is cleared at step 99.
		  uscita_menu = 4;
		  cam.transform.position = new Vector3(0, 1000, 0);
		}
    if (caricamento > 0)
    {
		  // Runs on every loading frame from step 1 on, so the interface object created at step 1
		  // keeps updating while the rest loads.
		  play_object_0(0);
		}
    if (caricamento == 10)
    {
		  // Step 10 loads the sound effect clips into slots 0, 3, 4, 5, 6, 8, 10 and 11; the other
		  // slots are not touched here.
		  effetti[0] = (AudioClip) Resources.Load("audio/premuto", typeof(AudioClip));
		  effetti[3] = (AudioClip) Resources.Load("audio/go", typeof(AudioClip));
		  effetti[4] = (AudioClip) Resources.Load("audio/1", typeof(AudioClip));
		  effetti[5] = (AudioClip) Resources.Load("audio/2", typeof(AudioClip));
		  effetti[6] = (AudioClip) Resources.Load("audio/3", typeof(AudioClip));
		  effetti[8] = (AudioClip) Resources.Load("audio/vai", typeof(AudioClip));
		  effetti[10] = (AudioClip) Resources.Load("audio/car_skid", typeof(AudioClip));
		  effetti[11] = (AudioClip) Resources.Load("audio/car_skid2", typeof(AudioClip));
		}
    // Called on every loading frame; it acts only when caricamento matches one of its steps.
    inizio_livello();
    if (caricamento == 80)
    {
		  // Step 80 reads collision and AI data after the earlier steps have created every car,
		  // wheel and track piece.
		  leggi_dati_coll();
		  leggi_dati_ia();
		}
    if (caricamento == 90)
    {
		  leggi_dati_collisione();
		  leggi_dati_collisione_camera();
		}
    if (caricamento == 99)
    {
		  // Step 99 is the last load step. It places the grid, reads checkpoint and height data,
		  // clears uscita_menu, caps the frame rate at 30, frees loaded assets that are no longer
		  // referenced, and runs a first race update in the same frame.
		  griglia_di_partenza();
		  leggi_dati_check_point();
		  leggi_dati_altezza();
		  uscita_menu = 0;
		  Application.targetFrameRate = 30;
		  Resources.UnloadUnusedAssets();
		  Debug.Log("finito caricamento " + difficolta);
		  Update_gara();
		}
  }
}
