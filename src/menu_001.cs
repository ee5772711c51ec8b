/*
 * Drives a touch-operated game menu. On start it loads saved progress from PlayerPrefs, reads
 * keyframed quad animations from text resources into one shared float buffer, and builds one mesh
 * per animation slot. Each Update reads touches or the mouse and raycasts the first point when
 * there is one. It then runs controllo_pressione to turn holds into releases and redraws the
 * current page through play_object, which positions quads and also hit-tests them to set
 * premuto_pulsante. The page handlers act on premuto_pulsante together with rilascio2: they switch
 * che_pagina, start animations with play_anim, save through salva_iphone or load another scene.
 * Awake must run Main first, so every array exists before Start reads data into it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Threading;

[System.Serializable]
public class menu_001: MonoBehaviour 
{
/// <summary>
/// Current-frame screen positions of up to four touches. Slots with no touch hold -1000, so a test
/// for a value above 0 means a finger is down.
/// </summary>
private float[] touch_x;
private float[] touch_y;
/// <summary>
/// Previous frame's touch positions, copied before the current ones are rebuilt. Comparing the two
/// gives drag deltas and detects touch-down (previous at or below 0, current above 0) and release.
/// </summary>
private float[] touch_xo;
private float[] touch_yo;
/// <summary>
/// Per-race values at indices 0..240, loaded and saved by carica_iphone and salva_iphone.
/// </summary>
private float[] tempo_gara_classifica;
private int ultimo_punteggio;
private float punti;
private string nome_player;
private int tipo_auto;
private int numero_livello;
private int numero_livello_campionato;
private int camera_tipo;
private int max_objects;
/// <summary>
/// Floats per quad per frame in vertex: 0..3 corner x, 4..7 corner y, 8 alpha, 9..11 red, green and
/// blue, 12..15 u0, u1, v0 and v1, and 16..18 unscaled values. Main sets it to 19.
/// </summary>
private int max_vertex;
private int[] max_frames_import;
/// <summary>
/// Start offset of each animation slot inside vertex, assigned by read_data_pre_anim in the order
/// the slots are read.
/// </summary>
private int[] partenza_array_anim;
/// <summary>
/// Running total of floats needed for all slots. read_data_pre_anim grows it, then Start allocates
/// vertex with this length.
/// </summary>
private int dimensione_array_anim;
/// <summary>
/// One quad-mesh GameObject per animation slot; Start fills slots 0..8.
/// </summary>
private GameObject[] object_animate;
/// <summary>
/// Highest quad index in each slot, so a slot has numero_objects + 1 quads.
/// </summary>
private int[] numero_objects;
/// <summary>
/// Current frame of each slot, kept as a float so that speeds below 1 hold a frame for several
/// Updates. play_object truncates it to pick the frame.
/// </summary>
private float[] frames_anim;
/// <summary>
/// Animation data for all slots. The entry for slot s, frame f and quad q starts at
/// partenza_array_anim[s] + max_vertex*(numero_objects[s]+1)*f + max_vertex*q.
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
/// <summary>
/// Per slot: 1 loops back to anim_mode_start after passing the finish frame, and any other value
/// holds on the finish frame.
/// </summary>
private int[] anim_mode;
/// <summary>
/// Last request id passed to play_anim for each slot. A call with the same id is ignored, which is
/// why callers increment aumento_anim first.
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
private StreamReader sr;
private int numero;
private int max_vert;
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
/// <summary>
/// Raycast hit x/y read by controllo_pressione. -200 means no hit this frame, and any value above
/// -20 counts as touching.
/// </summary>
private float xx2;
private float yy2;
/// <summary>
/// Raycast hit x/y read by play_object for the button and slider hit tests. -200 (below -100)
/// disables those tests.
/// </summary>
private float xx3;
private float yy3;
private int xm;
private int ym;
private int inizio;
/// <summary>
/// World scale of the menu meshes. Quad corners are multiplied by it during hit-testing, so it must
/// match the scale applied to the transforms.
/// </summary>
private float molt_scala;
private AudioClip[] effetti;
/// <summary>
/// Counts down every Update and is reset to 8 whenever play_object finds the touch on an active
/// quad. controllo_pressione drops a release if this has fallen below 5.
/// </summary>
private int premuto_pulsante_tempo;
/// <summary>
/// Index of the active quad under the pointer on the current page, or -1. Page handlers compare it
/// with button numbers and reset it to -1 once they have acted on it.
/// </summary>
private int premuto_pulsante;
private int pagina;
private int partenza_anim;
private int lingua;
private int difficolta;
/// <summary>
/// Current menu page: 0 home, 1 list of tipo_anni groups, 2 options, 3 tracks, 4 cars, 6 loading.
/// Only 0 and 1 survive a restart, because Start resets larger values to 0.
/// </summary>
private int che_pagina;
private int volume_disattivo;
private int effetti_disattivo;
private float volume_musica;
private float volume_effetti;
/// <summary>
/// Per quad index, whether that quad can be pressed on the current page. Update clears entries
/// 0..100 each frame, and each page block re-enables its own.
/// </summary>
private int[] pulsante_attivo;
private float xx;
private float yy;
private int android_attivo;
private int flip_controllo;
private int controllo_tipo;
/// <summary>
/// Ever-increasing id handed to play_anim so that each call restarts the slot's animation.
/// </summary>
private int aumento_anim;
/// <summary>
/// 1 selects the touch path and 0 the mouse and keyboard path; Start sets it to 1.
/// </summary>
private int auto_iphone;
private float diff_x;
/// <summary>
/// Horizontal scroll offset added to scrolling quads. Page k rests at -k * spostamento_scroll.
/// </summary>
private float spostamento_xm;
private float spostamento_xxm;
private float aum_velocita;
/// <summary>
/// Slider offset for quad 9 of slot 1. It is kept within -17.41..17.41 and saved with the other
/// settings.
/// </summary>
private float aum_pressione_barra;
/// <summary>
/// Target page index of the horizontal scroller on pages 1, 3 and 4.
/// </summary>
private int pagina_scroll;
/// <summary>
/// Strongest rightward drag (aum_velo2, above 1) and leftward drag (aum_velo3, below -1) seen since
/// the last snap. On release they decide whether a flick moves to the previous or next page.
/// </summary>
private float aum_velo2;
private float aum_velo3;
/// <summary>
/// Scroll animation state: -1 moves spostamento_xm right, 1 moves it left, and 0 lets input drive
/// it.
/// </summary>
private float spostamento;
/// <summary>
/// Distance between scroll pages: 60 on page 1, 82 on page 3 and 40 on page 4, recomputed each
/// Update.
/// </summary>
private float spostamento_scroll;
private float spostamento_scroll_x;
private int tipo_anni;
private int pagina_scroll_old;
/// <summary>
/// Updates spent on the loading page. The race scene loads when this reaches 2, so the loading quad
/// has been drawn at least once before the load.
/// </summary>
private int tempo_carica;
private int risoluzione_x;
private int risoluzione_y;
private float[] click_x;
private float[] click_y;
private float rapporto_risoluzione;
/// <summary>
/// Horizontal shift for screen-edge quads, set by controllo_risoluzione. It is 0 at 4:3 and
/// negative on wider screens.
/// </summary>
private float spostamento_sx;
/// <summary>
/// Frames the finger has stayed on an active quad without sliding more than 10 pixels. It becomes
/// rilascio2 on release.
/// </summary>
private int tempo_pressione;
private int tempo_pressione_no;
/// <summary>
/// Release value: frames held on touch, or 2 for a mouse click. It is not cleared every frame, so
/// handlers also rely on premuto_pulsante being reset to -1. Pages 1, 3 and 4 additionally require
/// a value below 8, so long holds do not select.
/// </summary>
private int rilascio2;
private int pressione_zona;
private float dx;
/// <summary>
/// Touch x at touch-down. Moving more than 10 pixels from it cancels the press as a drag.
/// </summary>
private float reg_x;
private float dx2;
/// <summary>
/// Stats of the chosen car, indices 0..3 copied from auto_proprieta_tipo and stored by
/// salva_iphone.
/// </summary>
private float[] auto_proprieta;
/// <summary>
/// Stats of the four cars of the current tipo_anni, with car k at k*5 + 0..3, filled by
/// leggi_proprieta_auto.
/// </summary>
private float[] auto_proprieta_tipo;
private float[] auto_proprieta_base;
/// <summary>
/// Unlock flags, 200 entries. Entries 0..4 are per tipo_anni group, 10 + group*10 + track covers
/// tracks 0..7, and 70 + group*10 + car covers cars 0..3. Entries 0, 10, 11 and 70 are forced to 1
/// on load and on reset.
/// </summary>
private int[] sblocco;
private int[] codice_sblocco;
/// <summary>
/// Race win flags, indexed like the track entries of sblocco: 10 + group*10 + track.
/// </summary>
private int[] vinto_gara;
private int premuto_gara_veloce;
private int percentuale_1;
private int percentuale_2;
private int percentuale_3;
private int percentuale_4;
private int percentuale_5;
private int percentuale_6;
private int percentuale_7;
private int percentuale_8;
private int percentuale_9;
private int acquisto_full;
/// <summary>
/// Cooldown in frames for acquisto; Update decrements it every frame.
/// </summary>
private int tempo_pressione_acquisto;
public Font f;
private TouchScreenKeyboard keyboard;
/// <summary>
/// Touch name-entry state: 0 idle, 1 open the keyboard on the next OnGUI, 2 keyboard open and being
/// read.
/// </summary>
private int fase_inserimento_nome;
private string ss2;
private int pist_stop_carriera;
/// <summary>
/// Set to 1 when all eight entries sblocco[10..17] are 1. It is recomputed each Update and gates
/// the championship button.
/// </summary>
private int sblocco_campionato;
private int attivato_campionato;
private int pos_campionato;
private int che_tipo_pagina;
/// <summary>
/// Options sub-tab, 0..3, on page 2. It selects which buttons are active and which quads
/// play_object hides.
/// </summary>
private int che_opzioni;
public AudioSource musica_source;
private bool full_s;
private int auto_accelerazione;
private int sansung_attivo;
private int comprato_ads;
/// <summary>
/// Loads saved state, then reads every animation file twice. The first pass sizes vertex and fixes
/// each slot's offset, and the second fills it, so both lists must keep the same order and paths.
/// Each slot then gets a quad GameObject, a material and its starting animation. Slots 4 and 5 get
/// their materials only when their page opens.
/// </summary>
public virtual void Start() 
{
// Keeps the device screen from dimming while the menu is shown.
Screen.sleepTimeout = SleepTimeout.NeverSleep;
android_attivo = 1;
auto_iphone = 1;
controllo_risoluzione();
carica_iphone();
premuto_pulsante = -1;
// Only home (0) and the list page (1) can be resumed; any other saved page starts at home.
if (che_pagina > 1) che_pagina = 0;
read_data_pre_anim(0,"menu/menu_00");
read_data_pre_anim(1,"menu/controllo"+lingua);
read_data_pre_anim(2,"menu/sfondo0");
read_data_pre_anim(3,"menu/anni0");
read_data_pre_anim(4,"menu/track0");
read_data_pre_anim(5,"menu/car0");
read_data_pre_anim(6,"menu/loading0");
read_data_pre_anim(7,"menu/sfondo_moltiplica0");
read_data_pre_anim(8,"menu/linea_bianca0");
// Allocated only after all pre-passes, so dimensione_array_anim is final; read_anim writes at the
// offsets those passes set.
vertex = new float[dimensione_array_anim];
read_anim(0,"menu/menu_00");
read_anim(1,"menu/controllo"+lingua);
read_anim(2,"menu/sfondo0");
read_anim(3,"menu/anni0");
read_anim(4,"menu/track0");
read_anim(5,"menu/car0");
read_anim(6,"menu/loading0");
read_anim(7,"menu/sfondo_moltiplica0");
read_anim(8,"menu/linea_bianca0");
object_animate[0] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[0].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/menu_00", typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(0);
aumento_anim++;
// The home slot plays frames 0..120 once (mode 0) at one frame per Update, then holds.
play_anim(0,0,aumento_anim,0,7,0,120,1);
object_animate[1] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[1].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/controllo"+lingua, typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(1);
aumento_anim++;
play_anim(1,0,aumento_anim,0,7,0,20,1);
object_animate[2] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[2].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/sfondo0", typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(2);
aumento_anim++;
// The background slot loops (mode 1) over frames 0..980.
play_anim(2,1,aumento_anim,0,7,0,980,1);
// This changes the shared material loaded from Resources. Every renderer using that material draws
// in queue 2800, ahead of the default transparent queue of 3000.
object_animate[2].GetComponent<Renderer>().sharedMaterial.renderQueue = 2800;
object_animate[3] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[3].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/anni0", typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(3);
aumento_anim++;
// Finish frame 0 with mode 1 keeps these slots on frame 0 until their page opens them with a new
// play_anim.
play_anim(3,1,aumento_anim,0,7,0,0,1);
object_animate[4] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
create_static_object(4);
aumento_anim++;
play_anim(4,1,aumento_anim,0,7,0,0,1);
object_animate[5] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
create_static_object(5);
aumento_anim++;
play_anim(5,1,aumento_anim,0,7,0,0,0.5f);
object_animate[6] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[6].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/loading0", typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(6);
aumento_anim++;
play_anim(6,1,aumento_anim,0,7,0,0,0.5f);
object_animate[7] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[7].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/sfondo_moltiplica0", typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(7);
aumento_anim++;
play_anim(7,1,aumento_anim,0,7,0,0,0.5f);
object_animate[8] = (GameObject) Instantiate(Resources.Load("quad3", typeof(GameObject)));
object_animate[8].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/linea_bianca0", typeof(Material));//crea materiale da file esterno, per generare Texture!
create_static_object(8);
aumento_anim++;
play_anim(8,1,aumento_anim,0,7,0,0,0.5f);
// effetti[0] is the click used for buttons and effetti[1] the page-scroll sound.
effetti[0] = (AudioClip) Resources.Load("audio/premuto2", typeof(AudioClip));
effetti[1] = (AudioClip) Resources.Load("audio/pas_menu", typeof(AudioClip));
effetti[2] = (AudioClip) Resources.Load("audio/premuto2", typeof(AudioClip));
// Resuming on page 1 sets it up exactly as the home button does, scrolling in to the saved
// tipo_anni.
if (che_pagina == 1)
{
aumento_anim++;
play_anim(3,0,aumento_anim,0,7,0,20,1);
premuto_pulsante = -1;
pagina_scroll = tipo_anni;
spostamento = 1;
spostamento_xm = (-60) * tipo_anni + 20;
}
// premi_ads_volte flips between 0 and 1 on every Start. premi_ads is therefore raised on every
// second start while comprato_ads is 0; this script only writes premi_ads.
int ads_volte = PlayerPrefs.GetInt("premi_ads_volte");
comprato_ads = PlayerPrefs.GetInt("comprato_ads");
if (ads_volte == 1 && comprato_ads == 0) 
{
PlayerPrefs.SetInt("premi_ads", 1);
Debug.Log("entra ads");
}
ads_volte = 1 - ads_volte;
PlayerPrefs.SetInt("premi_ads_volte", ads_volte);
Debug.Log("ads_volte " + ads_volte);
}
/// <summary>
/// Derives spostamento_sx from the aspect ratio as (width/height - 4/3) * -38. At 1920x1080 the
/// ratio is 1.778, giving about -16.9; at 1024x768 it is 0.
/// </summary>
public virtual void controllo_risoluzione()
{
risoluzione_x = Screen.width;
risoluzione_y = Screen.height;
xx = risoluzione_x;
yy = xx / risoluzione_y;
spostamento_sx = (yy - 1.33333333f) * (-38);
}
/// <summary>
/// Clears progress in memory (sblocco 0..199, vinto_gara 0..98, codice_sblocco 0..18) and zeroes
/// four PlayerPrefs keys directly. The cleared arrays reach PlayerPrefs only when salva_iphone next
/// runs. The base unlocks are restored as in carica_iphone.
/// </summary>
public virtual void reset_completo()
{
n = 0;
while(n <= 199)
{
sblocco[n] = 0;
if (n < 99) vinto_gara[n] = 0;
if (n < 19) codice_sblocco[n] = 0;
n++;
}
PlayerPrefs.SetInt("acquisto_full", 0);
PlayerPrefs.SetInt("numero_livello_campionato", 0);
PlayerPrefs.SetInt("attivato_campionato", 0);
PlayerPrefs.SetInt("comprato_ads", 0);
sblocco[0] = 1;
sblocco[10] = 1;
sblocco[11] = 1;
sblocco[70] = 1;
nome_player = "Player";
}
/// <summary>
/// Runs the whole menu each frame in this order: audio and unlock flags, input capture, scrolling,
/// raycast, press detection, then drawing and button handling for the current page.
/// controllo_pressione reads the premuto_pulsante left by the previous frame's play_object calls,
/// and each page block draws before it handles its buttons.
/// </summary>
public virtual void Update() 
{
musica_source.volume = 0;
if (volume_disattivo == 0) musica_source.volume = 0.6f;
che_tipo_pagina = che_pagina;
// Stores the current page every frame under che_tipo_pagina; this script only writes it.
PlayerPrefs.SetInt("che_tipo_pagina", che_tipo_pagina);
sblocco_campionato = 0;
if (sblocco[10] == 1 && sblocco[11] == 1 && sblocco[12] == 1 && sblocco[13] == 1 && sblocco[14] == 1 && sblocco[15] == 1 && sblocco[16] == 1 && sblocco[17] == 1) sblocco_campionato = 1;
attivato_campionato = 0;
controllo_risoluzione();
// Blocks the main thread for 25 ms every frame. Scroll steps and press timings below count frames,
// so they depend on the resulting frame rate.
Thread.Sleep(25);
tempo_pressione_acquisto--;
acquisto_full = PlayerPrefs.GetInt("acquisto_full");
comprato_ads = PlayerPrefs.GetInt("comprato_ads");
// A nonzero acquisto_full marks every sblocco entry unlocked in memory each frame; it is saved
// with the rest when salva_iphone runs.
if (acquisto_full > 0) 
{
n = 0;
while(n <= 199)
{
sblocco[n] = 1;
n++;
}
}
// Keep last frame's positions before clearing, so drag deltas and touch-down and release edges can
// be found.
n = 0;
while(n <= 3)
{
touch_xo[n] = touch_x[n];
touch_yo[n] = touch_y[n];
n++;
}
n = 0;
while(n <= 3)
{
touch_x[n] = -1000;
touch_y[n] = -1000;
n++;
}
n = 0;
while(n < Input.touchCount)
{
Touch touch = Input.GetTouch(n);
touch_x[n] = touch.position.x;
touch_y[n] = touch.position.y;
n++;
}
xm = (int) Input.mousePosition.x;
ym = (int) Input.mousePosition.y;
// Mouse mode feeds the pointer as touch 0 even with no button down. premuto_pulsante therefore
// follows the pointer, and controllo_pressione only needs the click.
if (auto_iphone == 0)
{
touch_x[0] = xm;
touch_y[0] = ym;
n = 1;
while(n <= 3)
{
touch_x[n] = -1000;
touch_y[n] = -1000;
n++;
}
}
int pagina_scroll_prima;
// Input only moves the scroller while no snap animation is running.
if (spostamento == 0)
{
if (auto_iphone == 0)
{
pagina_scroll_old = pagina_scroll;
if (che_pagina != 0 && che_pagina != 2)
{
// An arrow key or the wheel steps one page. The upper limit is 4 on page 1, 2 on page 4 and 3
// otherwise, and hitting it cancels the move.
if (Input.GetButtonDown("right") || Input.GetAxis("Mouse ScrollWheel") > 0)//freccia destra
{
spostamento = 1;
pagina_scroll++;
v_int = 3;
if (che_pagina == 1) v_int = 4;
if (che_pagina == 4) v_int = 2;
if (pagina_scroll > v_int)
{
pagina_scroll = v_int;
spostamento = 0;
}
}
if (Input.GetButtonDown("left") || Input.GetAxis("Mouse ScrollWheel") < 0)//freccia sinistra
{
pagina_scroll--;
spostamento = -1;
if (pagina_scroll < 0)
{
pagina_scroll = 0;
}
}
if (spostamento != 0 && pagina_scroll_old != pagina_scroll && effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[1]);
}
}
if (auto_iphone == 1)
{
// A finger lifted this frame, or no finger at all: resolve the drag into a flick or a snap.
if (touch_xo[0] <= 0 || touch_x[0] <= 0)
{
pagina_scroll_prima = pagina_scroll;
if (che_pagina == 1 || che_pagina == 3 || che_pagina == 4)
{
// Keep only the stronger flick direction, so a drag that wobbled both ways moves a single page.
if (-aum_velo3 > aum_velo2)
{
aum_velo2 = 0.0f;
}
else
{
aum_velo3 = 0.0f;
}
// A rightward flick above 1 goes back a page, and a leftward one below -1 goes forward.
if (aum_velo2 > 1.0f)//+1
{
pagina_scroll--;
spostamento = -1;
}
if (aum_velo3 < -1.0f)//-1
{
pagina_scroll++;
spostamento = 1;
}
}
// No flick: snap to the band around spostamento_xm, where page k covers -60k ± 30, and animate
// toward it. Example: -100 lies in -150..-90, so page 2. Mathf.Sign(-100 + 120) is 1, so it steps
// left 7.2 a frame: -107.2, -114.4, -121.6, then snaps to -120. Mathf.Sign gives 1 for 0, so a
// resting scroller re-snaps each frame without moving.
if (che_pagina == 1 && spostamento == 0)
{
if (spostamento_xm >= (-30))
{
pagina_scroll = 0;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-90) && spostamento_xm <= (-30))
{
pagina_scroll = 1;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-150) && spostamento_xm <= (-90))
{
pagina_scroll = 2;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-210) && spostamento_xm <= (-150))
{
pagina_scroll = 3;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-370) && spostamento_xm <= (-210))
{
pagina_scroll = 4;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
}
// The track page uses bands with edges at -42, -126 and -210, while its pages sit 82 apart.
if (che_pagina == 3 && spostamento == 0)
{
if (spostamento_xm >= (-42))
{
pagina_scroll = 0;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-126) && spostamento_xm <= (-42))
{
pagina_scroll = 1;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-210) && spostamento_xm <= (-126))
{
pagina_scroll = 2;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-546) && spostamento_xm <= (-210))
{
pagina_scroll = 3;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
}
// Car page: anything right of -20 snaps to page 0, and anything down to -530 snaps to page 1. Page
// 2 is reached only by a flick or an arrow key.
if (che_pagina == 4 && spostamento == 0)
{
if (spostamento_xm >= (-20))
{
pagina_scroll = 0;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
if (spostamento_xm >= (-530) && spostamento_xm <= (-20))
{
pagina_scroll = 1;
spostamento = Mathf.Sign(spostamento_xm + pagina_scroll * spostamento_scroll);
}
}
if (spostamento != 0 && pagina_scroll_prima != pagina_scroll && effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[1]);
}
else
{
// Finger still down: move the scroller by 0.1 of the x drag since the last frame, recording strong
// drags as flick candidates. Example: moving 25 pixels right gives 2.5, which is stored in
// aum_velo2.
aum_velocita = (touch_xo[0] - touch_x[0]) * -0.1f;
if (aum_velocita <= 1.0f)
{
}
else
{
aum_velo2 = aum_velocita;
}
if (aum_velocita >= -1.0f)
{
}
else
{
aum_velo3 = aum_velocita;
}
spostamento_xm = spostamento_xm + aum_velocita;
}
}
// Clamp the target page to each page's range after flicks.
if (pagina_scroll < 0) pagina_scroll = 0;
if (che_pagina == 1 && pagina_scroll > 4) pagina_scroll = 4;
if (che_pagina == 3 && pagina_scroll > 3) pagina_scroll = 3;
if (che_pagina == 4 && pagina_scroll > 2) pagina_scroll = 2;
}
spostamento_scroll = 60;
spostamento_scroll_x = 0;
if (che_pagina == 3) spostamento_scroll = 82;
if (che_pagina == 4) spostamento_scroll = 40;
// Snap animation: move 12% of a page spacing per frame toward -pagina_scroll * spostamento_scroll,
// and stop exactly on it once passed. Flick speeds are cleared so that a finished snap does not
// trigger a new flick.
if (spostamento == -1)
{
aum_velo2 = 0.0f;
aum_velo3 = 0.0f;
spostamento_xm = spostamento_xm + spostamento_scroll * 0.12f;
if (spostamento_xm > (-pagina_scroll * spostamento_scroll + spostamento_scroll_x))
{
spostamento = 0;
spostamento_xm = (-pagina_scroll * spostamento_scroll + spostamento_scroll_x);
}
}
if (spostamento == 1)
{
aum_velo2 = 0.0f;
aum_velo3 = 0.0f;
spostamento_xm = spostamento_xm - spostamento_scroll * 0.12f;
if (spostamento_xm < (-pagina_scroll * spostamento_scroll + spostamento_scroll_x))
{
spostamento = 0;
spostamento_xm = (-pagina_scroll * spostamento_scroll + spostamento_scroll_x);
}
}
premuto_pulsante_tempo--;
xx2 = -200;
yy2 = -200;
xx3 = -200;
yy3 = -200;
// Raycast up to 100 units from the main camera through touch 0. Only a collider under the point
// gives a hit; otherwise the -200 markers stay.
if (touch_x[0] > 0)
{
Ray ray = Camera.main.ScreenPointToRay(new Vector3(touch_x[0],touch_y[0],0.0f));
RaycastHit hit = new RaycastHit();
if (Physics.Raycast(ray,out hit,100.0f))
{
xx3 = hit.point.x;
yy3 = hit.point.y;
xx2 = xx3;
yy2 = yy3;
}
}
// Uses the premuto_pulsante left by the previous frame's play_object calls.
controllo_pressione();
risoluzione_x = Screen.width;
risoluzione_y = Screen.height;
xx = risoluzione_x;
yy = xx / risoluzione_y;
molt_scala = yy / 6;
if (molt_scala > 0.11f)
{
molt_scala = 0.11f;
}
molt_scala = 0.1505f;
// The background, strip and line slots are drawn on every page. Slots 7 and 8 widen by (1 -
// spostamento_sx*0.02), about 1.34 at 16:9.
play_object(2);
object_animate[2].transform.localScale = new Vector3(molt_scala*1.01f,molt_scala*1.01f,molt_scala*1.01f);
object_animate[2].transform.position = new Vector3(-1.25f - spostamento_sx * 0.073964f,0.0f,0.01f);
play_object(7);
object_animate[7].transform.localScale = new Vector3(molt_scala*(1-spostamento_sx*0.02f),molt_scala,molt_scala);
object_animate[7].transform.position = new Vector3(0.0f,550.0f,0.005f);
play_object(8);
object_animate[8].transform.localScale = new Vector3(molt_scala*(1-spostamento_sx*0.02f),molt_scala,molt_scala);
object_animate[8].transform.position = new Vector3(0.0f,440.0f,0.003f);
// Clear the pressable quads; the page block below re-enables its own indices.
n = 0;
while(n <= 100)
{
pulsante_attivo[n] = 0;
n++;
}
if (che_pagina == 0)
{
pagina_scroll = 0;
spostamento_xm = 0;
pulsante_attivo[1] = 1;
pulsante_attivo[2] = 1;
pulsante_attivo[3] = 1;
pulsante_attivo[5] = 1;
pulsante_attivo[6] = 1;
pulsante_attivo[8] = 1;
pulsante_attivo[9] = 1;
pulsante_attivo[10] = 1;
pulsante_attivo[14] = 1;
pulsante_attivo[11] = 1;
object_animate[0].GetComponent<Renderer>().enabled = true;
object_animate[1].GetComponent<Renderer>().enabled = false;
object_animate[3].GetComponent<Renderer>().enabled = false;
object_animate[4].GetComponent<Renderer>().enabled = false;
object_animate[5].GetComponent<Renderer>().enabled = false;
object_animate[6].GetComponent<Renderer>().enabled = false;
play_object(0);
object_animate[0].transform.localScale = new Vector3(molt_scala,molt_scala,molt_scala);
object_animate[0].transform.position = new Vector3(0.0f,0.0f,0.0f);
// Button 1 opens page 1, starting 20 units right of the saved tipo_anni's position. For example,
// tipo_anni 2 starts at -100 and settles at -120.
if (premuto_pulsante == 1 && rilascio2 > 0)//gara
{
che_pagina = 1;
aumento_anim++;
play_anim(3,0,aumento_anim,0,7,0,20,1);
premuto_pulsante = -1;
pagina_scroll = tipo_anni;
spostamento = 1;
spostamento_xm = (-60) * tipo_anni + 20;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 2 && rilascio2 > 0)//opzioni
{
aumento_anim++;
play_anim(1,0,aumento_anim,0,7,0,20,1);
che_opzioni = 0;
spostamento_xm = 0;
che_pagina = 2;
premuto_pulsante = -1;
pagina_scroll = 0;
spostamento_xm = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
// Buttons 3, 10 and 14 only set PlayerPrefs flags, and this script never reads those flags back.
if (premuto_pulsante == 3 && rilascio2 > 0)//advv
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
PlayerPrefs.SetInt("premuto_adv", 10);
Debug.Log("hai premuto advvvvv");
premuto_pulsante = -1;
}
// The championship opens when the eight first-group tracks are unlocked or acquisto_full is 10;
// otherwise it raises a purchase request through acquisto.
if (premuto_pulsante == 11 && rilascio2 > 0)//campionato
{
if (sblocco_campionato == 1 || acquisto_full == 10)
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
Application.LoadLevel("campionato");
}
else
{
acquisto();
}
premuto_pulsante = -1;
}
// Stores progress percentages. percentuale_1 and _2 are 0 or 100, each from one flag. _3.._7 count
// wins over the eight tracks of each group times 12.5, so 8 wins make 100. _8 adds 5 per unlock
// among sblocco[70..115], and _9 adds 2.5 per win among vinto_gara[10..60].
if (premuto_pulsante == 10 && rilascio2 > 0)//game center
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
percentuale_1 = sblocco[12];
percentuale_2 = sblocco[71];
percentuale_3 = 0;
percentuale_4 = 0;
percentuale_5 = 0;
percentuale_6 = 0;
percentuale_7 = 0;
percentuale_8 = 0;
percentuale_9 = 0;
n = 0;
while(n <= 7)
{
percentuale_3 = percentuale_3 + vinto_gara[10 + n];
percentuale_4 = percentuale_4 + vinto_gara[20 + n];
percentuale_5 = percentuale_5 + vinto_gara[30 + n];
percentuale_6 = percentuale_6 + vinto_gara[40 + n];
percentuale_7 = percentuale_7 + vinto_gara[50 + n];
n++;
}
n = 70;
while(n <= 115)
{
percentuale_8 = percentuale_8 + sblocco[n];
n++;
}
n = 10;
while(n <= 60)
{
percentuale_9 = percentuale_9 + vinto_gara[n];
n++;
}
PlayerPrefs.SetInt("percentuale_1", percentuale_1 * 100);
PlayerPrefs.SetInt("percentuale_2", percentuale_2 * 100);
PlayerPrefs.SetInt("percentuale_3", (int) (percentuale_3 * 12.5f));
PlayerPrefs.SetInt("percentuale_4", (int) (percentuale_4 * 12.5f));
PlayerPrefs.SetInt("percentuale_5", (int) (percentuale_5 * 12.5f));
PlayerPrefs.SetInt("percentuale_6", (int) (percentuale_6 * 12.5f));
PlayerPrefs.SetInt("percentuale_7", (int) (percentuale_7 * 12.5f));
PlayerPrefs.SetInt("percentuale_8", percentuale_8 * 5);
PlayerPrefs.SetInt("percentuale_9", (int) (percentuale_9 * 2.5f));
PlayerPrefs.SetInt("premuto_game_center", 10);
premuto_pulsante = -1;
}
// Quick race: v_float starts at 0.99 and gains 1 per unlocked group among 1..4. Random.Range over
// floats is then truncated. With two groups unlocked, v_float is 2.99 and tipo_anni comes out 0, 1
// or 2. The track is chosen the same way from that group's unlocked tracks and capped at 7.
if (premuto_pulsante == 8 && rilascio2 > 0)//gara veloce
{
v_float = 0.99f;
n = 1;
while(n <= 4)
{
if (sblocco[n] > 0) v_float = v_float + 1;
n++;
}
tipo_anni = (int) UnityEngine.Random.Range(0,v_float);
v_float = 0.99f;
n = 0;
while(n <= 7)
{
if (sblocco[n + 10 + tipo_anni * 10] > 0) v_float = v_float + 1;
n++;
}
numero_livello = (int) UnityEngine.Random.Range(0,v_float);
if (numero_livello > 7) numero_livello = 7;
premuto_gara_veloce = 1;
// Car 0 of the chosen group is used. Its four stats are copied before saving so that salva_iphone
// stores them.
leggi_proprieta_auto();
tipo_auto = 0;
auto_proprieta[0] = auto_proprieta_tipo[0];
auto_proprieta[1] = auto_proprieta_tipo[1];
auto_proprieta[2] = auto_proprieta_tipo[2];
auto_proprieta[3] = auto_proprieta_tipo[3];
salva_iphone();
aumento_anim++;
play_anim(6,0,aumento_anim,0,7,0,20,1);
spostamento_xm = 0;
che_pagina = 6;
premuto_pulsante = -1;
pagina_scroll = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 9 && rilascio2 > 0)//exit
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
premuto_pulsante = -1;
Application.LoadLevel("uscita");
}
if (premuto_pulsante == 10 && rilascio2 > 0)//game center
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
premuto_pulsante = -1;
}
if (premuto_pulsante == 14 && rilascio2 > 0)//restore
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
PlayerPrefs.SetInt("premuto_restore", 10);
Debug.Log("hai premuto restoreee");
premuto_pulsante = -1;
}
}
// List page: buttons 0..4 pick a tipo_anni group, 5 goes home, and 17 cycles difficolta through
// 0..3.
if (che_pagina == 1)
{
premuto_gara_veloce = 0;
pulsante_attivo[0] = 1;
pulsante_attivo[1] = 1;
pulsante_attivo[2] = 1;
pulsante_attivo[3] = 1;
pulsante_attivo[4] = 1;
pulsante_attivo[5] = 1;
pulsante_attivo[16] = 1;
pulsante_attivo[17] = 1;
object_animate[0].GetComponent<Renderer>().enabled = false;
object_animate[1].GetComponent<Renderer>().enabled = false;
object_animate[4].GetComponent<Renderer>().enabled = false;
object_animate[3].GetComponent<Renderer>().enabled = true;
object_animate[5].GetComponent<Renderer>().enabled = false;
object_animate[6].GetComponent<Renderer>().enabled = false;
play_object(3);
object_animate[3].transform.localScale = new Vector3(molt_scala,molt_scala,molt_scala);
object_animate[3].transform.position = new Vector3(0.0f,0.0f,0.0f);
// A short tap (held fewer than 8 frames) on an unlocked group opens its tracks; a locked group
// calls acquisto.
if (premuto_pulsante >= 0 && premuto_pulsante <= 4 && rilascio2 > 0 && rilascio2 < 8)
{
if (sblocco[premuto_pulsante] == 1)
{
tipo_anni = premuto_pulsante;
che_pagina = 3;
aumento_anim++;
play_anim(4,0,aumento_anim,0,7,0,20,1);
// The track page's material is chosen per group, so slot 4 shows that group's artwork.
object_animate[4].GetComponent<Renderer>().sharedMaterial =(Material) Resources.Load("menu/Materials/track" + tipo_anni, typeof(Material));//crea materiale da file esterno, per generare Texture!
premuto_pulsante = -1;
numero_livello = 0;
// Scroll to the highest won track, with two tracks per scroll page. For example, track 5 gives
// page 2 and a start of -185, which snaps to -164.
n = 0;
while(n <= 7)
{
if (vinto_gara[n + 10 + tipo_anni * 10] > 0) numero_livello = n;
n++;
};
pagina_scroll = (int) (numero_livello * 0.5f);
spostamento = 1;
spostamento_xm = (-82) * numero_livello * 0.5f + 20;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
else
{
Debug.Log("1020");
acquisto();
}
}
if (premuto_pulsante == 5 && rilascio2 > 0)//home
{
aumento_anim++;
play_anim(0,0,aumento_anim,0,7,0,120,1);
spostamento_xm = 0;
che_pagina = 0;
premuto_pulsante = -1;
pagina_scroll = 0;
spostamento_xm = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 17 && rilascio2 > 0)
{
premuto_pulsante = -1;
difficolta = difficolta + 1;
if (difficolta > 3) difficolta = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
}
// Track page: buttons 0..7 pick a track of the current group, and 8 goes back to page 1.
if (che_pagina == 3)
{
premuto_gara_veloce = 0;
pulsante_attivo[0] = 1;
pulsante_attivo[1] = 1;
pulsante_attivo[2] = 1;
pulsante_attivo[3] = 1;
pulsante_attivo[4] = 1;
pulsante_attivo[5] = 1;
pulsante_attivo[6] = 1;
pulsante_attivo[7] = 1;
pulsante_attivo[8] = 1;
object_animate[0].GetComponent<Renderer>().enabled = false;
object_animate[1].GetComponent<Renderer>().enabled = false;
object_animate[4].GetComponent<Renderer>().enabled = true;
object_animate[3].GetComponent<Renderer>().enabled = false;
object_animate[5].GetComponent<Renderer>().enabled = false;
object_animate[6].GetComponent<Renderer>().enabled = false;
play_object(4);
object_animate[4].transform.localScale = new Vector3(molt_scala,molt_scala,molt_scala);
object_animate[4].transform.position = new Vector3(0.0f,0.0f,0.0f);
if (premuto_pulsante >= 0 && premuto_pulsante <= 7 && rilascio2 > 0 && rilascio2 < 8)
{
if (sblocco[premuto_pulsante + 10 + tipo_anni * 10] == 1)
{
che_pagina = 4;
numero_livello = premuto_pulsante;
// The car artwork depends on both the group and lingua.
object_animate[5].GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("menu/Materials/car" + tipo_anni + "" + lingua, typeof(Material));//crea materiale da file esterno, per generare Texture!
aumento_anim++;
play_anim(5,0,aumento_anim,0,7,0,20,1);
premuto_pulsante = -1;
tipo_auto = 0;
// Preselect the highest unlocked car, capped at 2 because the car scroller has pages 0..2.
n = 0;
while(n <= 3)
{
if (sblocco[n + 70 + tipo_anni * 10] > 0) tipo_auto = n;
n++;
};
if (tipo_auto > 2) tipo_auto = 2;
pagina_scroll = tipo_auto;
spostamento = 1;
spostamento_xm = (-40) * tipo_auto + 20;
Debug.Log("spostamento_xm  " + spostamento_xm);
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
else
{
Debug.Log("1117");
acquisto();
}
}
if (premuto_pulsante == 8 && rilascio2 > 0)//home
{
aumento_anim++;
play_anim(3,0,aumento_anim,0,7,0,20,1);
che_pagina = 1;
premuto_pulsante = -1;
pagina_scroll = tipo_anni;
spostamento = 1;
spostamento_xm = (-60) * tipo_anni + 20;
Debug.Log("quaaa111");
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
}
// Car page: buttons 0..3 pick a car if sblocco[70 + group*10 + car] is 1, and 7 goes back to the
// tracks.
if (che_pagina == 4)
{
pulsante_attivo[0] = 1;
pulsante_attivo[1] = 1;
pulsante_attivo[2] = 1;
pulsante_attivo[3] = 1;
pulsante_attivo[4] = 1;
pulsante_attivo[5] = 1;
pulsante_attivo[7] = 1;
object_animate[0].GetComponent<Renderer>().enabled = false;
object_animate[1].GetComponent<Renderer>().enabled = false;
object_animate[5].GetComponent<Renderer>().enabled = true;
object_animate[3].GetComponent<Renderer>().enabled = false;
object_animate[4].GetComponent<Renderer>().enabled = false;
object_animate[6].GetComponent<Renderer>().enabled = false;
play_object(5);
object_animate[5].transform.localScale = new Vector3(molt_scala,molt_scala,molt_scala);
object_animate[5].transform.position = new Vector3(0.0f,0.0f,0.0f);
if (premuto_pulsante >= 0 && premuto_pulsante < 4 && rilascio2 > 0 && rilascio2 < 8)
{
if (sblocco[premuto_pulsante + 70 + tipo_anni * 10] == 1)
{
// Copy car tipo_auto's four stats from stride-5 storage (car 2 reads auto_proprieta_tipo[10..13]),
// save, then show the loading page.
tipo_auto = premuto_pulsante;
auto_proprieta[0] = auto_proprieta_tipo[tipo_auto * 5];
auto_proprieta[1] = auto_proprieta_tipo[1 + tipo_auto * 5];
auto_proprieta[2] = auto_proprieta_tipo[2 + tipo_auto * 5];
auto_proprieta[3] = auto_proprieta_tipo[3 + tipo_auto * 5];
salva_iphone();
aumento_anim++;
play_anim(6,0,aumento_anim,0,7,0,20,1);
spostamento_xm = 0;
che_pagina = 6;
premuto_pulsante = -1;
pagina_scroll = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
else
{
Debug.Log("1202");
acquisto();
}
}
if (premuto_pulsante == 7 && rilascio2 > 0)//home
{
aumento_anim++;
play_anim(4,0,aumento_anim,0,7,0,20,1);
che_pagina = 3;
premuto_pulsante = -1;
pagina_scroll = (int) (numero_livello * 0.5f);
spostamento = 1;
spostamento_xm = (-82) * numero_livello * 0.5f + 20;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
}
// Options page: buttons 13..15 switch to tabs 0..2 and 23 opens tab 3. The remaining buttons
// toggle settings that salva_iphone stores the next time it runs.
if (che_pagina == 2)
{
pulsante_attivo[6] = 1;
pulsante_attivo[8] = 1;
pulsante_attivo[13] = 1;
pulsante_attivo[14] = 1;
pulsante_attivo[15] = 1;
if (che_opzioni == 0)
{
pulsante_attivo[0] = 1;
pulsante_attivo[2] = 1;
pulsante_attivo[3] = 1;
pulsante_attivo[38] = 1;
pulsante_attivo[35] = 1;
}
if (che_opzioni == 1)
{
pulsante_attivo[1] = 1;
pulsante_attivo[12] = 1;
}
if (che_opzioni == 2)
{
pulsante_attivo[10] = 1;
pulsante_attivo[23] = 1;
pulsante_attivo[24] = 1;
}
if (che_opzioni == 3)
{
pulsante_attivo[31] = 1;
pulsante_attivo[32] = 1;
}
object_animate[0].GetComponent<Renderer>().enabled = false;
object_animate[1].GetComponent<Renderer>().enabled = true;
object_animate[3].GetComponent<Renderer>().enabled = false;
object_animate[4].GetComponent<Renderer>().enabled = false;
object_animate[5].GetComponent<Renderer>().enabled = false;
object_animate[6].GetComponent<Renderer>().enabled = false;
play_object(1);
object_animate[1].transform.localScale = new Vector3(molt_scala,molt_scala,molt_scala);
object_animate[1].transform.position = new Vector3(0.0f,0.0f,0.0f);
if (premuto_pulsante == 0 && rilascio2 > 0)//flip
{
flip_controllo = 1 - flip_controllo;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 2 && rilascio2 > 0)//classico
{
controllo_tipo = 0;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
// Choosing tilt also turns auto_accelerazione on.
if (premuto_pulsante == 3 && rilascio2 > 0)//tilt
{
controllo_tipo = 2;
auto_accelerazione = 1;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 38 && rilascio2 > 0)//tocco
{
controllo_tipo = 1;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 6 && rilascio2 > 0)//home
{
aumento_anim++;
play_anim(0,0,aumento_anim,0,7,0,120,1);
spostamento_xm = 0;
che_pagina = 0;
premuto_pulsante = -1;
pagina_scroll = 0;
spostamento_xm = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 24 && rilascio2 > 0)//pit_stop
{
pist_stop_carriera = 1 - pist_stop_carriera;
premuto_pulsante = -1;
pagina_scroll = 0;
spostamento_xm = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 35 && rilascio2 > 0)//acc auto
{
auto_accelerazione = 1 - auto_accelerazione;
premuto_pulsante = -1;
pagina_scroll = 0;
spostamento_xm = 0;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante >= 13 && premuto_pulsante <= 15 && rilascio2 > 0)
{
che_opzioni = premuto_pulsante - 13;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 1 && rilascio2 > 0)//volume
{
volume_disattivo = 1 - volume_disattivo;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
// The click is checked after toggling, so turning effects on plays it and turning them off does
// not.
if (premuto_pulsante == 12 && rilascio2 > 0)//effetti
{
effetti_disattivo = 1 - effetti_disattivo;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 10 && rilascio2 > 0)//lingua
{
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
premuto_pulsante = -1;
}
if (premuto_pulsante == 23 && rilascio2 > 0)//credit
{
che_opzioni = 3;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
if (premuto_pulsante == 31 && rilascio2 > 0)
{
che_opzioni = 0;
premuto_pulsante = -1;
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
// Button 32 wipes progress through reset_completo and returns to tab 0.
if (premuto_pulsante == 32 && rilascio2 > 0)
{
che_opzioni = 0;
premuto_pulsante = -1;
reset_completo();
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
}
// Loading page: on the second Update after entering, the race scene loads.
if (che_pagina == 6)
{
pulsante_attivo[0] = 1;
pulsante_attivo[1] = 1;
pulsante_attivo[2] = 1;
pulsante_attivo[3] = 1;
pulsante_attivo[4] = 1;
pulsante_attivo[5] = 1;
pulsante_attivo[6] = 1;
object_animate[0].GetComponent<Renderer>().enabled = false;
object_animate[1].GetComponent<Renderer>().enabled = false;
object_animate[3].GetComponent<Renderer>().enabled = false;
object_animate[4].GetComponent<Renderer>().enabled = false;
object_animate[5].GetComponent<Renderer>().enabled = false;
object_animate[6].GetComponent<Renderer>().enabled = true;
play_object(6);
object_animate[6].transform.localScale = new Vector3(molt_scala,molt_scala,molt_scala);
object_animate[6].transform.position = new Vector3(0.0f,0.0f,0.0f);
tempo_carica++;
if (tempo_carica == 2) Application.LoadLevel("simple_racing");
}
// Start sets android_attivo to 1, so Escape is handled on every page. Away from home it returns
// home; on home it loads the exit scene.
if (android_attivo == 1 || (auto_iphone == 0 && che_pagina != 0))
{
if (Input.GetKeyDown(KeyCode.Escape))
{
if (che_pagina != 0)
{
aumento_anim++;
play_anim(0,0,aumento_anim,0,7,0,120,1);
spostamento_xm = 0;
che_pagina = 0;
premuto_pulsante = -1;
pagina_scroll = 0;
spostamento_xm = 0;
}
else
{
premuto_pulsante = -1;
Application.LoadLevel("uscita");
}
if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[0]);
}
}
}
/// <summary>
/// Shows the player name on page 1 once slot 3's entry animation reaches frame 20. Mouse mode uses
/// a text field; touch mode uses a button that opens the on-screen keyboard. Typed text is cut to
/// 11 characters and saved when the keyboard reports done.
/// </summary>
public virtual void OnGUI() 
{
GUI.skin.font = f;
GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
n = 0;
while(n <= 7)
{
n++;
}
if (che_pagina == 1 && frames_anim[3] >= 20)
{
if (auto_iphone == 0)
{
Rect rect = new Rect();
rect.x = risoluzione_x - 220;
rect.y = 20;
rect.width = 200;
rect.height = 50;
nome_player = GUI.TextField(rect, nome_player, 12);
}
if (auto_iphone == 1)
{
if (GUI.Button(new Rect(risoluzione_x - 260, 10, 250, 50), "" + nome_player)) fase_inserimento_nome = 1;
if (fase_inserimento_nome == 1)
{
level_s = "";
// Opened once; phase 2 then copies keyboard.text into nome_player on every GUI call until done.
keyboard = TouchScreenKeyboard.Open(nome_player, TouchScreenKeyboardType.Default, false, false, false, false, level_s);
fase_inserimento_nome = 2;
}
if (fase_inserimento_nome == 2)
{
if (keyboard != null)
{
nome_player = keyboard.text;
v_int = nome_player.Length;
// Rebuilds the first 11 characters and writes them back, so the keyboard also shows the shortened
// name.
if (v_int > 11)
{
v_int = 11;
level_s = "";
int c = 0;
while(c < v_int)
{
ss2 = nome_player.Substring(c,1);
level_s = level_s + ss2;
c++;
}
nome_player = level_s;
keyboard.text = level_s;
}
}
if (keyboard.done)
{
fase_inserimento_nome = 0;
salva_iphone();
}
}
}
}
// A name equal to this fixed string stores acquisto_full as 10, which Update then turns into every
// sblocco entry being set.
if (nome_player == "UNLOCK_CODE_PLACEHOLDER") PlayerPrefs.SetInt("acquisto_full", 10);
}
/// <summary>
/// Arms slot num to run from frame start to finish at anim_speed per Update, and stores the layer
/// bounds. Nothing happens unless number differs from the last call's, so repeating an id does not
/// restart the animation. Clearing premuto_pulsante and rilascio2 stops the press that caused a
/// page change from firing on the new page. Start and finish are capped at the slot's
/// max_frames_import.
/// </summary>
public virtual void play_anim(int num,int tipo,int number,int start_layers,int finish_layers,int start,int finish,float anim_speed) 
{
if (anim_numero[num] != number)
{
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
/// First pass over an animation text file. It skips three header lines, reads the frame count and
/// the quad count, and reserves space for frames 0..max plus one extra frame-sized block. Example:
/// a quad count of 14 and 120 frames need 15*19*121 + 15*19 = 34770 floats.
/// </summary>
public virtual void read_data_pre_anim(int num,string path2) 
{
asset = (TextAsset) Resources.Load(path2, typeof(TextAsset));
divisore = 100000;
sr = new StreamReader(new MemoryStream(asset.bytes));
level_s = sr.ReadLine();
level_s = sr.ReadLine();
level_s = sr.ReadLine();
level_s = sr.ReadLine();
max_frames_import[num] = int.Parse(level_s);
level_s = sr.ReadLine();
numero_objects[num] = int.Parse(level_s);
partenza_array_anim[num] = dimensione_array_anim;
dimensione_array_anim = dimensione_array_anim + (numero_objects[num] + 1) * max_vertex * (max_frames_import[num] + 1) + (numero_objects[num] + 1) * max_vertex;
sr.Close();
}
/// <summary>
/// Second pass. After the same header and one more line, it reads frames 0..max_frames_import
/// inclusive, each with quads 0..numero_objects. Each quad is 19 lines followed by one skipped
/// line. Values 0..15 are divided by 100000, the y corners 4..7 by -100000 so they flip sign, and
/// 16..18 are kept raw. It depends on read_data_pre_anim having set partenza_array_anim and
/// vertex's size.
/// </summary>
public virtual void read_anim(int num,string path2) 
{
asset = (TextAsset) Resources.Load(path2, typeof(TextAsset));
divisore = 100000;
sr = new StreamReader(new MemoryStream(asset.bytes));
level_s = sr.ReadLine();
level_s = sr.ReadLine();
level_s = sr.ReadLine();
level_s = sr.ReadLine();
max_frames_import[num] = int.Parse(level_s);
level_s = sr.ReadLine();
numero_objects[num] = int.Parse(level_s);
level_s = sr.ReadLine();
divisore = 100000;
ff = 0;
while(ff <= max_frames_import[num])
{
n = 0;
while(n <= numero_objects[num])
{
v_int = max_vertex * n + max_vertex * (numero_objects[num] + 1) * ff + partenza_array_anim[num];
level_s = sr.ReadLine();
vertex[v_int + 0] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 1] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 2] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 3] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 4] = float.Parse(level_s) / (-divisore);
level_s = sr.ReadLine();
vertex[v_int + 5] = float.Parse(level_s) / (-divisore);
level_s = sr.ReadLine();
vertex[v_int + 6] = float.Parse(level_s) / (-divisore);
level_s = sr.ReadLine();
vertex[v_int + 7] = float.Parse(level_s) / (-divisore);
level_s = sr.ReadLine();
vertex[v_int + 8] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 9] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 10] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 11] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 12] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 13] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 14] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 15] = float.Parse(level_s) / divisore;
level_s = sr.ReadLine();
vertex[v_int + 16] = float.Parse(level_s);
level_s = sr.ReadLine();
vertex[v_int + 17] = float.Parse(level_s);
level_s = sr.ReadLine();
vertex[v_int + 18] = float.Parse(level_s);
level_s = sr.ReadLine();
n++;
}
ff++;
}
level_s = sr.ReadLine();
sr.Close();
}
/// <summary>
/// Builds the mesh for slot num from frame `frames`, which is still 0 during Start, with one quad
/// per object. Each quad gets four vertices, UVs from entries 12..15, and triangles (0,1,2) and
/// (1,3,2). play_object later rewrites vertices, UVs and colours but keeps these triangles, so the
/// quad count must stay the same afterwards.
/// </summary>
public virtual void create_static_object(int num) 
{
MeshFilter filter =(MeshFilter) object_animate[num].GetComponent(typeof(MeshFilter));
Mesh mesh = filter.mesh;
max_vert = (numero_objects[num] + 1) * 4;
mesh.Clear();
Vector3[] newVertices = new Vector3[max_vert];
Vector2[] newUV = new Vector2[max_vert];
int[] newTriangles = new int[max_vert * 3];
numero = 0;
int jjj;

{
jjj = 0;
while (jjj <= numero_objects[num])
{
v_int = jjj * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
newVertices[0 + numero * 4] = new Vector3(posx + vertex[v_int + 0],posy + vertex[v_int + 4], 0.0f);
newVertices[1 + numero * 4] = new Vector3(posx + vertex[v_int + 1],posy + vertex[v_int + 5], 0.0f);
newVertices[2 + numero * 4] = new Vector3(posx + vertex[v_int + 2],posy + vertex[v_int + 6], 0.0f);
newVertices[3 + numero * 4] = new Vector3(posx + vertex[v_int + 3],posy + vertex[v_int + 7], 0.0f);
rif_u0 = vertex[v_int + 12];//start_UV_texture
rif_u1 = vertex[v_int + 13];//end_UV_texture
rif_v0 = vertex[v_int + 14];//start_UV_texture
rif_v1 = vertex[v_int + 15];//end_UV_texture
newUV[0 + numero * 4] =new Vector2(rif_u0,rif_v0);
newUV[1 + numero * 4] =new Vector2(rif_u1,rif_v0);
newUV[2 + numero * 4] =new Vector2(rif_u0,rif_v1);
newUV[3 + numero * 4] =new Vector2(rif_u1,rif_v1);
newTriangles[0 + numero * 6] = 0 + numero * 4;
newTriangles[1 + numero * 6] = 1 + numero * 4;
newTriangles[2 + numero * 6] = 2 + numero * 4;
newTriangles[3 + numero * 6] = 1 + numero * 4;
newTriangles[4 + numero * 6] = 3 + numero * 4;
newTriangles[5 + numero * 6] = 2 + numero * 4;
numero++;
jjj++;
}
}
mesh.vertices = newVertices;
mesh.uv = newUV;
mesh.triangles = newTriangles;
mesh.RecalculateNormals();
}
/// <summary>
/// Advances slot num's frame, then rewrites every quad's corners, UVs and colours for that frame. A
/// posx of 500 moves a quad off screen to hide it, spostamento_xm scrolls it, and spostamento_sx
/// tracks the screen edge. It also hit-tests the raycast point against each quad, setting
/// premuto_pulsante, and drags the options slider.
/// </summary>
public virtual void play_object(int num)
{
MeshFilter filter =(MeshFilter) object_animate[num].GetComponent(typeof(MeshFilter));
Mesh mesh = filter.mesh;
Vector3[] vertici = mesh.vertices;
Vector3[] newVertices = new Vector3[((vertici).Length)];
Vector2[] newUV = new Vector2[((vertici).Length)];
Color[] newColor = new Color[((vertici).Length)];
// Example: with mode 0, finish 120 and speed 1, the frame reaches 121 after the last step and is
// held at 120. In mode 1 it wraps to the start frame instead.
frames_anim[num] = frames_anim[num] + anim_mode_velocity[num];
if (frames_anim[num] > anim_mode_finish[num])
{
if (anim_mode[num] == 1)
{
frames_anim[num] = anim_mode_start[num];
}
else
{
frames_anim[num] = anim_mode_finish[num];
}
}
frames =(int) frames_anim[num];
full_s = false;
numero = 0;
posz = 0;
// Car stats are refilled for the current group every frame the car page is drawn, for the stat
// bars below.
if (num == 5) leggi_proprieta_auto();
int jjj;
{
jjj = 0;
while (jjj <= numero_objects[num])
{
v_int = jjj * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
// Alpha comes from the frame data unless an options rule below dims the quad.
alpha = vertex[v_int + 8];
posx = 0;
posy = 0;
if (num == 0)
{
// Home quads 0, 7 and 9 end up unshifted, 14 moves by -spostamento_sx, and 1..4, 8 and 11 move by
// +spostamento_sx. Quads 5, 6 and 9 are pushed off by 500, quad 10 whenever android_attivo is 1,
// and quad 3 by a further 600 once comprato_ads is nonzero.
if (jjj == 0 || jjj == 7 || jjj == 9) posx = spostamento_sx;
if (jjj == 0 || jjj == 7 || jjj == 9 || jjj == 14) posx = posx - spostamento_sx;
if (jjj == 9) posx = posx + 500;
if (jjj == 10 && (auto_iphone == 0 || android_attivo == 1)) posx = 500;
if (jjj == 1 || jjj == 2 || jjj == 3 || jjj == 4 || jjj == 8 || jjj == 11) posx = posx + spostamento_sx;
if (jjj == 3 && comprato_ads != 0) posx = posx + 600;
if (jjj == 5 || jjj == 6) posx = posx + 500;
}
if (num == 3)
{
// Page 1: overlays 7..10 hide once groups 1..4 are unlocked, and markers 11..15 show only when all
// eight wins of groups 0..4 exist. Quads below 16, other than 5 and 6, scroll.
if (jjj == 7 && sblocco[1] == 1) posx = 500;
if (jjj == 8 && sblocco[2] == 1) posx = 500;
if (jjj == 9 && sblocco[3] == 1) posx = 500;
if (jjj == 10 && sblocco[4] == 1) posx = 500;
if (jjj == 6) posy = -0.4f;
if (jjj == 11)
{
posx = 0;
if (vinto_gara[10] == 0 || vinto_gara[11] == 0 || vinto_gara[12] == 0 || vinto_gara[13] == 0 || vinto_gara[14] == 0 || vinto_gara[15] == 0 || vinto_gara[16] == 0 || vinto_gara[17] == 0) posx = 500;
}
if (jjj == 12)
{
posx = 0;
if (vinto_gara[20] == 0 || vinto_gara[21] == 0 || vinto_gara[22] == 0 || vinto_gara[23] == 0 || vinto_gara[24] == 0 || vinto_gara[25] == 0 || vinto_gara[26] == 0 || vinto_gara[27] == 0) posx = 500;
}
if (jjj == 13)
{
posx = 0;
if (vinto_gara[30] == 0 || vinto_gara[31] == 0 || vinto_gara[32] == 0 || vinto_gara[33] == 0 || vinto_gara[34] == 0 || vinto_gara[35] == 0 || vinto_gara[36] == 0 || vinto_gara[37] == 0) posx = 500;
}
if (jjj == 14)
{
posx = 0;
if (vinto_gara[40] == 0 || vinto_gara[41] == 0 || vinto_gara[42] == 0 || vinto_gara[43] == 0 || vinto_gara[44] == 0 || vinto_gara[45] == 0 || vinto_gara[46] == 0 || vinto_gara[47] == 0) posx = 500;
}
if (jjj == 15)
{
posx = 0;
if (vinto_gara[50] == 0 || vinto_gara[51] == 0 || vinto_gara[52] == 0 || vinto_gara[53] == 0 || vinto_gara[54] == 0 || vinto_gara[55] == 0 || vinto_gara[56] == 0 || vinto_gara[57] == 0) posx = 500;
}
if (jjj == 16 || jjj == 17) posx = posx - spostamento_sx;
if (jjj == 6 || jjj == 5) posx = posx + spostamento_sx;
if (jjj < 16 && jjj != 5 && jjj != 6) posx = posx + spostamento_xm;
}
if (num == 4)
{
// Track page: quads 0..7 and 11..26 scroll. Overlays 10..17 hide for unlocked tracks, and markers
// 19..26 hide for tracks not yet won.
if (jjj <= 7) posx = posx + spostamento_xm;
if (jjj >= 11 && jjj <= 26) posx = posx + spostamento_xm;
if (jjj >= 8 && jjj <= 9) posx = posx + spostamento_sx;
if (jjj == 9) posy = 0.4f;
if (jjj == 10 && sblocco[10 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 11 && sblocco[11 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 12 && sblocco[12 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 13 && sblocco[13 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 14 && sblocco[14 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 15 && sblocco[15 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 16 && sblocco[16 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 17 && sblocco[17 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 19 && vinto_gara[10 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 20 && vinto_gara[11 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 21 && vinto_gara[12 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 22 && vinto_gara[13 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 23 && vinto_gara[14 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 24 && vinto_gara[15 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 25 && vinto_gara[16 + tipo_anni * 10] == 0) posx = 500;
if (jjj == 26 && vinto_gara[17 + tipo_anni * 10] == 0) posx = 500;
}
if (num == 5)
{
// Car page: every quad except 6, 7 and 24 scrolls, and overlays 20..23 hide for unlocked cars.
if (jjj != 6 && jjj != 7 && jjj != 24) posx = posx + spostamento_xm;
if (jjj == 6) posy = 0.4f;
if (jjj == 6 || jjj == 7) posx = posx + spostamento_sx;
if (jjj == 20 && sblocco[70 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 21 && sblocco[71 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 22 && sblocco[72 + tipo_anni * 10] == 1) posx = 500;
if (jjj == 23 && sblocco[73 + tipo_anni * 10] == 1) posx = 500;
}
// Options: quad 9 follows the slider value, and tab quads 13..15 are dimmed to 0.5 except the open
// tab. Each tab hides other tabs' quads. The two unselected control-type buttons among 2, 3 and 38
// are dimmed to 0.35.
if (num == 1)
{
if (jjj == 6 || jjj == 7) posx = posx + spostamento_sx;
if (jjj == 9) posx = 0 + aum_pressione_barra;
if (che_opzioni == 0)
{
if (jjj == 14 || jjj == 15) alpha = 0.5f;
if (jjj >= 17 && jjj <= 21) posx = 500;
if (jjj >= 23 && jjj <= 34) posx = 500;
if (jjj == 1 || jjj == 10 || jjj == 12) posx = 500;
if (auto_accelerazione == 1)
{
if (jjj == 4 || jjj == 39) if (flip_controllo == 0) posx = 500;
if (jjj == 46 || jjj == 39) if (flip_controllo == 1) posx = 500;
}
if (auto_iphone == 0)
{
if (jjj == 0 || jjj == 16 || jjj == 22 || jjj == 2 || jjj == 3 || jjj == 4 || jjj == 5) posx = 500;
if (jjj >= 38 && jjj <= 50) posx = 500;
if (jjj >= 35 && jjj <= 37)
{
posx = -25;
posy = 20;
}
if (jjj >= 8 && jjj <= 9) posy = 20;
}
}
if (che_opzioni == 1)
{
if (jjj == 13 || jjj == 15) alpha = 0.5f;
if (jjj >= 23 && jjj <= 34) posx = 500;
if (jjj == 10 || jjj == 0 || jjj == 16 || jjj == 22 || jjj == 4 || jjj == 5) posx = 500;
if (jjj == 2 || jjj == 3 || jjj == 8 || jjj == 9) posx = 500;
if (jjj >= 35 && jjj <= 50) posx = 500;
}
if (che_opzioni == 2)
{
if (jjj == 13 || jjj == 14) alpha = 0.5f;
if (jjj == 2 || jjj == 3 || jjj == 8 || jjj == 9 || jjj == 0 || jjj == 12 || jjj == 1 || jjj == 4 || jjj == 5) posx = 500;
if (jjj >= 16 && jjj <= 22) posx = 500;
if (jjj >= 29 && jjj <= 50) posx = 500;
}
if (che_opzioni == 3)
{
if (jjj >= 0 && jjj <= 50) posx = 500;
if (jjj >= 29 && jjj <= 34) posx = 0;
}
if (controllo_tipo == 0)
if (jjj == 3 || jjj == 38) alpha = 0.35f;
if (controllo_tipo == 1)
if (jjj == 2 || jjj == 3) alpha = 0.35f;
if (controllo_tipo == 2)
if (jjj == 2 || jjj == 38) alpha = 0.35f;
if (jjj == 24 || jjj == 28 || jjj == 27) posx = posx +500;
if (jjj == 13 || jjj == 14 || jjj == 15) posx = posx - spostamento_sx * 0.85f;
}
dx = 0;
if (premuto_pulsante == jjj && num != 2) dx = 0.75f;
if (num == 3)
{
if (premuto_pulsante == 1 && jjj == 8) dx = 0.75f;
if (premuto_pulsante == 2 && jjj == 9) dx = 0.75f;
if (premuto_pulsante == 3 && jjj == 10) dx = 0.75f;
if (premuto_pulsante == 4 && jjj == 7) dx = 0.75f;
}
if (num == 4)
if (premuto_pulsante >= 1)
if (jjj == 10 + premuto_pulsante) dx = 0.75f;
dx2 = 0;
dx = 0;
// Stat bars: the right corners shift by (base minus car stat) times a scale. Entry 0, with base
// 0.0223 against 0.0197 for car 0 of group 0, gives -7.8. Entry 3, with 3.25 against 3.00, gives
// -3.375.
if (num == 5)
{
if (jjj == 9) dx2 = (auto_proprieta_base[0] - auto_proprieta_tipo[0 + 0]) * (-3000);
if (jjj == 8) dx2 = (auto_proprieta_base[1] - auto_proprieta_tipo[1 + 0]) * (-700);
if (jjj == 10) dx2 = (auto_proprieta_base[3] - auto_proprieta_tipo[3 + 0]) * (-13.5f);
if (jjj == 12) dx2 = (auto_proprieta_base[0] - auto_proprieta_tipo[0 + 5]) * (-3000);
if (jjj == 11) dx2 = (auto_proprieta_base[1] - auto_proprieta_tipo[1 + 5]) * (-700);
if (jjj == 13) dx2 = (auto_proprieta_base[3] - auto_proprieta_tipo[3 + 5]) * (-13.5f);
if (jjj == 15) dx2 = (auto_proprieta_base[0] - auto_proprieta_tipo[0 + 10]) * (-3000);
if (jjj == 14) dx2 = (auto_proprieta_base[1] - auto_proprieta_tipo[1 + 10]) * (-700);
if (jjj == 16) dx2 = (auto_proprieta_base[3] - auto_proprieta_tipo[3 + 10]) * (-13.5f);
if (jjj == 18) dx2 = (auto_proprieta_base[0] - auto_proprieta_tipo[0 + 15]) * (-3000);
if (jjj == 17) dx2 = (auto_proprieta_base[1] - auto_proprieta_tipo[1 + 15]) * (-700);
if (jjj == 19) dx2 = (auto_proprieta_base[3] - auto_proprieta_tipo[3 + 15]) * (-13.5f);
}
// Slots 7 and 8 are parked at y 555 except for the one or two quads the current page uses. Slot
// 7's dx grows those quads by 8 or 4 on each side.
if (num == 7)
{
posy = 555;
if (jjj == 0 && che_pagina == 0)
{
posy = 25;
dx = 8;
}
if (jjj == 0 && che_pagina == 1)
{
posy = 28;
dx = 4;
}
if (jjj == 1 && che_pagina == 1)
{
posy = -30;
dx = 4;
}
if (jjj == 0 && che_pagina == 3)
{
posy = 28;
dx = 4;
}
if (jjj == 1 && che_pagina == 3)
{
posy = -30;
dx = 4;
}
if (jjj == 0 && che_pagina == 4)
{
posy = 28;
dx = 4;
}
if (jjj == 1 && che_pagina == 4)
{
posy = -30;
dx = 4;
}
}
if (num == 8)
{
posy = 555;
if (jjj == 0 && che_pagina == 0) posy = 11;
if (jjj == 0 && che_pagina == 1) posy = 18;
if (jjj == 1 && che_pagina == 1) posy = -19;
if (jjj == 0 && che_pagina == 3) posy = 18;
if (jjj == 1 && che_pagina == 3) posy = -19;
if (jjj == 0 && che_pagina == 4) posy = 18;
if (jjj == 1 && che_pagina == 4) posy = -19;
}
// Position always comes from the quad's own data; the v_int overrides below only change which
// quad's UVs and colours are drawn.
newVertices[0 + numero * 4] = new Vector3(posx + vertex[v_int + 0] - dx, posy + vertex[v_int + 4] + dx, 0.0f);
newVertices[1 + numero * 4] = new Vector3(posx + vertex[v_int + 1] + dx + dx2, posy + vertex[v_int + 5] + dx, 0.0f);
newVertices[2 + numero * 4] = new Vector3(posx + vertex[v_int + 2] - dx, posy + vertex[v_int + 6] - dx, 0.0f);
newVertices[3 + numero * 4] = new Vector3(posx + vertex[v_int + 3] + dx + dx2, posy + vertex[v_int + 7] - dx, 0.0f);
if (num == 1)
{
// Option toggles take quad 19's artwork when active: volume or effects not disabled, pit stop or
// auto acceleration on. With flip_controllo 1, the pairs 4/47, 5/46 and 39/40 swap artwork.
if (jjj == 20 && volume_disattivo == 0) v_int = 19 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 21 && effetti_disattivo == 0) v_int = 19 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 28 && pist_stop_carriera == 1) v_int = 19 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 36 && auto_accelerazione == 1) v_int = 19 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (flip_controllo == 0 && auto_accelerazione == 1)
{
if (jjj == 40) v_int = 39 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
}
if (flip_controllo == 1)
{
if (jjj == 46) v_int = 4 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 47) v_int = 5 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 4) v_int = 47 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 5) v_int = 46 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 39) v_int = 40 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 40) v_int = 39 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 22) v_int = 19 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
}
}
if (num == 3)
{
// Quad 17 picks one of four artworks by difficolta: 17..20, or 24..27 for lingua 1. lingua 1 also
// swaps quads 6, 11 and 16.
if (jjj == 17) v_int = (17 + difficolta) * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (lingua == 1)
{
if (jjj == 6) v_int = 21 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 11) v_int = 22 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 16) v_int = 23 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 17) v_int = (24 + difficolta) * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
}
}
if (num == 4)
if (lingua == 1)
if (jjj == 9) v_int = 27 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (num == 5)
if (lingua == 1)
if (jjj == 6) v_int = 25 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
// Home: quad 11 shows artwork 13 while the championship is locked. lingua 1 maps quads 1, 2, 3, 8
// and 11 to artwork 15, 16, 20, 17 and 18, or 19 when locked.
if (num == 0)
{
if (jjj == 11 && sblocco_campionato == 0) v_int = 13 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (lingua == 1)
{
if (jjj == 1) v_int = 15 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 2) v_int = 16 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 3) v_int = 20 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 2) v_int = 16 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 8) v_int = 17 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 11) v_int = 18 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
if (jjj == 11 && sblocco_campionato == 0) v_int = 19 * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
}
}
rif_u0 = vertex[v_int + 12];//start_UV_texture
rif_u1 = vertex[v_int + 13];//end_UV_texture
rif_v0 = vertex[v_int + 14];//start_UV_texture
rif_v1 = vertex[v_int + 15];//end_UV_texture
newUV[0 + numero * 4] =new Vector2(rif_u0,rif_v0);
newUV[1 + numero * 4] =new Vector2(rif_u1,rif_v0);
newUV[2 + numero * 4] =new Vector2(rif_u0,rif_v1);
newUV[3 + numero * 4] =new Vector2(rif_u1,rif_v1);
c_red = vertex[v_int + 9];//start color red;
c_green = vertex[v_int + 10];//end color green;
c_blu = vertex[v_int + 11];//end color blu;
newColor[0 + numero * 4] =new Color(c_red, c_green,c_blu, alpha);
newColor[1 + numero * 4] =new Color(c_red, c_green,c_blu, alpha);
newColor[2 + numero * 4] =new Color(c_red, c_green,c_blu, alpha);
newColor[3 + numero * 4] =new Color(c_red, c_green,c_blu, alpha);
newUV[0 + numero * 4] =new Vector2(rif_u0,rif_v0);
newUV[1 + numero * 4] =new Vector2(rif_u1,rif_v0);
newUV[2 + numero * 4] =new Vector2(rif_u0,rif_v1);
newUV[3 + numero * 4] =new Vector2(rif_u1,rif_v1);
// Restore the quad's own index so the hit tests below use its real bounds.
v_int = jjj * max_vertex + (numero_objects[num] + 1) * frames * max_vertex + partenza_array_anim[num];
numero++;
if (xx3 > (-100) && num == 1 && jjj == 8)
{
if (xx3 > (posx + vertex[v_int + 0])*molt_scala && xx3 < (posx + vertex[v_int + 1])*molt_scala && yy3 < (posy + vertex[v_int + 4])*molt_scala && yy3 > (posy + vertex[v_int + 6])*molt_scala)
{
if (touch_xo[0] > 0 && touch_x[0] > 0 && auto_iphone == 1)
{
aum_pressione_barra = aum_pressione_barra + ((touch_x[0] - touch_xo[0]) * 0.1f);
if (aum_pressione_barra > 17.41f) aum_pressione_barra = 17.41f;
if (aum_pressione_barra < (-17.41f)) aum_pressione_barra = -17.41f;
}
}
}
// Hit test against corners 0 and 1 for x and corners 0 and 2 for y, scaled by molt_scala.
// Overlapping active quads resolve to the higher index.
if (xx3 > (-100) && pulsante_attivo[jjj] > 0 && num != 2 && num < 7)
{
if (xx3 > (posx + vertex[v_int + 0])*molt_scala && xx3 < (posx + vertex[v_int + 1])*molt_scala && yy3 < (posy + vertex[v_int + 4])*molt_scala && yy3 > (posy + vertex[v_int + 6])*molt_scala)
{
premuto_pulsante = jjj;
premuto_pulsante_tempo = 8;
}
}
jjj++;
}
}
mesh.vertices = newVertices;
mesh.uv = newUV;
mesh.colors = newColor;
}
/// <summary>
/// Loads settings and progress from PlayerPrefs, where missing keys give 0 or an empty string.
/// Arrays are stored as one float per index and truncated back to int. The base unlocks 0, 10, 11
/// and 70 are forced on, and an empty name becomes Player.
/// </summary>
public virtual void carica_iphone() 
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
auto_accelerazione = PlayerPrefs.GetInt("auto_accelerazione");
difficolta = PlayerPrefs.GetInt("difficolta");
pist_stop_carriera = PlayerPrefs.GetInt("pist_stop_carriera");
attivato_campionato = PlayerPrefs.GetInt("attivato_campionato");
pos_campionato = PlayerPrefs.GetInt("pos_campionato");
aum_pressione_barra = PlayerPrefs.GetFloat("aum_pressione_barra");
numero_livello_campionato = PlayerPrefs.GetInt("numero_livello_campionato");
controllo_tipo = PlayerPrefs.GetInt("controllo_tipo");
camera_tipo = PlayerPrefs.GetInt("camera_tipo");
flip_controllo = PlayerPrefs.GetInt("flip_controllo");
tipo_anni = PlayerPrefs.GetInt("tipo_anni");
n = 0;
while(n <= 4)
{
auto_proprieta[n] = PlayerPrefs.GetFloat("auto_proprieta_" + n);
n++;
}
n = 0;
while(n <= 199)
{
sblocco[n] = (int) PlayerPrefs.GetFloat("sblocco_" + n);
n++;
}
sblocco[0] = 1;
sblocco[10] = 1;
sblocco[11] = 1;
sblocco[70] = 1;
n = 0;
while(n <= 19)
{
codice_sblocco[n] = (int) PlayerPrefs.GetFloat("codice_sblocco_" + n);
n++;
}
n = 0;
while(n <= 99)
{
vinto_gara[n] = (int) PlayerPrefs.GetFloat("vinto_gara_" + n);
n++;
}
n = 0;
while(n <= 240)
{
tempo_gara_classifica[n] = PlayerPrefs.GetFloat("tempo_gara_classifica_" + n);
n++;
}
if (nome_player == string.Empty) nome_player = "Player";
}
/// <summary>
/// Writes every field carica_iphone reads, under the same keys, so the two lists must stay in step.
/// Arrays are written as floats.
/// </summary>
public virtual void salva_iphone() 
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
PlayerPrefs.SetInt("auto_accelerazione", auto_accelerazione);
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
while(n <= 4)
{
PlayerPrefs.SetFloat("auto_proprieta_" + n, auto_proprieta[n]);
n++;
}
n = 0;
while(n <= 199)
{
PlayerPrefs.SetFloat("sblocco_" + n, sblocco[n]);
n++;
}
n = 0;
while(n <= 19)
{
PlayerPrefs.SetFloat("codice_sblocco_" + n, codice_sblocco[n]);
n++;
}
n = 0;
while(n <= 240)
{
PlayerPrefs.SetFloat("tempo_gara_classifica_" + n, tempo_gara_classifica[n]);
n++;
}
n = 0;
while(n <= 99)
{
PlayerPrefs.SetFloat("vinto_gara_" + n, vinto_gara[n]);
n++;
}
}
/// <summary>
/// Turns contact into a release value in rilascio2. In mouse mode it is 2 on the frame the left
/// button goes down over an active quad. In touch mode, frames on a quad are counted into
/// tempo_pressione, which resets if the finger slides more than 10 pixels. After more than two
/// frames without a hit, that count becomes rilascio2.
/// </summary>
public virtual void controllo_pressione() 
{
if (auto_iphone == 0)
{
rilascio2 = 0;
if (premuto_pulsante > -1 && Input.GetMouseButtonDown(0) == true) rilascio2 = 2;
}
else
{
if (xx2 > (-20))
{
if (premuto_pulsante > -1)
{
pressione_zona = premuto_pulsante;
tempo_pressione_no = 0;
tempo_pressione++;
}
else
{
tempo_pressione = 0;
}
if (touch_x[0] > 0 && touch_xo[0] < 0) reg_x = touch_x[0];
if (Mathf.Abs(reg_x - touch_x[0]) > 10) tempo_pressione = 0;
}
// Example: a finger counted 5 frames on a button is lifted, giving no-hit frames 1, 2 and 3. On
// the third, premuto_pulsante_tempo has fallen from 8 to 5, so rilascio2 becomes 5, and
// tempo_pressione_no goes to -5 to delay the next check.
if (xx2 <= (-20))
{
tempo_pressione_no++;
if (tempo_pressione_no > 2)
{
if (tempo_pressione > 0)
{
rilascio2 = tempo_pressione;
tempo_pressione = 0;
tempo_pressione_no = -5;
// A release whose last hit is more than three frames old is discarded along with the selection.
if (premuto_pulsante_tempo < 5)
{
rilascio2 = 0;
premuto_pulsante = -1;
}
}
else
{
rilascio2 = 0;
premuto_pulsante = -1;
}
}
}
}
}
/// <summary>
/// Fills the base reference stats and the four cars of the current tipo_anni at stride 5, with car
/// k at k*5 + 0..3. For groups outside 0..4 the car values are left as they were.
/// </summary>
public virtual void leggi_proprieta_auto() 
{
auto_proprieta_base[0] = 0.0223f;
auto_proprieta_base[1] = 0.9888f;
auto_proprieta_base[2] = 1;
auto_proprieta_base[3] = 3.25f;
if (tipo_anni == 0)
{
auto_proprieta_tipo[0 + 0] = 0.0197f;
auto_proprieta_tipo[1 + 0] = 0.98200f;
auto_proprieta_tipo[2 + 0] = 0.99750f;
auto_proprieta_tipo[3 + 0] = 3.00f;
auto_proprieta_tipo[0 + 5] = 0.019800f;
auto_proprieta_tipo[1 + 5] = 0.98300f;
auto_proprieta_tipo[2 + 5] = 0.99770f;
auto_proprieta_tipo[3 + 5] = 3.000f;
auto_proprieta_tipo[0 + 10] = 0.019900f;
auto_proprieta_tipo[1 + 10] = 0.98400f;
auto_proprieta_tipo[2 + 10] = 0.99780f;
auto_proprieta_tipo[3 + 10] = 3.05f;
auto_proprieta_tipo[0 + 15] = 0.02f;
auto_proprieta_tipo[1 + 15] = 0.98300f;
auto_proprieta_tipo[2 + 15] = 0.99800f;
auto_proprieta_tipo[3 + 15] = 3.07f;
}
if (tipo_anni == 1)
{
auto_proprieta_tipo[0 + 0] = 0.02080f;
auto_proprieta_tipo[1 + 0] = 0.98300f;
auto_proprieta_tipo[2 + 0] = 0.99900f;
auto_proprieta_tipo[3 + 0] = 3.1f;
auto_proprieta_tipo[0 + 5] = 0.020900f;
auto_proprieta_tipo[1 + 5] = 0.98300f;
auto_proprieta_tipo[2 + 5] = 0.99900f;
auto_proprieta_tipo[3 + 5] = 3.08f;
auto_proprieta_tipo[0 + 10] = 0.021f;
auto_proprieta_tipo[1 + 10] = 0.98500f;
auto_proprieta_tipo[2 + 10] = 0.99900f;
auto_proprieta_tipo[3 + 10] = 3.100f;
auto_proprieta_tipo[0 + 15] = 0.021050f;
auto_proprieta_tipo[1 + 15] = 0.98400f;
auto_proprieta_tipo[2 + 15] = 0.99900f;
auto_proprieta_tipo[3 + 15] = 3.13f;
}
if (tipo_anni == 2)
{
auto_proprieta_tipo[0 + 0] = 0.02130f;
auto_proprieta_tipo[1 + 0] = 0.98300f;
auto_proprieta_tipo[2 + 0] = 0.99950f;
auto_proprieta_tipo[3 + 0] = 3.1f;
auto_proprieta_tipo[0 + 5] = 0.02135f;
auto_proprieta_tipo[1 + 5] = 0.98400f;
auto_proprieta_tipo[2 + 5] = 0.99950f;
auto_proprieta_tipo[3 + 5] = 3.08f;
auto_proprieta_tipo[0 + 10] = 0.021400f;
auto_proprieta_tipo[1 + 10] = 0.98500f;
auto_proprieta_tipo[2 + 10] = 0.99960f;
auto_proprieta_tipo[3 + 10] = 3.100f;
auto_proprieta_tipo[0 + 15] = 0.021450f;
auto_proprieta_tipo[1 + 15] = 0.98400f;
auto_proprieta_tipo[2 + 15] = 0.99960f;
auto_proprieta_tipo[3 + 15] = 3.130f;
}
if (tipo_anni == 3)
{
auto_proprieta_tipo[0 + 0] = 0.02165f;
auto_proprieta_tipo[1 + 0] = 0.98600f;
auto_proprieta_tipo[2 + 0] = 0.99970f;
auto_proprieta_tipo[3 + 0] = 3.15f;
auto_proprieta_tipo[0 + 5] = 0.021700f;
auto_proprieta_tipo[1 + 5] = 0.98700f;
auto_proprieta_tipo[2 + 5] = 0.99970f;
auto_proprieta_tipo[3 + 5] = 3.140f;
auto_proprieta_tipo[0 + 10] = 0.021800f;
auto_proprieta_tipo[1 + 10] = 0.98600f;
auto_proprieta_tipo[2 + 10] = 0.99970f;
auto_proprieta_tipo[3 + 10] = 3.160f;
auto_proprieta_tipo[0 + 15] = 0.02185f;
auto_proprieta_tipo[1 + 15] = 0.98700f;
auto_proprieta_tipo[2 + 15] = 0.999750f;
auto_proprieta_tipo[3 + 15] = 3.180f;
}
if (tipo_anni == 4)
{
auto_proprieta_tipo[0 + 0] = 0.02210f;
auto_proprieta_tipo[1 + 0] = 0.98700f;
auto_proprieta_tipo[2 + 0] = 0.99980f;
auto_proprieta_tipo[3 + 0] = 3.180f;
auto_proprieta_tipo[0 + 5] = 0.022100f;
auto_proprieta_tipo[1 + 5] = 0.98800f;
auto_proprieta_tipo[2 + 5] = 0.99980f;
auto_proprieta_tipo[3 + 5] = 3.210f;
auto_proprieta_tipo[0 + 10] = 0.022200f;
auto_proprieta_tipo[1 + 10] = 0.98850f;
auto_proprieta_tipo[2 + 10] = 0.99980f;
auto_proprieta_tipo[3 + 10] = 3.200f;
auto_proprieta_tipo[0 + 15] = 0.022300f;
auto_proprieta_tipo[1 + 15] = 0.98870f;
auto_proprieta_tipo[2 + 15] = 0.999850f;
auto_proprieta_tipo[3 + 15] = 3.230f;
}
}
/// <summary>
/// Raises the purchase flag premuto_full unless acquisto_full is set, at most once per 21 frames:
/// it needs the cooldown below 0 and then resets it to 20.
/// </summary>
public virtual void acquisto() 
{
if (acquisto_full == 0 && tempo_pressione_acquisto < 0)
{
tempo_pressione_acquisto = 20;
PlayerPrefs.SetInt("premuto_full", 10);
}
}
/// <summary>
/// Allocates every array and is called from Awake, so it runs before Start. Touch arrays hold 15
/// entries, pulsante_attivo 152, sblocco 200, vinto_gara 100 and tempo_gara_classifica 250. There
/// are 20 animation slots, with 19 floats per quad.
/// </summary>
public virtual void Main()
{
touch_x = new float[15];
touch_y = new float[15];
touch_xo = new float[15];
touch_yo = new float[15];
tempo_gara_classifica = new float[250];
max_objects = 20;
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
sblocco = new int[200];
codice_sblocco = new int[20];
vinto_gara = new int[100];
}
void Awake()
{
Main();
}
}
