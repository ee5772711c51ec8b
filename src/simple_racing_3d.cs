using Boo.Lang;
using UnityEngine;

public partial class simple_racing_3d : MonoBehaviour
{
  /// <summary>
  /// Runs once per frame from caricamento_gara; each block fires on one exact value of caricamento,
  /// so setup is spread over many frames. Steps that read a field need the step that sets it to use
  /// a smaller value.
  /// </summary>
  public virtual void inizio_livello()
  {
    if (caricamento == 20)
    {
		  quanti_pitstop = -1;
		 camera_partenza = 45;
		  tempo_attesa_partenza = 60;
		  tempo_attesa_partenza_gara = 230;
		  tempo_pre_calcolo = 5;
		  tempo_max_scia = 120f;
		  n = 0;
		  // Clears lap times for the cars counted by the old numero_auto, before it is set to 7
		  // below. Each car owns a block of 20 slots in tempo_giro, and only slots 0 to 10 are
		  // cleared: car 2 uses 40 to 50.
		  while (n <= numero_auto) {
		    tipo_grafica_auto[n] = n;
		    k = 0;
		    while (k <= 10) {
		      tempo_giro[n * 20 + k] = 0;
		      k++;
		    }
		    n++;
		  }
		  // From here on numero_auto is 7, so the car and wheel steps below build cars 0 to 7.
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
		   // Random.Range with floats returns a value from 2 up to 7, and the cast truncates it,
		   // so a quick race gets 2 to 6 laps and almost never 7.
		   giro_max = (int) Random.Range(2f, 7f);
		  }
		  // With auto_iphone at 0 this overrides every lap count set above, including the quick
		  // race value.
		  if (auto_iphone == 0) {
		    giro_max = 0;
		  }
		  n = 0;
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
		  // With tipo_anni from 0 to 4 the folder ends in F1_60 to F1_100. The brake prefab uses
		  // the same number, so both must stay in step.
		  percorso_auto = "Racing_Cars_Pack/F1_" + (60 + (tipo_anni * 10)) + "/";
		  auto_3d[0] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "auto_no_ruote_" + tipo_auto, typeof(GameObject)));
		  auto_3d[0].GetComponent<Animation>().Play("idle");
		  auto_freno_3d[0] = (GameObject) Instantiate((GameObject) Resources.Load("Racing_Cars_Pack/freno_auto_" + (60 + (tipo_anni * 10)), typeof(GameObject)));
		  auto_freno_3d[0].transform.parent = auto_3d[0].transform;
		}
    // Step 32 + n loads AI car n, so cars 1 to 7 load at steps 33 to 39 while numero_auto is 7.
    // Cars 8 and 9 only load if numero_auto is raised, and then car 9 would load at step 41.
    n = 1;
    // No branch matches n of 10 or more, so auto_3d[n] keeps its old value and the brake is
    // parented to it.
    while (n <= numero_auto) {
      if (caricamento == 32 + n) {
        if (n == 1) {
          auto_3d[n] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "auto_no_ruote_0", typeof(GameObject)));
        }
        if (n == 2 || n == 3) {
          auto_3d[n] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "auto_no_ruote_1", typeof(GameObject)));
        }
        if (n == 4 || n == 5) {
          auto_3d[n] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "auto_no_ruote_2", typeof(GameObject)));
        }
        if (n == 6 || n == 7) {
          auto_3d[n] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "auto_no_ruote_3", typeof(GameObject)));
        }
        if (n == 8 || n == 9) {
          auto_3d[n] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "auto_no_ruote_0", typeof(GameObject)));
        }
        // The brake prefab is parented to its car so it moves with the body.
        auto_freno_3d[n] = (GameObject) Instantiate((GameObject) Resources.Load("Racing_Cars_Pack/freno_auto_" + (60 + (tipo_anni * 10)), typeof(GameObject)));
        auto_freno_3d[n].transform.parent = auto_3d[n].transform;
      }
      n++;
    }
    if (caricamento == 45)
    {
		  // Default wheel layout is used when tipo_anni is 0. The front wheels use index a and the
		  // rear wheels use index d. The rear x is negative, so the rear axle sits behind the
		  // origin.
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
    // Step 50 + k fits the wheels to car k, so this must run after the car steps above have filled
    // auto_3d[k]. The four wheels of car k sit at slots 4k to 4k+3, for example car 2 uses slots 8
    // to 11.
    k = 0;
    while (k <= numero_auto) {
      if (caricamento == 50 + k) {
        ruota_mesh[0 + k * 4] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "ruota_davanti_sinistra", typeof(GameObject)));
        ruota_mesh[1 + k * 4] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "ruota_davanti_destra", typeof(GameObject)));
        ruota_mesh[2 + k * 4] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "ruota_dietro_sinistra", typeof(GameObject)));
        ruota_mesh[3 + k * 4] = (GameObject) Instantiate((GameObject) Resources.Load(percorso_auto + "ruota_dietro_destra", typeof(GameObject)));
        ruota_mesh[0 + k * 4].transform.parent = auto_3d[k].transform;
        ruota_mesh[1 + k * 4].transform.parent = auto_3d[k].transform;
        ruota_mesh[2 + k * 4].transform.parent = auto_3d[k].transform;
        ruota_mesh[3 + k * 4].transform.parent = auto_3d[k].transform;
        // The left and right wheels of each axle mirror each other on z. The positions are world
        // space, set after parenting, so they assume the car is still at the origin.
        ruota_mesh[0 + k * 4].transform.position = new Vector3(pos_x_ruota_a, altezza_ruote_a, z0_ruote);
        ruota_mesh[1 + k * 4].transform.position = new Vector3(pos_x_ruota_a, altezza_ruote_a, -z0_ruote);
        ruota_mesh[2 + k * 4].transform.position = new Vector3(pos_x_ruota_d, altezza_ruote_d, z1_ruote);
        ruota_mesh[3 + k * 4].transform.position = new Vector3(pos_x_ruota_d, altezza_ruote_d, -z1_ruote);
      }
      k++;
    }
    if (caricamento == 60)
    {
		  albero_3d = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/albero_3d", typeof(GameObject)));
		  // The scenery is flipped on x, together with the other track pieces scaled by -1.
		  albero_3d.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 61)
    {
		  if (temporale == 0) {
		    // Float Random.Range up to 3.99, truncated, picks sky 0 to 3 with equal odds. Android
		    // always gets sky 1, because the next check replaces this one.
		    if (auto_iphone == 0 || (auto_iphone == 1 && android_attivo == 0)) {
		      v_int = (int) Random.Range(0.0f, 3.99f);
		      cielo = (GameObject) Instantiate((GameObject) Resources.Load("cielo/cielo" + v_int, typeof(GameObject)));
		    }
		    if (android_attivo == 1) {
		      cielo = (GameObject) Instantiate((GameObject) Resources.Load("cielo/cielo1", typeof(GameObject)));
		    }
		  } else {
		    // During a storm sky 4 is always used.
		    cielo = (GameObject) Instantiate((GameObject) Resources.Load("cielo/cielo4", typeof(GameObject)));
		  }
		  cielo.transform.position = new Vector3(0, 45, 0);
		  cielo.transform.localScale = new Vector3(2.8f, 0.75f, 2.8f);
		}
    if (caricamento == 62)
    {
		  albero_piatto = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/albero_piatto", typeof(GameObject)));
		  albero_piatto.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 64)
    {
		  base_ex = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/base_ex", typeof(GameObject)));
		  base_ex.transform.localScale = new Vector3(-1, 1, 1);
		}
    // Step 86 runs after step 80 in the order of steps, even though it is written before the 67 to
    // 74 steps. numero_folla holds the index of the last crowd slot filled, and -1 means no crowd,
    // which is what levels outside 0 to 7 get.
    if (caricamento == 86)
    {
		  bidoni = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/bidoni", typeof(GameObject)));
		  bidoni.transform.localScale = new Vector3(-1, 1, 1);
		  numero_folla = -1;
		  if (numero_livello == 0) {
		    // All crowd prefabs come from the pista_0 folder, whatever the level.
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista0", typeof(GameObject)));
		    numero_folla = 0;
		  }
		  if (numero_livello == 1) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista2", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista3", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista4", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista5", typeof(GameObject)));
		    folla_pista[4] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista6", typeof(GameObject)));
		    numero_folla = 4;
		  }
		  if (numero_livello == 2) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista7", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista8", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista9", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista10", typeof(GameObject)));
		    folla_pista[4] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista11", typeof(GameObject)));
		    numero_folla = 4;
		  }
		  if (numero_livello == 3) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista12", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista13", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista14", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista15", typeof(GameObject)));
		    numero_folla = 3;
		  }
		  if (numero_livello == 4) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista16", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista17", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista18", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista19", typeof(GameObject)));
		    numero_folla = 3;
		  }
		  if (numero_livello == 5) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista20", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista21", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista22", typeof(GameObject)));
		    folla_pista[3] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista23", typeof(GameObject)));
		    numero_folla = 3;
		  }
		  if (numero_livello == 6) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista24", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista25", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista26", typeof(GameObject)));
		    numero_folla = 2;
		  }
		  if (numero_livello == 7) {
		    folla_pista[0] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista27", typeof(GameObject)));
		    folla_pista[1] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista28", typeof(GameObject)));
		    folla_pista[2] = (GameObject) Instantiate((GameObject) Resources.Load("pista_0/folla_pista29", typeof(GameObject)));
		    numero_folla = 2;
		  }
		}
    if (caricamento == 67)
    {
		  fusione_pista = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/fusione_pista", typeof(GameObject)));
		  fusione_pista.transform.localScale = new Vector3(-1, 1, 1);
		}
    if (caricamento == 68)
    {
		}
    // Three copies of the same base mesh are stacked at y -0.15, 0.095 and 0.95, and each uses a
    // different material.
    if (caricamento == 69)
    {
		  base_sfondo = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/base_altezza", typeof(GameObject)));
		  base_sfondo.transform.position = new Vector3(0, -0.15f, 0);
		  base_sfondo.transform.localEulerAngles = new Vector3(0, 180, 0);
		  base_sfondo.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("pista_" + numero_livello + "/Materials/piano_sopra2", typeof(Material));
		  // This changes the render queue on the shared material asset, so every renderer using it
		  // is affected.
		  base_sfondo.GetComponent<Renderer>().sharedMaterial.renderQueue = 2000;
		}
    if (caricamento == 70)
    {
		  base_traccia = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/base_altezza", typeof(GameObject)));
		  base_traccia.transform.position = new Vector3(0, 0.095f, 0);
		  base_traccia.transform.localEulerAngles = new Vector3(0, 180, 0);
		  base_traccia.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("pista_" + numero_livello + "/Materials/piano_sopra_traccia", typeof(Material));
		}
    if (caricamento == 72)
    {
		  base_ombra = (GameObject) Instantiate((GameObject) Resources.Load("pista_" + numero_livello + "/base_altezza", typeof(GameObject)));
		  base_ombra.transform.position = new Vector3(0, 0.95f, 0);
		  base_ombra.transform.localEulerAngles = new Vector3(0, 180, 0);
		  base_ombra.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("pista_" + numero_livello + "/Materials/pista_base", typeof(Material));
		}
    if (caricamento == 74)
    {
		  // mesh_64 has to be assigned before step 74.
		  mesh_64.GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("simple_f1/Materials/ombra_totale_" + (60 + (tipo_anni * 10)), typeof(Material));
		  sposta_vertici(mesh_64, 400f);
		}
  }
  
  /// <summary>
  /// Reads the mesh through MeshFilter.mesh, which gives this object its own copy of the mesh.
  /// </summary>
  public virtual void sposta_vertici(GameObject mesh_game_object, float sposta)
  {
    MeshFilter mesh_filter = (MeshFilter) mesh_game_object.GetComponent(typeof(MeshFilter));
    Mesh mesh = mesh_filter.mesh;
    Vector3[] vertici = mesh.vertices;
    Vector3[] newVertices = new Vector3[vertici.Length];
    for (int i = 0; i < vertici.Length; i++)
    {
      vertici[i] = new Vector3(vertici[i].x, vertici[i].y, vertici[i].z);
    }
    // newVertices is a new array that is never filled, so every vertex of the mesh ends up at
    // zero.
    mesh.vertices = newVertices;
  }
  
  public virtual void OnGUI()
  {
    GUI.color = new Color(1, 1, 1);
    timeleft -= Time.deltaTime;
    // Adds the reciprocal of each frame time, scaled by timeScale, so accum / frames gives the
    // average frame rate over updateInterval.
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
    // Keeps the last frame's touches in the xo and yo arrays so later code can compare the two
    // frames.
    n = 0;
    while (n <= 3) {
      touch_xo[n] = touch_x[n];
      touch_yo[n] = touch_y[n];
      n++;
    }
    n = 0;
    while (n <= 3) {
      // -1000 marks a slot with no touch this frame. Only the first four touches have slots.
      touch_x[n] = -1000;
      touch_y[n] = -1000;
      n++;
    }
    n = 0;
    while (n < Input.touchCount) {
      Touch the_touch = Input.GetTouch(n);
      touch_x[n] = the_touch.position.x;
      touch_y[n] = the_touch.position.y;
      n++;
    }
    // On desktop the mouse position xm, ym stands in for the first touch.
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
    if (temporale == 1)
    {
		  rota_cielo += 0.025f;
		}
    // Volumes are set again every frame, so a setting changed in a menu takes effect at once.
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
    controllo_risoluzione();
    // Loading runs until caricamento reaches 100, then the race update takes over.
    if (caricamento < 100)
    {
		  caricamento_gara();
		} else {
		  Update_gara();
		}
  }
  
  public virtual void caricamento_gara()
  {
    // The counter goes up before any checks, so the first call runs step 1.
    caricamento++;
    if (caricamento == 1)
    {
		  read_data_pre_anim(0, "menu/interfaccia_gioco" + lingua);
		  // vertex is sized from dimensione_array_anim, so read_data_pre_anim has to run first.
		  vertex = new float[dimensione_array_anim];
		  read_anim(0, "menu/interfaccia_gioco" + lingua);
		  object_animate[0] = (GameObject) Instantiate((GameObject) Resources.Load("quad3", typeof(GameObject)));
		  object_animate[0].GetComponent<Renderer>().sharedMaterial = (Material) Resources.Load("menu/Materials/interfaccia_gioco" + lingua, typeof(Material));
		  create_static_object(0);
		  object_animate[0].transform.parent = this.transform;
		  object_animate[0].transform.position = new Vector3(0, 0, 2.1f);
		  play_anim(0, 1, 1, 0, 7, 0, 180, 1f);
		  float scala = 0.0147f;
		  object_animate[0].transform.localScale = new Vector3(scala, scala, scala);
		  uscita_menu = 4;
		  cam.transform.position = new Vector3(0, 1000, 0);
		}
    // Plays the loading-screen animation on every loading frame.
    if (caricamento > 0)
    {
		  play_object_0(0);
		}
    if (caricamento == 10)
    {
		  effetti[0] = (AudioClip) Resources.Load("audio/premuto", typeof(AudioClip));
		  effetti[3] = (AudioClip) Resources.Load("audio/go", typeof(AudioClip));
		  effetti[4] = (AudioClip) Resources.Load("audio/1", typeof(AudioClip));
		  effetti[5] = (AudioClip) Resources.Load("audio/2", typeof(AudioClip));
		  effetti[6] = (AudioClip) Resources.Load("audio/3", typeof(AudioClip));
		  effetti[8] = (AudioClip) Resources.Load("audio/vai", typeof(AudioClip));
		  effetti[10] = (AudioClip) Resources.Load("audio/car_skid", typeof(AudioClip));
		  effetti[11] = (AudioClip) Resources.Load("audio/car_skid2", typeof(AudioClip));
		}
    // The staged level setup uses the same counter, so it runs after the steps above on each
    // frame.
    inizio_livello();
    if (caricamento == 80)
    {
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
		  griglia_di_partenza();
		  leggi_dati_check_point();
		  leggi_dati_altezza();
		  uscita_menu = 0;
		  // The race is capped at 30 fps. UnloadUnusedAssets frees resources that are no longer
		  // used once loading is done.
		  Application.targetFrameRate = 30;
		  Resources.UnloadUnusedAssets();
		  Debug.Log("finito caricamento " + difficolta);
		  // On the last loading frame the race update also runs, so there is no frame without one.
		  Update_gara();
		}
  }
}
