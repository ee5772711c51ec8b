/*
 * Runs one frame of a race for a Unity racing component: it derives a frame-time scale, runs the
 * start countdown and race-end detection, reads buttons and touches, then steps the player car,
 * the AI cars, collisions, track limits, checkpoints, particles, rain and standings. Every method
 * shares state through fields, above all uscita_menu, whose value decides which on-screen buttons
 * are live and whether the simulation advances; rendering, audio and camera still update while it
 * is frozen. gestione_click_pulsanti turns taps into flags such as premuto_pulsante_acc and
 * premuto_pulsante_dir, which gestione_mia_auto then reads to move car 0. Setting uscita_gioco
 * starts an exit sequence that saves and loads another scene.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class simple_racing_3d : MonoBehaviour
{
    /// <summary>
    /// Per-frame entry point: the order of the steps below matters, because input flags are rebuilt
    /// before the cars read them and car positions are snapshotted before anything moves.
    /// </summary>
    public virtual void Update_gara()
    {
        this.cielo.transform.localEulerAngles = new Vector3(0, this.rota_cielo, 0);
        // attivare_uscita_menu is a countdown; once it drops below 100 the menu state is forced to
        // 3, e.g. a value of 150 reaches 99 after 51 frames.
        if (this.attivare_uscita_menu > 0)
        {
            this.attivare_uscita_menu--;
            if (this.attivare_uscita_menu < 100) this.uscita_menu = 3;
        }
        this.dimensioni_collisioni();
        // Each of the 21 pressione_tasto entries decays by 0.025 per frame down to 0.55; a held
        // button adds 0.05 in gestione_click_pulsanti and is capped at 1 there, so a held button
        // climbs a net 0.025 per frame, taking 18 frames from 0.55 to 1.
        this.n = 0;
        while (this.n <= 20)
        {
            this.pressione_tasto[this.n] = this.pressione_tasto[this.n] - 0.025f;
            if (!(this.pressione_tasto[this.n] >= 0.55f)) this.pressione_tasto[this.n] = 0.55f;
            this.n++;
        }
        this.click_mouse();
        this.play_object_0(0);
        // ts expresses this frame's duration as a multiple of 30 ms and scales all motion; e.g. a
        // 33 ms frame gives 1.1, and a 60 ms frame is clamped to 1.3.
        float tempo_ultimo2 = Time.time;
        this.delta_time = tempo_ultimo2 - this.tempo_old;
        // delta_time is floored at 10 ms, so two calls in the same instant still produce a
        // positive step.
        if (!(this.delta_time >= 0.01f)) this.delta_time = 0.01f;
        this.tempo_old = tempo_ultimo2;
        this.ts = this.delta_time * 1000 / 30f;
        if (!(this.ts <= 1.3f)) this.ts = 1.3f;
        // blocco_fps counts frames shorter than 22.5 ms (ts below 0.75), checked before the 0.5
        // floor so those fast frames are still counted; after the floor any frame under 15 ms
        // moves the cars as if it lasted 15 ms.
        if (!(this.ts >= 0.75f)) this.blocco_fps++;
        if (!(this.ts >= 0.5f)) this.ts = 0.5f;
        // premi start
        this.tempo_pressione_premi_start--;
        // The race can be started only after tempo_pressione_premi_start has counted below zero.
        if (this.premi_start == 0 && this.tempo_pressione_premi_start < 0)
        {
            // && binds tighter than ||, so a fresh touch (touch_x positive, touch_xo still
            // negative from last frame) counts only when auto_iphone is 1, while a mouse press
            // counts on any setting; the current tilt minus 0.07 is stored as
            // settaggio_calibrazione.
            if (!(this.touch_x[0] <= 0) && !(this.touch_xo[0] >= 0) && this.auto_iphone == 1 || Input.GetMouseButtonDown(0))
            {
                this.premi_start = 1;
                this.settaggio_calibrazione = Mathf.Abs(Input.acceleration.x) - 0.07f;
            }
            if (this.auto_iphone == 0) if (Input.GetButton("accelerator") || Input.GetButton("brake")) this.premi_start = 1;
        }
        // gestione mouse
        this.xm = (int)Input.mousePosition.x;
        this.ym = (int)Input.mousePosition.y;
        this.n = 0;
        // All brake-light renderers are hidden every frame; gestione_mia_auto re-enables car 0's
        // light only on frames in which it is braking.
        for (; this.n <= this.numero_auto; this.n++) this.auto_freno_3d[this.n].GetComponent<Renderer>().enabled = false;
        // The start countdown only runs while the race is started and no menu is open;
        // tempo_attesa_partenza_gara is pushed negative so camera_pre_gara hands over to the
        // normal cameras.
        if (this.premi_start > 0 && this.uscita_menu == 0)
        {
            this.tempo_attesa_partenza -= 1;
            this.tempo_attesa_partenza_gara = -1;
        }
        // At 59, 39 and 19 the countdown takes one extra step, so each sound fires on a single
        // frame and the next check cannot match again; e.g. 60 drops to 59 above and then to 58
        // here in the same frame.
        if (this.tempo_attesa_partenza == 59)
        {
            this.tempo_attesa_partenza -= 1;
            this.aggiorna_albero = 1;
            this.controllo_visione_alberi();
            if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[4]);
        }
        if (this.tempo_attesa_partenza == 39)
        {
            this.tempo_attesa_partenza -= 1;
            if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[5]);
        }
        if (this.tempo_attesa_partenza == 19)
        {
            this.tempo_attesa_partenza -= 1;
            if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[6]);
        }
        // Reaching exactly zero stamps the start time and sets every car's trail counter; the next
        // frame moves the countdown negative, which is what enables player control.
        if (this.tempo_attesa_partenza == 0 && this.uscita_menu == 0)
        {
            this.tempo_partenza = Time.time;
            this.n = 0;
            for (; this.n <= this.numero_auto; this.n++) this.attiva_calcolo_scia[this.n] = 30;
            if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[3]);
        }
        // Finale corsa assegna piazzamenti;
        if (this.fine_corsa == 0)
        {
            this.ok = 1;
            this.n = 1;
            for (; this.n <= this.numero_auto; this.n++) if (!(this.giro_auto[this.n] > this.giro_max))
            {
                this.ok = 0;
                this.n = 100;
            }
            if (this.ok == 1) this.fine_corsa = 1;
        }
        // fine_corsa goes from 1 to 10 once more than 40 frames have passed since the finish was
        // detected.
        if (this.fine_corsa == 1)
        {
            this.fine_corsa_aum++;
            if (this.fine_corsa_aum > 40) this.fine_corsa = 10;
        }
        this.gestione_click_pulsanti();
        // The simulation advances only in menu states 0 and 3; in the other states cars stay
        // frozen while drawing, audio and camera below still update.
        if (this.uscita_menu == 0 || this.uscita_menu == 3)
        {
            this.kk = 0;
            for (; this.kk <= 9; this.kk++) this.tempo_car_crash[this.kk] = this.tempo_car_crash[this.kk] - 1;
            this.nk = 0;
            // Before any car moves, each car's current x and z are copied into auto_xo and
            // auto_zo; the loop body copies x and the iterator copies z before advancing.
            for (; this.nk <= this.numero_auto; this.auto_zo[this.nk] = this.auto_z[this.nk], this.nk++) this.auto_xo[this.nk] = this.auto_x[this.nk];
            // Gestione mia auto;
            if (!(this.tempo_attesa_partenza >= 0) && this.controllo_fine_gara == 1) if (this.controllo_pit_stop == 0) this.gestione_mia_auto(); else this.gestione_ingresso_pit_stop();
            // Gestione ia;
            this.nk = this.controllo_fine_gara;
            for (; this.nk <= this.numero_auto; this.nk++) this.gestione_ia(this.nk);
            this.n = 0;
            // The iterator calls rotateasse after the body has computed px0 for the same car, so
            // each car is rotated by its own heading in radians.
            for (; this.n <= this.numero_auto; this.rotateasse(this.n, this.px0), this.n++) this.px0 = (90 - this.auto_ry[this.n]) * Mathf.Deg2Rad;
            // CONTROLLO INTERNO PISTA AVANZATO;
            for (int i = 0; i <= 5; i++)
            {
                this.fisica_collisione_auto();
                if (this.collisione_avvenuta == 1) this.fisica_collisione_auto();
            }
            // PRE calcolo ostacoli segnaletica;
            this.tempo_pre_calcolo--;
            if (this.tempo_pre_calcolo < 0)
            {
                this.tempo_pre_calcolo = 5;
                for (int i = 0; i <= this.numero_auto; i++) this.pre_controllo_intersezione_limiti(i);
            }
            for (int i = 0; i <= this.numero_auto; i++) this.controllo_intersezione_limiti(i);
            // calcolo ostacoli segnaletica;
            this.n = 0;
            for (; this.n <= this.numero_auto; this.n++) this.controllo_check_point(this.n);
            // simulazione auto;
            this.controllo_in_pista();
            this.controllo_particelle();
            this.gestione_particella();
            this.aggiorna_mesh_particelle();
            // fine simulazione auto;
            if (this.temporale == 1)
            {
                this.gestione_pioggia();
                this.aggiorna_mesh_pioggia();
                this.gestione_pioggia_verticale();
                this.aggiorna_mesh_pioggia_verticale();
            }
            // classifica in tempo reale;
            this.tempo_aggiorna_classifica--;
            if (this.tempo_aggiorna_classifica < 0)
            {
                this.tempo_aggiorna_classifica = 3;
                this.classifica(0);
                this.crea_sort();
            }
            // fine classifica in tempo reale;
            this.aggiorna_prova_64();
            this.crea_scia();
            this.controllo_visione_alberi();
        }
        this.aggiorna_auto_3d();
        this.gestione_audio_auto(0);
        this.camera_pre_gara();
        // uscita_gioco is set to 1 (leave) or 2 (restart) by the menu buttons; while it is set the
        // menu state is held at 4 and tempo_uscita counts frames.
        if (this.uscita_gioco > 0)
        {
            this.tempo_uscita++;
            this.uscita_menu = 4;
            if (this.tempo_uscita > 10)
            {
                // Adding 10 turns 1 into 11 and 2 into 12 on the first frame past the delay; later
                // frames give 21, 22 and so on, which match neither branch, so the save and scene
                // load happen once.
                this.uscita_gioco += 10;
                if (this.uscita_gioco == 11)
                {
                    this.che_pagina = 1 - this.premuto_gara_veloce;
                    // Outside a championship the game returns to the "menu" scene, or to "sblocco"
                    // when attivato_sblocco is set and acquisto_full is 0.
                    if (this.attivato_campionato == 0)
                    {
                        if (this.attivato_sblocco == 0)
                        {
                            this.salva_iphone();
                            Application.LoadLevel("menu");
                        }
                        else
                        {
                            if (this.acquisto_full == 0)
                            {
                                this.salva_iphone();
                                Application.LoadLevel("sblocco");
                            }
                            else
                            {
                                this.salva_iphone();
                                Application.LoadLevel("menu");
                            }
                        }
                    }
                    else
                    {
                        // Quitting a championship with button 87 fills eight result slots at
                        // pos_campionato*10 with 30 - i - r, r in [0, 0.96]; the ranges never
                        // overlap, so slot 0 lies in [29.04, 30] and slot 7 in [22.04, 23], always
                        // in that order.
                        if (this.premuto_uscita_campionato > 0)
                        {
                            int i;
                            for (i = 0; i <= 7; i++) this.tempo_gara_classifica_rec[i + this.pos_campionato * 10] = 30 - i - Random.Range(0, 0.96f);
                        }
                        this.salva_iphone();
                        Application.LoadLevel("classifica");
                    }
                }
                if (this.uscita_gioco == 12)
                {
                    this.salva_iphone();
                    // Restart reloads the "simple_racing" scene after saving.
                    Application.LoadLevel("simple_racing");
                }
            }
        }
        // DISPLAY PUBBLICO FOLLA CHE APPLAUDE ETC !;
        if (this.camera_tipo >= 0 || this.tempo_attesa_partenza_gara > 0)
        {
            // The crowd frame counter advances only while no menu is open and wraps from 17 to 0;
            // integer division by 6 gives 0, 1 or 2, so the texture shifts vertically by 0, 0.25
            // or 0.5 every six frames.
            if (this.uscita_menu == 0) this.contatore_folla2++;
            if (this.contatore_folla2 > 17) this.contatore_folla2 = 0;
            this.v_int = this.contatore_folla2 / 6;
            Vector2 v2 = new Vector2(0, 0.25f * this.v_int);
            this.n = 0;
            for (; this.n <= this.numero_folla; this.n++) this.folla_pista[this.n].GetComponent<Renderer>().material.SetTextureOffset("_MainTex", v2);
        }
        else
        {
            this.n = 0;
            while (this.n <= this.numero_folla) this.n++;
        }
        // The text mesh is hidden every frame and shown only in menu state 3 while no exit is in
        // progress.
        this.mesh_testo.GetComponent<Renderer>().enabled = false;
        if (this.uscita_menu == 3 && this.uscita_gioco == 0)
        {
            this.mesh_testo.GetComponent<Renderer>().enabled = true;
            this.aggiorna_mesh_testo();
        }
        if (this.android_attivo == 1 || this.auto_iphone == 0)
        {
            // Escape opens menu state 1 and stamps tempo_blocco2, the time button 84 later
            // subtracts when closing the menu.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                this.tempo_blocco2 = Time.time;
                this.uscita_menu = 1;
            }
        }
    }

    /// <summary>
    /// Drives the camera before and at the start of the race from the countdown
    /// tempo_attesa_partenza_gara, which this method decrements each frame.
    /// </summary>
    public virtual void camera_pre_gara()
    {
        this.tempo_attesa_partenza_gara--;
        // While the counter is above 180 a fixed per-level viewpoint is used for levels 0 to 7,
        // aimed at the followed car cam_auto at height 3; other level numbers leave the camera
        // where it is.
        if (this.tempo_attesa_partenza_gara > 180)
        {
            if (this.numero_livello == 0) this.cam.transform.position = new Vector3(-41, 3.58f, -59);
            if (this.numero_livello == 1) this.cam.transform.position = new Vector3(78.57258f, 1.414241f, -8.072609f);
            if (this.numero_livello == 2) this.cam.transform.position = new Vector3(26.21716f, 17.32448f, -25.83f);
            if (this.numero_livello == 3) this.cam.transform.position = new Vector3(19, 3.569359f, 30);
            if (this.numero_livello == 4) this.cam.transform.position = new Vector3(-2.193175f, 1.45f, -74.65187f);
            if (this.numero_livello == 5) this.cam.transform.position = new Vector3(16.58889f, 7, -53);
            if (this.numero_livello == 6) this.cam.transform.position = new Vector3(0.7905405f, 3.341877f, -78);
            if (this.numero_livello == 7) this.cam.transform.position = new Vector3(7.307901f, 2, 70.86f);
            // The fixed position is copied into px_cam, py_cam and pz_cam so the next camera mode
            // starts from where this one left the view (the test camera at its own height of 3).
            this.px_cam = this.cam.transform.position.x;
            this.py_cam = this.cam.transform.position.y;
            this.pz_cam = this.cam.transform.position.z;
            this.cam.transform.LookAt(new Vector3(this.auto_x[this.cam_auto], 3, this.auto_z[this.cam_auto]));
        }
        // From 179 down to 0 the test camera follows cam_auto; at exactly 180 neither branch moves
        // the camera.
        if (this.tempo_attesa_partenza_gara < 180 && this.tempo_attesa_partenza_gara >= 0) this.gestione_cam_test(this.cam_auto);
        // During the whole pre-race phase the flat tree model replaces the 3D one and
        // camera_partenza is held at 45.
        if (this.tempo_attesa_partenza_gara >= 0)
        {
            this.camera_partenza = 45;
            this.albero_3d.GetComponent<Renderer>().enabled = false;
            this.albero_piatto.GetComponent<Renderer>().enabled = true;
        }
        if (this.tempo_attesa_partenza_gara < 0) this.controllo_camera();
    }

    /// <summary>
    /// Dispatches on camera_tipo 0 to 4 for the followed car; any other value leaves the camera
    /// untouched. The camera buttons only cycle 0 to 3.
    /// </summary>
    public virtual void controllo_camera()
    {
        if (this.camera_tipo == 0) this.gestione_cam0(this.cam_auto);
        if (this.camera_tipo == 1) this.gestione_cam1(this.cam_auto);
        if (this.camera_tipo == 2) this.gestione_cam2(this.cam_auto);
        if (this.camera_tipo == 3) this.gestione_cam_interno(this.cam_auto);
        if (this.camera_tipo == 4) this.gestione_cam_pc(this.cam_auto);
    }

    /// <summary>
    /// Builds ordine, the finishing order, as a selection sort over race times: each pass picks the
    /// smallest non-negative time whose car is not yet in ordine. tipo 1 reads the times from
    /// offset 480 of tempo_gara_classifica instead of 0.
    /// </summary>
    public virtual void controlla_pos_finale(int tipo)
    {
        this.n = 0;
        for (; this.n <= this.numero_auto; this.n++) this.tempo_finale[this.n] = this.tempo_gara_classifica[this.n];
        if (tipo == 1)
        {
            this.n = 0;
            for (; this.n <= this.numero_auto; this.n++) this.tempo_finale[this.n] = this.tempo_gara_classifica[this.n + 480];
        }
        this.n = 0;
        // -1 marks an empty slot; cars with negative times are never picked, so their slots stay
        // -1 at the end, e.g. times 12.5, -1, 10.2 give ordine 2, 0, -1.
        for (; this.n <= this.numero_auto; this.n++) this.ordine[this.n] = -1;
        this.num = 1;
        this.maxx = 0;
        this.maxx = 0;
        while (this.maxx <= this.numero_auto)
        {
            this.v_maxx = 10000000;
            this.new_ord = -1;
            this.n = 0;
            // The test keeps times less than or equal to the current best, so among equal times
            // the car with the highest index is placed first; times above 10,000,000 are never
            // picked.
            for (; this.n <= this.numero_auto; this.n++) if (!(this.tempo_finale[this.n] < 0) && !(this.tempo_finale[this.n] > this.v_maxx))
            {
                this.ok = 1;
                this.ord = 0;
                // Linear search of ordine for car n; setting ord to 1000 ends it once the car is
                // found.
                for (; this.ord <= this.numero_auto; this.ord++) if (this.ordine[this.ord] == this.n)
                {
                    this.ok = 0;
                    this.ord = 1000;
                }
                if (this.ok == 1)
                {
                    this.v_maxx = this.tempo_finale[this.n];
                    this.new_ord = this.n;
                }
            }
            // maxx counts output slots; a pass that finds no candidate leaves its slot at -1.
            if (this.new_ord > -1) this.ordine[(int)this.maxx] = this.new_ord;
            this.maxx += 1;
        }
    }

    /// <summary>
    /// Rebuilds the set of live on-screen buttons for the current menu state, hit-tests up to two
    /// touches against them and applies each button's effect.
    /// </summary>
    public virtual void gestione_click_pulsanti()
    {
        // The steering and pedal flags are cleared every frame, so a button has effect only while
        // it is held.
        this.premuto_pulsante_acc = 0;
        this.premuto_pulsante_dir = 0;

        this.n = 0;
        // All 141 flags are cleared, but only buttons 0 to 130 are hit-tested below.
        for (; this.n <= 140; this.n++) this.pulsante_click[this.n] = 0;
        // click gioco pulsanti;
        if (this.uscita_menu == 0)
        {
            this.pulsante_click[0] = 1;
            this.pulsante_click[1] = 1;
            this.pulsante_click[2] = 1;
            this.pulsante_click[3] = 1;
            this.pulsante_click[4] = 1;
            this.pulsante_click[17] = 1;
            this.pulsante_click[40] = 1;
            // The keyboard camera button cycles camera_tipo 0 to 3 and is ignored until the
            // pre-race camera sequence has ended.
            if (Input.GetButtonDown("Camera") && this.auto_iphone == 0 && this.tempo_attesa_partenza_gara < 0)
            {
                this.camera_tipo++;
                if (this.camera_tipo > 3) this.camera_tipo = 0;
                if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                this.aggiorna_albero = 1;
            }
        }
        if (this.uscita_menu == 1)
        {
            this.pulsante_click[84] = 1;
            this.pulsante_click[85] = 1;
            this.pulsante_click[86] = 1;
            this.pulsante_click[87] = 1;
        }
        if (this.uscita_menu == 2)
        {
            this.pulsante_click[88] = 1;
            this.pulsante_click[89] = 1;
            this.pulsante_click[90] = 1;
            this.pulsante_click[91] = 1;
            this.pulsante_click[94] = 1;
            this.pulsante_click[95] = 1;
            this.pulsante_click[127] = 1;
            this.pulsante_click[128] = 1;
        }
        if (this.uscita_menu == 3)
        {
            this.pulsante_click[98] = 1;
            this.pulsante_click[99] = 1;
        }
        for (int i = 0; i <= 1; i++)
        {
            // A touch slot counts only while its x is positive.
            if (!(this.touch_x[i] <= 0))
            {
                this.n = 0;
                for (; this.n <= 130; this.n++) if (this.pulsante_click[this.n] == 1)
                {
                    // Button n's rectangle is given by two corners at pos_x_click and pos_y_click
                    // indices 2n and 2n+1; the hit test is strict, e.g. corners x 100 and 200 give
                    // centre 150 and half-width 50, so x 199 hits and 200 misses.
                    this.xx = (this.pos_x_click[this.n * 2] + this.pos_x_click[this.n * 2 + 1]) * 0.5f;
                    this.yy = (this.pos_y_click[this.n * 2] + this.pos_y_click[this.n * 2 + 1]) * 0.5f;
                    this.v_float = Mathf.Abs(this.pos_x_click[this.n * 2] - this.pos_x_click[this.n * 2 + 1]);
                    this.v_float2 = Mathf.Abs(this.pos_y_click[this.n * 2] - this.pos_y_click[this.n * 2 + 1]);
                    // With auto_iphone 1 a held touch triggers every frame; with auto_iphone 0
                    // only the frame of a mouse press does.
                    if (!(Mathf.Abs(this.touch_x[i] - this.xx) >= this.v_float * 0.5f) && !(Mathf.Abs(this.touch_y[i] - this.yy) >= this.v_float2 * 0.5f)) if (this.auto_iphone == 1 || this.auto_iphone == 0 && Input.GetMouseButtonDown(0))
                            {
                                // Buttons 0 to 3 act every frame they are held: 0 and 1 steer
                                // (premuto_pulsante_dir 1 and 2); 3 sets premuto_pulsante_acc to
                                // 3, which gestione_mia_auto treats as braking, and 2 sets 4,
                                // which it treats as accelerating.
                                if (this.n == 0)
                                {
                                    this.premuto_pulsante_dir = 1;
                                    this.pressione_tasto[0] = this.pressione_tasto[0] + 0.05f;
                                }
                                if (this.n == 1)
                                {
                                    this.premuto_pulsante_dir = 2;
                                    this.pressione_tasto[1] = this.pressione_tasto[1] + 0.05f;
                                }
                                if (this.n == 3)
                                {
                                    this.premuto_pulsante_acc = 3;
                                    this.pressione_tasto[3] = this.pressione_tasto[3] + 0.05f;
                                }
                                if (this.n == 2)
                                {
                                    this.premuto_pulsante_acc = 4;
                                    this.pressione_tasto[2] = this.pressione_tasto[2] + 0.05f;
                                }
                                // Single-action buttons also require touch_xo to be negative, so
                                // on touch they fire only on the frame the touch begins; button 4
                                // cycles the followed car through 0 to numero_auto.
                                if (this.n == 4 && !(this.touch_xo[i] >= 0))
                                {
                                    this.cam_auto++;
                                    if (this.cam_auto > this.numero_auto) this.cam_auto = 0;
                                    if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                }
                                if (this.n == 17 && !(this.touch_xo[i] >= 0))
                                {
                                    this.camera_tipo++;
                                    if (this.camera_tipo > 3) this.camera_tipo = 0;
                                    if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    this.aggiorna_albero = 1;
                                }
                                // Button 40 opens menu state 1 and stamps tempo_blocco2 for the
                                // pause-time bookkeeping done by button 84.
                                if (this.n == 40) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.tempo_blocco2 = Time.time;
                                        this.uscita_menu = 1;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                if (this.n == 84) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        // The paused time stops counting once the race clock runs.
                                        if (this.tempo_attesa_partenza < 0) this.tempo_blocco += Time.time - this.tempo_blocco2;
                                        this.uscita_menu = 0;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                if (this.n == 85) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                        this.uscita_gioco = 2;
                                    }
                                // Button 86 moves from menu state 1 to state 2, where buttons 88
                                // to 95, 127 and 128 become live.
                                if (this.n == 86) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.uscita_menu = 2;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                // Button 87 starts a leave exit and flags
                                // premuto_uscita_campionato, which makes Update_gara write
                                // placeholder championship results before loading "classifica".
                                if (this.n == 87) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.uscita_menu = 4;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                        this.uscita_gioco = 1;
                                        this.premuto_uscita_campionato = 10;
                                    }
                                if (this.n == 128) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.flip_controllo = 1 - this.flip_controllo;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                // Buttons 89, 90 and 91 select controllo_tipo 1 (tilt steering), 0
                                // and 2 respectively; 2 also switches on automatic acceleration.
                                if (this.n == 89) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.controllo_tipo = 1;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                if (this.n == 90) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.controllo_tipo = 0;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                if (this.n == 91) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.controllo_tipo = 2;
                                        this.auto_accelerazione = 1;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                                // Button 94 returns from state 2 to state 1 and saves settings.
                                if (this.n == 94) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.uscita_menu = 1;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                        this.salva_iphone();
                                    }
                                // Button 95 acts as a slider: touch 0's horizontal drag since last
                                // frame moves aum_pressione_barra by a tenth of the distance, e.g.
                                // a 50-pixel drag adds 5, clamped to plus or minus 17.41.
                                if (this.n == 95)
                                {
                                    // amplifica barra!;
                                    if (!(this.touch_xo[0] <= 0) && !(this.touch_x[0] <= 0)) this.aum_pressione_barra += (this.touch_x[0] - this.touch_xo[0]) * 0.1f;
                                    if (!(this.aum_pressione_barra <= 17.41f)) this.aum_pressione_barra = 17.41f;
                                    if (!(this.aum_pressione_barra >= -17.41f)) this.aum_pressione_barra = -17.41f;
                                }
                                // In menu state 3, button 98 restarts the race (uscita_gioco 2)
                                // and button 99 leaves it (uscita_gioco 1).
                                if (this.n == 98) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                        this.uscita_menu = 4;
                                        this.uscita_gioco = 2;
                                    }
                                if (this.n == 99) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.uscita_menu = 4;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                        this.uscita_gioco = 1;
                                    }
                                if (this.n == 127) if (this.auto_iphone == 0 || this.auto_iphone == 1 && !(this.touch_xo[i] >= 0))
                                    {
                                        this.auto_accelerazione = 1 - this.auto_accelerazione;
                                        if (this.effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(this.effetti[0]);
                                    }
                            }
                }
            }
        }
        this.n = 0;
        // Caps every pressure value at 1 after this frame's increments, completing the
        // decay-and-rise cycle started in Update_gara.
        for (; this.n <= 20; this.n++) if (!(this.pressione_tasto[this.n] <= 1)) this.pressione_tasto[this.n] = 1;
        // fine click gioco pulsanti;
    }

    /// <summary>
    /// Moves car 0 from player input: pedals change auto_velo[0], steering changes the lateral
    /// slide auto_sx[0] and the heading auto_ry[0], then friction, off-track drag and speed caps
    /// apply before the position advances.
    /// </summary>
    public virtual void gestione_mia_auto()
    {
        // velo_mm is the per-frame speed step: auto_proprieta[0], plus 0.003 when auto_iphone is
        // 0, minus 0.0015 in rain, times ts; e.g. 0.01 on desktop in dry weather at ts 1 gives
        // 0.013.
        this.velo_mm = (this.auto_proprieta[0] + (1 - this.auto_iphone) * 0.003f - this.temporale * 0.0015f) * this.ts;
        this.velo_mm_rota = this.auto_proprieta[3];
        // Gestione mia auto;
        this.ok_pre = 0;
        this.ok_frenata = 0;
        this.accelerazione_tempo = this.auto_velo[0];
        this.premuto_acceleratore = 0;
        // Pedals and steering are ignored until the countdown has gone negative; the damping and
        // movement below still run.
        if (!(this.tempo_attesa_partenza >= 0))
        {
            // Braking subtracts 0.7 of a step with auto_iphone 0 and 0.45 with auto_iphone 1;
            // ok_pre 2 blocks the accelerator this frame.
            if (Input.GetButton("brake2") || Input.GetButton("brake") || this.premuto_pulsante_acc == 3)
            {
                this.ssz = 30;
                this.ok_pre = 2;
                this.ok_frenata = 1;
                this.auto_velo[0] = this.auto_velo[0] - this.velo_mm * (0.7f + this.auto_iphone * -0.25f);
                this.auto_freno_3d[0].GetComponent<Renderer>().enabled = true;
                // Once speed drops below zero, aumento_retro holds it at 0 for 15 frames of
                // braking and allows reverse on the 16th; accelerating resets the counter to 15.
                if (!(this.auto_velo[0] >= 0))
                {
                    this.aumento_retro--;
                    if (this.aumento_retro >= 0) this.auto_velo[0] = 0;
                }
            }
            if (Input.GetButton("accelerator") || this.premuto_pulsante_acc == 4 || this.auto_accelerazione == 1) if (this.ok_pre == 0)
                {
                    this.ssz = -30;
                    this.ok_pre = 1;
                    this.auto_velo[0] = this.auto_velo[0] + this.velo_mm;
                    this.premuto_acceleratore = 1;
                    this.aumento_retro = 15;
                }
            this.posx = 0;
            this.posy = 0;
            this.carlo = 0;
            // Digital steering: left sets ok_pre to 8 and right to 4, which picks the turn
            // direction applied after this block; if both are held, right wins.
            if (this.controllo_tipo == 0 || this.controllo_tipo == 2)
            {
                int blockx = this.ok_pre;
                if (Input.GetButton("left") || this.premuto_pulsante_dir == 1)
                {
                    this.auto_sx[0] = this.auto_sx[0] - this.auto_velo[0] / 25 * this.ts;
                    this.ok_pre = 8;
                    // With assistenza_frenata on, steering above 20 speed steps also sheds 0.3 of
                    // a step.
                    if (this.assistenza_frenata == 1 && !(this.auto_velo[0] <= this.velo_mm * 20)) this.auto_velo[0] = this.auto_velo[0] - this.velo_mm * 0.3f;
                    // regolabile!;
                    this.carlo = 4;
                    this.ruota_ry[0] = this.ruota_ry[0] - 4 * this.ts;
                    if (!(this.ruota_ry[0] >= -45)) this.ruota_ry[0] = -45;
                    // quanto_premuto_pulsante grows by 3.5% per steered frame up to 1.2 (1.3 with
                    // auto_iphone 1), so holding a turn tightens it; when the car is almost
                    // stopped ok_pre is restored to its pedal value and no rotation is applied.
                    if (!(Mathf.Abs(this.auto_velo[0]) <= 0.001f))
                    {
                        this.quanto_premuto_pulsante[0] = this.quanto_premuto_pulsante[0] * 1.035f;
                        if (!(this.quanto_premuto_pulsante[0] <= 1.2f + this.auto_iphone * 0.1f)) this.quanto_premuto_pulsante[0] = 1.2f + this.auto_iphone * 0.1f;
                    }
                    else
                    {
                        this.ok_pre = blockx;
                    }
                }
                if (Input.GetButton("right") || this.premuto_pulsante_dir == 2)
                {
                    this.auto_sx[0] = this.auto_sx[0] + this.auto_velo[0] / 25 * this.ts;
                    this.ok_pre = 4;
                    if (this.assistenza_frenata == 1 && !(this.auto_velo[0] <= this.velo_mm * 20)) this.auto_velo[0] = this.auto_velo[0] - this.velo_mm * 0.3f;
                    if (!(Mathf.Abs(this.auto_velo[0]) <= 0.001f))
                    {
                        this.quanto_premuto_pulsante[1] = this.quanto_premuto_pulsante[1] * 1.035f;
                        if (!(this.quanto_premuto_pulsante[1] <= 1.2f + this.auto_iphone * 0.1f)) this.quanto_premuto_pulsante[1] = 1.2f + this.auto_iphone * 0.1f;
                    }
                    else
                    {
                        this.ok_pre = blockx;
                    }
                    this.carlo = 8;
                    this.ruota_ry[0] = this.ruota_ry[0] + 4 * this.ts;
                    if (!(this.ruota_ry[0] <= 45)) this.ruota_ry[0] = 45;
                }
            }
            // Tilt steering: Input.acceleration.x is clamped to plus or minus 1 with a 0.01 dead
            // zone, and the heading changes inside this block in proportion to the tilt with a 1.4
            // times larger base rate; the wheel angle is 120 times the tilt times ts, limited to
            // 45 degrees.
            if (this.controllo_tipo == 1)
            {
                this.v_float2 = Input.acceleration.x;
                if (!(this.v_float2 <= 1)) this.v_float2 = 1;
                if (!(this.v_float2 >= -1)) this.v_float2 = -1;
                this.velo_mm_rota = this.auto_proprieta[3] * 1.4f;
                if (Input.GetButton("left") || this.premuto_pulsante_dir == 1 || !(this.v_float2 <= 0.01f))
                {
                    this.auto_sx[0] = this.auto_sx[0] - this.auto_velo[0] / 32 * this.ts * Mathf.Abs(this.v_float2);
                    this.ok_pre = 4;
                    if (this.assistenza_frenata == 1 && !(this.auto_velo[0] <= this.velo_mm * 20)) this.auto_velo[0] = this.auto_velo[0] - this.velo_mm * 0.3f;
                    this.ruota_ry[0] = 120 * this.v_float2 * this.ts;
                    if (!(this.ruota_ry[0] <= 45)) this.ruota_ry[0] = 45;
                    this.carlo = 12;
                    this.controllo_rotazione_baricentro(0.8f, 11);
                    this.auto_ry[0] = this.auto_ry[0] + (this.velo_mm_rota + 1 + this.aum_pressione_barra * 0.02f) * this.v_float2 * this.valore_aum_rota * Mathf.Sign(this.auto_velo[0]) * this.ts;
                }
                if (Input.GetButton("right") || this.premuto_pulsante_dir == 2 || !(this.v_float2 >= -0.01f))
                {
                    this.auto_sx[0] = this.auto_sx[0] + this.auto_velo[0] / 32 * this.ts * Mathf.Abs(this.v_float2);
                    this.ok_pre = 8;
                    if (this.assistenza_frenata == 1 && !(this.auto_velo[0] <= this.velo_mm * 20)) this.auto_velo[0] = this.auto_velo[0] - this.velo_mm * 0.3f;
                    this.ruota_ry[0] = 120 * this.v_float2 * this.ts;
                    if (!(this.ruota_ry[0] >= -45)) this.ruota_ry[0] = -45;
                    this.controllo_rotazione_baricentro(0.8f, 11);
                    this.auto_ry[0] = this.auto_ry[0] + (this.velo_mm_rota + 1 + this.aum_pressione_barra * 0.02f) * this.v_float2 * this.valore_aum_rota * Mathf.Sign(this.auto_velo[0]) * this.ts;
                }
            }
        }
        // The drawn wheel angle decays by 10% each frame, so it returns to centre once steering
        // stops.
        this.ruota_ry[0] = this.ruota_ry[0] * 0.9f;
        if (this.controllo_tipo == 0 || this.controllo_tipo == 2)
        {
            this.controllo_rotazione_baricentro(1, 12);
            // Rotation rate is the base rate plus aum_pressione_barra times 0.012, scaled by the
            // hold factor, valore_aum_rota and ts; Mathf.Sign of the speed reverses the turn when
            // driving backwards.
            if (this.ok_pre == 4) this.auto_ry[0] = this.auto_ry[0] + (this.velo_mm_rota + this.aum_pressione_barra * 0.012f) * this.quanto_premuto_pulsante[1] * this.valore_aum_rota * Mathf.Sign(this.auto_velo[0]) * this.ts;
            if (this.ok_pre == 8) this.auto_ry[0] = this.auto_ry[0] - (this.velo_mm_rota + this.aum_pressione_barra * 0.012f) * this.quanto_premuto_pulsante[0] * this.valore_aum_rota * Mathf.Sign(this.auto_velo[0]) * this.ts;
        }
        // When not steering, both hold factors decay by 6% per frame to a floor of 0.7; from 1.2
        // that takes 9 frames.
        if (this.ok_pre < 4)
        {
            this.quanto_premuto_pulsante[0] = this.quanto_premuto_pulsante[0] * 0.94f;
            this.quanto_premuto_pulsante[1] = this.quanto_premuto_pulsante[1] * 0.94f;
            if (!(this.quanto_premuto_pulsante[0] >= 0.7f)) this.quanto_premuto_pulsante[0] = 0.7f;
            if (!(this.quanto_premuto_pulsante[1] >= 0.7f)) this.quanto_premuto_pulsante[1] = 0.7f;
        }
        // The lateral slide loses 20% per frame and is then limited to plus or minus 0.35 times
        // ts.
        this.auto_sx[0] = this.auto_sx[0] * 0.8f;
        if (!(this.auto_sx[0] <= 0.35f * this.ts)) this.auto_sx[0] = 0.35f * this.ts;
        if (!(this.auto_sx[0] >= -0.35f * this.ts)) this.auto_sx[0] = -0.35f * this.ts;
        // for audio effect;
        float val = 0.15f;
        // A slide above 0.15 times ts or a speed below 0.1 keeps the trail active; a skid sound
        // plays at most once every 60 frames and only above 0.25 speed, so the low-speed case
        // stays silent.
        if (Mathf.Abs(this.auto_sx[0]) > val * this.ts || !(Mathf.Abs(this.auto_velo[0]) >= 0.1f))
        {
            this.attiva_calcolo_scia[0] = 3;
            if (this.effetto_audio_curvatura < 0)
            {
                this.effetto_audio_curvatura = 60;
                if (this.effetti_disattivo == 0 && !(this.auto_velo[0] <= 0.25f))
                {
                    // Random.Range over 0 to 1.99 truncated to int picks sound 10 or 11.
                    this.v_int = (int)Random.Range(0, 1.99f);
                    GetComponent<AudioSource>().PlayOneShot(this.effetti[10 + this.v_int]);
                }
            }
        }
        // rotazione_y is an extra heading impulse that fades by 10% per frame while it is added to
        // the heading.
        this.rotazione_y[0] = this.rotazione_y[0] * 0.9f;
        this.auto_ry[0] = this.auto_ry[0] + this.rotazione_y[0];
        // px is the driving direction in radians from the heading and px0 the direction 90 degrees
        // from it, along which the lateral slide moves the car.
        this.px0 = (90 - this.auto_ry[0] + 90) * Mathf.Deg2Rad;
        this.px = (90 - this.auto_ry[0]) * Mathf.Deg2Rad;
        // Friction uses auto_proprieta[1] while the wheels are turned more than 7 degrees and
        // auto_proprieta[2] otherwise; top speed is then capped at 1.5 plus 0.015 per difficulty
        // level.
        if (!(Mathf.Abs(this.ruota_ry[0]) <= 7)) this.auto_velo[0] = this.auto_velo[0] * this.auto_proprieta[1];
        else this.auto_velo[0] = this.auto_velo[0] * this.auto_proprieta[2];
        if (!(this.auto_velo[0] <= 1.5f + this.difficolta * 0.015f)) this.auto_velo[0] = 1.5f + this.difficolta * 0.015f;
        // The four in_pista values are summed; below 4 the trail is active above a minimum speed
        // and extra drag applies, harsher the lower the count, e.g. at difficulty 10 a count of 0
        // multiplies speed by 0.9883 each frame.
        this.v_float = this.in_pista[0] + this.in_pista[1] + this.in_pista[2] + this.in_pista[3];
        if (!(this.v_float >= 4))
        {
            if (!(this.auto_velo[0] <= 0.1f * this.ts)) this.attiva_calcolo_scia[0] = 3;
            if (this.v_float == 3) this.auto_velo[0] = this.auto_velo[0] * (0.993f - this.difficolta * 0.00007f);
            if (this.v_float == 2) this.auto_velo[0] = this.auto_velo[0] * (0.992f - this.difficolta * 0.00007f);
            if (this.v_float == 1) this.auto_velo[0] = this.auto_velo[0] * (0.99f - this.difficolta * 0.00007f);
            // fuori pista;
            if (this.v_float == 0) this.auto_velo[0] = this.auto_velo[0] * (0.989f - this.difficolta * 0.00007f);
        }
        this.spo_dx[0] = this.spo_dx[0] * 0.85f;
        this.spo_dz[0] = this.spo_dz[0] * 0.85f;
        // Reverse speed is limited to 0.26 times ts.
        if (!(this.auto_velo[0] >= -0.26f * this.ts)) this.auto_velo[0] = -0.26f * this.ts;
        // The new position adds forward motion along px, the lateral slide along px0 (85% larger
        // in rain) and the spo_dx and spo_dz pushes, which fade by 15% per frame.
        this.auto_x[0] = this.auto_x[0] + Mathf.Cos(this.px) * this.auto_velo[0] + Mathf.Cos(this.px0) * this.auto_sx[0] * (1 + this.temporale * 0.85f) + this.spo_dx[0];
        this.auto_z[0] = this.auto_z[0] + Mathf.Sin(this.px) * this.auto_velo[0] + Mathf.Sin(this.px0) * this.auto_sx[0] * (1 + this.temporale * 0.85f) + this.spo_dz[0];
        // The skid-sound cooldown counts down every frame, including frames in which the car
        // cannot be driven.
        this.effetto_audio_curvatura--;
    }
}
