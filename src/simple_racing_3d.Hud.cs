/*
 * Rebuilds, on each call, the vertices, UVs and colours of flat quad meshes. play_object_0 lays
 * out the race HUD and every menu state. play_object_4 does a reduced layout that only moves quads
 * aside in menu state 4. aggiorna_prova_check builds a 3D mesh of checkpoint quads and wall
 * strips. The two play methods read per-quad records from the shared `vertex` table. Each call of
 * play_object_0 also steps several countdown fields, writes touch rectangles into
 * pos_x_click/pos_y_click and can change controllo_tipo and auto_accelerazione, so the pace of
 * those counters depends on how often it is called.
 */
using UnityEngine;


public partial class simple_racing_3d : MonoBehaviour
{
    /// <summary>
    /// Fills one quad per index h of object_animate[num], four vertices each. The quad's placement,
    /// texture record, alpha and touch rectangle are chosen from the current menu state
    /// (uscita_menu), the control layout (controllo_tipo, flip_controllo) and the race timers.
    /// </summary>
    public virtual void play_object_0(int num)
    {
        MeshFilter mf = (MeshFilter)object_animate[num].GetComponent(typeof(MeshFilter));
        Mesh m = mf.mesh;
        Vector3[] va = m.vertices;
        // The new arrays match the mesh's current vertex count, so any slot beyond the last quad
        // written stays at zero position, zero UV and a clear colour.
        Vector3[] v = new Vector3[va.Length];
        Vector2[] u = new Vector2[va.Length];
        Color[] c = new Color[va.Length];
        if (uscita_menu == 4)
        {
            frames_2d = (caricamento / 10) + 1;
            if (frames_2d > 10)
                frames_2d = 10;
        }
        else
            frames_2d = 0;
        frames_2d = 0;
        numero = 0;
        v_float = (180 - ruota_ry[0]) * Mathf.Deg2Rad;
        v_cos = Mathf.Cos(v_float);
        v_sin = Mathf.Sin(v_float);
        // Converts the 1024x768 layout units used for touch rectangles into screen pixels. For
        // example, risoluzione_y 1536 gives 2 * 10.002 = 20.004.
        v_float4 = (risoluzione_y / 768f) * 10.002f;
        // Finds the slot of cam_auto in the running order ordine. Setting n to 100 ends the loop
        // at the first match. If no slot matches, che_pos_mia stays -1 and quad 29 is hidden
        // further down.
        che_pos_mia = -1;
        n = 0;
        while (n <= numero_auto)
        {
            if (ordine[n] == cam_auto)
            {
                che_pos_mia = n;
                n = 100;
            }
            n++;
        }
        tempo_visione_lap--;
        movimento_dito += 0.1f;
        tempo_flash_pitstop--;
        // A horizontal drag by either touch lowers attiva_pit_stop[0] by 0.02 per unit moved. A
        // 50-unit drag lowers it by 1. That value sets the width of bar 139 below.
        if ((touch_x[0] > 0) && (touch_x[1] < 0) && (touch_xo[0] > 0))
            attiva_pit_stop[0] = attiva_pit_stop[0] - (Mathf.Abs((touch_xo[0] - touch_x[0])) * 0.02f);
        if ((touch_x[0] > 0) && (touch_x[1] > 0) && (touch_xo[1] > 0))
            attiva_pit_stop[0] = attiva_pit_stop[0] - (Mathf.Abs((touch_xo[1] - touch_x[1])) * 0.02f);
        // Once the flash counter has run below -10, it restarts at 10, but only after the player's
        // car has passed lap partenza_pit_stop.
        if ((tempo_flash_pitstop < -10) && (giro_auto[0] > partenza_pit_stop))
            tempo_flash_pitstop = 10;
        if (uscita_menu == 0)
        {
            tempo_visione_best--;
            tempo_visione_last_lap--;
        }
        // Counts the cars whose lap is beyond giro_max, minus one. No finished cars gives -1;
        // three give 2. The results screen uses this to cut its rows.
        numero_auto_x_finale = -1;
        n = 0;
        while (n <= numero_auto)
        {
            if (giro_auto[n] > giro_max)
                numero_auto_x_finale++;
            n++;
        }
        calcolo_tempo_gara(cam_auto);
        calcolo_tempo_lap(cam_auto);
        calcolo_tempo_best(cam_auto);
        calcolo_tempo_pit_stop();
        // The bound is inclusive, so numero_objects[num] + 1 quads are written. numero rises once
        // per pass and always equals h, which means the mesh needs at least (numero_objects[num] +
        // 1) * 4 vertices.
        for (int h = 0; h <= numero_objects[num]; h++)
        {
            // Each quad record in `vertex` is max_vertex floats: x of the four corners at 0..3, y
            // at 4..7, alpha at 8, and the UV rectangle at 12..15. With frames_2d at 0 as set
            // above, h = 5, max_vertex = 16 and a start of 0, this gives 80.
            v_int = (h * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
            posx_umx = 0;
            posx_umz = 0;
            scale_umx = 1;
            // Quads 0..3 are the control buttons. The first blocks move them per control type and
            // flip setting; later blocks only add offsets or override with absolute values, so
            // their order decides the final position.
            if ((h == 3) && (controllo_tipo == 1) && (flip_controllo == 0))
                posx_umx = -68;
            if (controllo_tipo == 1)
                if ((h == 0) || (h == 1))
                    posx_umx = 500;
            if ((flip_controllo == 1) && (controllo_tipo == 1))
            {
                if (h == 2)
                    posx_umx = -84;
                if (h == 3)
                    posx_umx = 12;
            }
            if ((auto_accelerazione == 1) && (controllo_tipo == 2))
            {
                if (h == 3)
                    posx_umx = -28.2f;
                if (h == 0)
                    posx_umx = 0 + spostamento_sx;
                if (h == 1)
                    posx_umx = 62 + spostamento_dx_um;
            }
            if ((flip_controllo == 0) && (controllo_tipo == 0))
            {
                if (h == 0)
                    posx_umx += spostamento_sx * 0.9f;
                if (h == 1)
                    posx_umx += spostamento_sx * 0.9f;
                if (h == 2)
                    posx_umx -= spostamento_sx * 0.9f;
                if (h == 3)
                    posx_umx -= spostamento_sx * 0.9f;
            }
            if ((flip_controllo == 1) && (controllo_tipo == 0))
            {
                if (h == 0)
                    posx_umx = 62 - (spostamento_sx * 0.9f);
                if (h == 1)
                    posx_umx = 62 - (spostamento_sx * 0.9f);
                if (h == 2)
                    posx_umx = -84 + (spostamento_sx * 0.9f);
                if (h == 3)
                    posx_umx = -54 + (spostamento_sx * 0.9f);
            }
            // Quads 6..15 follow the cars in reverse: h = 15 shows car 0 and h = 6 shows car 9,
            // with world x/z scaled by 0.07.
            if ((h >= 6) && (h <= 15))
            {
                posx_umx = auto_x[15 - h] * 0.07f;
                posx_umz = auto_z[15 - h] * 0.07f;
            }
            // These add the side offsets on top of whatever position was chosen above, so they
            // must stay after the absolute placements.
            if ((h >= 5) && (h <= 15))
                posx_umx = posx_umx + spostamento_dx_um;
            if ((h == 17) || (h == 20))
                posx_umx = posx_umx + spostamento_dx_um;
            if ((h >= 28) && (h <= 29))
                posx_umx = posx_umx + spostamento_sx;
            if ((h >= 44) && (h <= 64))
                posx_umx = posx_umx + spostamento_sx;
            if ((h >= 70) && (h <= 75))
                posx_umx = posx_umx + spostamento_sx;
            switch (h)
            {
                case 39:
                case 42:
                case 43:
                    posx_umx = posx_umx + spostamento_dx_um;
                    break;
                default:
                    break;
            }
            // An offset of 500 is how this method parks a quad aside. Here the position quad is
            // parked when the followed car is not in the running order.
            if ((che_pos_mia == -1) && (h == 29))
                posx_umx = 500;
            if (tempo_visione_lap < 0)
            {
                if (h == 16)
                    posx_umx = 500;
                if (h == 30)
                    posx_umx = 500;
            }
            if (premi_start == 0)
            {
                if ((h == 41) && (auto_iphone == 0))
                    posx_umx = 500;
                if ((h == 38) && (auto_iphone == 1))
                    posx_umx = 500;
            }
            if (premi_start > 0)
            {
                if (h == 41)
                    posx_umx = 500;
                if (h == 38)
                    posx_umx = 500;
            }
            // Quads 65..68 are parked before start is pressed or once tempo_attesa_partenza drops
            // below -20. While the countdown is still at 20 or more, 68 is parked too, and at 40
            // or more, 67 is parked as well.
            if ((tempo_attesa_partenza < -20) || (premi_start == 0))
                if ((h >= 65) && (h <= 68))
                    posx_umx = 500;
            if (tempo_attesa_partenza >= -30)
            {
                if (((tempo_attesa_partenza >= 20)) && ((h >= 68) && (h <= 68)))
                    posx_umx = 500;
                if (((tempo_attesa_partenza >= 40)) && ((h >= 67) && (h <= 68)))
                    posx_umx = 500;
            }
            // Any menu state parks all race quads 0..79 first; each state then brings back its own
            // quads.
            if (uscita_menu > 0)
            {
                if ((h >= 0) && (h <= 79))
                    posx_umx = 500;
                // State 2 parks everything and then shows its options. It also writes control
                // settings as a side effect: auto_accelerazione becomes 1 under control type 2,
                // and controllo_tipo becomes 0 when auto_iphone is 0. Later quads in this same
                // pass, and later calls, see the new values.
                if (uscita_menu == 2)
                {
                    if (controllo_tipo == 2)
                        auto_accelerazione = 1;
                    posx_umx = 500;
                    if ((h >= 88) && (h <= 96))
                        posx_umx = 0;
                    if (h >= 141)
                        posx_umx = 0;
                    if (h == 96)
                        posx_umx = aum_pressione_barra;
                    if ((h == 127) || (h == 128))
                        posx_umx = 0;
                    if (auto_accelerazione == 1)
                    {
                        if ((h == 150) && (flip_controllo == 0))
                            posx_umx = 500;
                        if ((h == 151) && (flip_controllo == 1))
                            posx_umx = 500;
                        if ((h == 158) && (flip_controllo == 0))
                            posx_umx = 500;
                        if ((h == 155) && (flip_controllo == 1))
                            posx_umx = 500;
                    }
                    if (auto_iphone == 0)
                    {
                        controllo_tipo = 0;
                        posx_umx = 500;
                        if (h == 94)
                            posx_umx = 0;
                        if ((h == 88) || (h == 95))
                        {
                            posx_umx = 0;
                            posx_umz = 20;
                        }
                        switch (h)
                        {
                            case 143:
                            case 144:
                            case 145:
                            case 146:
                            case 127:
                                posx_umx = 0;
                                posx_umz = 20;
                                break;
                        }
                        if (h == 96)
                        {
                            posx_umx = aum_pressione_barra;
                            posx_umz = 20;
                        }
                    }
                }
                if (uscita_menu == 1)
                {
                    if (h == 83)
                        posx_umx = 500;
                    if ((h >= 88) && (h <= 159))
                        posx_umx = 500;
                    if ((h == 82) || (h == 81))
                        posx_umx = 500;
                    if (h == 80)
                        posx_umx = 0;
                }
                if (uscita_menu == 4)
                {
                    posx_umx = 500;
                    if ((h == 82) || (h == 83))
                        posx_umx = 0;
                    if ((h == 123) && (uscita_gioco == 0))
                        posx_umx = 0;
                }
                if (uscita_menu == 3)
                {
                    posx_umx = 500;
                    if ((h >= 97) && (h <= 99))
                        posx_umx = 0;
                    if (h == 80)
                        posx_umx = 0;
                    if (((h >= 100) && (h <= 119)) && (uscita_gioco == 0))
                        posx_umx = 0;
                    if ((h == 124) && (vincitore == 0))
                        posx_umx = 0;
                    // Results rows 100..109 and 110..119 are cut to the finished cars. With
                    // numero_auto_x_finale = 2, rows 100..102 and 110..112 stay and the rest are
                    // parked.
                    if (((h > (100 + numero_auto_x_finale)) && (h <= 109)))
                        posx_umx = 500;
                    if ((h > (110 + numero_auto_x_finale)) && (h <= 119))
                        posx_umx = 500;
                }
            }
            else
            {
                // In the race (uscita_menu 0 or below), the best-lap and last-lap panels 18/19 sit
                // at 550 unless their display timers are still positive. All menu quads 80..159
                // are parked, apart from the few end-of-race ones named here.
                if ((h == 18) || (h == 19))
                    posx_umx = 550;
                if ((tempo_visione_best > 0) && (h == 19))
                    posx_umx = 0 + spostamento_sx;
                if ((tempo_visione_last_lap > 0) && (h == 18))
                    posx_umx = 0;
                if ((h >= 80) && (h <= 159))
                    posx_umx = 500;
                if ((h == 125) || (h == 126))
                    if (vincitore == 0)
                        posx_umx = 0;
                if ((h == 122) && (controllo_fine_gara == 0))
                    posx_umx = 0;
                if (auto_iphone == 0)
                {
                    if (h <= 3)
                        posx_umx = 500;
                    if (h == 17)
                        posx_umx = 500;
                }
                else
                    if ((h == 2) && (auto_accelerazione == 1))
                        posx_umx = 500;
            }
            if (h == 80)
                scale_umx = scale_um;
            switch (h)
            {
                case 88:
                case 145:
                case 143:
                    // This replaces the position with posx plus 500, dropping any placement made
                    // above for these three quads.
                    posx_umx = posx + 500;
                    break;
                default:
                    break;
            }
            switch (h)
            {
                case 144:
                case 146:
                case 127:
                    posx_umx -= 24;
                    break;
                default:
                    break;
            }
            // Quad 123 is a bar whose right edge is vertex x 0 plus caricamento * 1.024, so 100
            // gives 102.4 units. Quad 139 is a bar whose width is (200 - attiva_pit_stop[0]) *
            // 0.175, so 0 gives 35 and 200 gives none.
            if ((h == 123) || (h == 139))
                if (h == 123)
                {
                    v[0 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx), vertex[v_int + 4] + posx_umz, 0);
                    v[1 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx) + (caricamento * 1.024f), vertex[v_int + 5] + posx_umz, 0);
                    v[2 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 2] * scale_umx), vertex[v_int + 6] + posx_umz, 0);
                    v[3 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx) + (caricamento * 1.024f), vertex[v_int + 7] + posx_umz, 0);
                }
                else
                {
                    v[0 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx), vertex[v_int + 4] + posx_umz, 0);
                    v[1 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx) + ((200 - attiva_pit_stop[0]) * 0.175f), vertex[v_int + 5] + posx_umz, 0);
                    v[2 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 2] * scale_umx), vertex[v_int + 6] + posx_umz, 0);
                    v[3 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx) + ((200 - attiva_pit_stop[0]) * 0.175f), vertex[v_int + 7] + posx_umz, 0);
                }
            else
            {
                // Ordinary quads take all four corner x values from the record, scaled by
                // scale_umx (only quad 80 uses a scale other than 1).
                v[0 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx), vertex[v_int + 4] + posx_umz, 0);
                v[1 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 1] * scale_umx), vertex[v_int + 5] + posx_umz, 0);
                v[2 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 2] * scale_umx), vertex[v_int + 6] + posx_umz, 0);
                v[3 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 3] * scale_umx), vertex[v_int + 7] + posx_umz, 0);
            }
            // Touchable quads store two corners per quad at h*2 and h*2+1. The layout is shifted
            // by 51.2/38.4 to move the origin to a corner, then scaled to pixels by v_float4.
            // These corners use the unscaled record x, not scale_umx.
            if (pulsante_click[h] == 1)
            {
                pos_x_click[h * 2] = ((51.2f + posx_umx + vertex[v_int + 0]) * v_float4) + aumento_laterale_x;
                pos_y_click[h * 2] = (38.4f + posx_umz + vertex[v_int + 4]) * v_float4;
                pos_x_click[(h * 2) + 1] = ((51.2f + posx_umx + vertex[v_int + 1]) * v_float4) + aumento_laterale_x;
                pos_y_click[(h * 2) + 1] = (38.4f + posx_umz + vertex[v_int + 6]) * v_float4;
                // For each control layout, the button rectangles are stretched: a left edge of 0
                // reaches the screen edge, and the 0.85, 1.2, 1.3 and 1.5 factors move an edge
                // outward past the drawn quad.
                if ((flip_controllo == 0) && (controllo_tipo == 0))
                {
                    if (h == 0)
                        pos_x_click[h * 2] = 0;
                    if ((h == 1) || (h == 2))
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.3f;
                }
                if ((flip_controllo == 1) && (controllo_tipo == 0))
                {
                    if (h == 0)
                        pos_x_click[h * 2] = pos_x_click[h * 2] * 0.85f;
                    if (h == 1)
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.3f;
                    if (h == 2)
                        pos_x_click[(h * 2)] = 0;
                    if (h == 3)
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.2f;
                }
                if ((flip_controllo == 0) && (controllo_tipo == 1))
                {
                    if (h == 2)
                    {
                        pos_x_click[h * 2] = pos_x_click[h * 2] * 0.85f;
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.3f;
                    }
                    if (h == 3)
                    {
                        pos_x_click[h * 2] = 0;
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.5f;
                    }
                }
                if ((flip_controllo == 1) && (controllo_tipo == 1))
                {
                    if (h == 3)
                    {
                        pos_x_click[h * 2] = pos_x_click[h * 2] * 0.85f;
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.3f;
                    }
                    if (h == 2)
                    {
                        pos_x_click[(h * 2)] = 0;
                        pos_x_click[(h * 2) + 1] = pos_x_click[(h * 2) + 1] * 1.5f;
                    }
                }
                // Control buttons 0..3 also get both y values scaled by 1.12.
                if (h <= 3)
                {
                    pos_y_click[h * 2] = pos_y_click[h * 2] * 1.12f;
                    pos_y_click[(h * 2) + 1] = pos_y_click[(h * 2) + 1] * 1.12f;
                }
            }
            // Alpha is read from the quad's own record before v_int is redirected below, so a
            // redirected quad keeps its own alpha but takes its UVs from another record.
            alpha = vertex[v_int + 8];
            // In the race, some quads borrow the texture of another record. Quad 29 uses record 29
            // + che_pos_mia and quad 30 uses 29 + che_pos_mia_lap. Start lights 66..68 switch to
            // record 69 once tempo_attesa_partenza is 10 or less. cambia_texture_tempo_gara runs
            // after these choices and before the UVs are read.
            if (uscita_menu == 0)
            {
                if (h == 29)
                    v_int = ((che_pos_mia + 29) * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                if (h == 30)
                    v_int = ((che_pos_mia_lap + 29) * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                if (h == 5)
                    v_int = (20 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                if (tempo_attesa_partenza <= 10)
                    if ((h >= 66) && (h <= 68))
                        v_int = (69 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                cambia_texture_tempo_gara(num, h);
            }
            // In menu state 2, quads 145..147 switch to record 159 when their setting is on. With
            // the controls flipped, 150 and 151 read each other's records and 155..158 read other
            // records within 155..158. Quad 127 reads 127 + pist_stop_carriera.
            if (uscita_menu == 2)
            {
                if ((h == 147) && (flip_controllo == 1))
                    v_int = (159 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                if ((h == 145) && (pist_stop_carriera == 1))
                    v_int = (159 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                if ((h == 146) && (auto_accelerazione == 1))
                    v_int = (159 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                if (flip_controllo == 1)
                {
                    if (h == 155)
                        v_int = (158 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                    if (h == 156)
                        v_int = (157 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                    if (h == 157)
                        v_int = (155 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                    if (h == 158)
                        v_int = (156 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                    if (h == 151)
                        v_int = (150 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                    if (h == 150)
                        v_int = (151 * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
                }
                if (h == 127)
                    v_int = ((127 + pist_stop_carriera) * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
            }
            // This runs in every state and overrides any earlier choice for quad 5, picking record
            // 20 + numero_livello.
            if (h == 5)
                v_int = ((20 + numero_livello) * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
            rif_u0 = vertex[v_int + 12];
            rif_u1 = vertex[v_int + 13];
            rif_v0 = vertex[v_int + 14];
            rif_v1 = vertex[v_int + 15];
            // The UV span is cut in proportion to the bar widths above. For 123, caricamento 50
            // keeps half of u0..u1. For 139, attiva_pit_stop[0] = 100 keeps (100 * 0.005) = half.
            if (h == 123)
            {
                v_float = rif_u1 - rif_u0;
                rif_u1 = rif_u0 + (v_float * caricamento * 0.01f);
            }
            if (h == 139)
            {
                v_float = rif_u1 - rif_u0;
                rif_u1 = rif_u0 + (v_float * (200 - attiva_pit_stop[0]) * 0.005f);
            }
            if (uscita_menu == 0)
            {
                // Car markers are shown only for cars that exist: with numero_auto = 3, quads
                // 12..15 get alpha 1 and 6..11 get 0. The buttons' alpha comes from
                // pressione_tasto.
                if ((h >= 6) && (h <= 15))
                {
                    alpha = 0;
                    if (h >= (15 - numero_auto))
                        alpha = 1;
                }
                if (h <= 3)
                    alpha = pressione_tasto[h];
            }
            else
            {
                // Of the three control-type options 89..91, the two not chosen are dimmed to 0.5.
                // Type 0 leaves 90 full, type 1 leaves 89 full and type 2 leaves 91 full.
                if (controllo_tipo == 0)
                    if ((h == 91) || (h == 89))
                        alpha = 0.5f;
                if (controllo_tipo == 1)
                    if ((h == 90) || (h == 91))
                        alpha = 0.5f;
                if (controllo_tipo == 2)
                    if ((h == 89) || (h == 90))
                        alpha = 0.5f;
                if (h == 81)
                {
                    alpha = 1f;
                    if (uscita_menu == 3)
                        alpha = 0.25f;
                }
            }
            // The corner order is 0 = (u0,v0), 1 = (u1,v0), 2 = (u0,v1), 3 = (u1,v1), matching the
            // vertex corners written above.
            c[0 + (numero * 4)] = new Color(1, 1, 1, alpha);
            c[1 + (numero * 4)] = new Color(1, 1, 1, alpha);
            c[2 + (numero * 4)] = new Color(1, 1, 1, alpha);
            c[3 + (numero * 4)] = new Color(1, 1, 1, alpha);
            u[0 + (numero * 4)] = new Vector2(rif_u0, rif_v0);
            u[1 + (numero * 4)] = new Vector2(rif_u1, rif_v0);
            u[2 + (numero * 4)] = new Vector2(rif_u0, rif_v1);
            u[3 + (numero * 4)] = new Vector2(rif_u1, rif_v1);
            numero++;
        }
        // Whole arrays are assigned back, because Unity's mesh properties return and accept
        // copies; changing elements of va would not update the mesh.
        m.vertices = v;
        m.uv = u;
        m.colors = c;
    }
    /// <summary>
    /// Same quad loop as play_object_0 without the race and menu logic. In state 4 it parks every
    /// quad except 82, 83 and, while uscita_gioco is 0, the loading bar 123; in other states every
    /// quad sits at its record position.
    /// </summary>
    public virtual void play_object_4(int num)
    {
        MeshFilter mf = (MeshFilter)object_animate[num].GetComponent(typeof(MeshFilter));
        Mesh m = mf.mesh;
        Vector3[] va = m.vertices;
        Vector3[] v = new Vector3[va.Length];
        Vector2[] u = new Vector2[va.Length];
        Color[] c = new Color[va.Length];
        if (uscita_menu == 4)
        {
            frames_2d = (caricamento / 10) + 1;
            if (frames_2d > 10)
                frames_2d = 10;
        }
        else
            frames_2d = 0;
        frames_2d = 0;
        numero = 0;
        v_float = (180 - ruota_ry[0]) * Mathf.Deg2Rad;
        v_cos = Mathf.Cos(v_float);
        v_sin = Mathf.Sin(v_float);
        v_float = (risoluzione_y / 768f) * 10.002f;
        // Finds the followed car's slot the same way as in play_object_0, and steps the same lap
        // and panel timers, so calling both in one frame steps those timers twice.
        che_pos_mia = -1;
        n = 0;
        while (n <= numero_auto)
        {
            if (ordine[n] == cam_auto)
            {
                che_pos_mia = n;
                n = 100;
            }
            n++;
        }
        tempo_visione_lap--;
        if (uscita_menu == 0)
        {
            tempo_visione_best--;
            tempo_visione_last_lap--;
        }
        numero_auto_x_finale = -1;
        n = 0;
        while (n <= numero_auto)
        {
            if (giro_auto[n] > giro_max)
                numero_auto_x_finale++;
            n++;
        }
        calcolo_tempo_gara(cam_auto);
        calcolo_tempo_lap(cam_auto);
        calcolo_tempo_best(cam_auto);
        // The same record layout and v_int formula as play_object_0 apply. No record is redirected
        // here, so every quad uses its own UVs.
        for (int h = 0; h <= numero_objects[num]; h++)
        {
            v_int = (h * max_vertex) + (((numero_objects[num] + 1) * frames_2d) * max_vertex) + partenza_array_anim[num];
            posx_umx = 0;
            posx_umz = 0;
            scale_umx = 1;
            if (uscita_menu == 4)
            {
                posx_umx = 500;
                if ((h == 82) || (h == 83))
                    posx_umx = 0;
                if ((h == 123) && (uscita_gioco == 0))
                    posx_umx = 0;
            }
            if (h == 80)
                scale_umx = scale_um;
            if ((h == 123))
            {
                v[0 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx), vertex[v_int + 4] + posx_umz, 0);
                v[1 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx) + (caricamento * 1.024f), vertex[v_int + 5] + posx_umz, 0);
                v[2 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 2] * scale_umx), vertex[v_int + 6] + posx_umz, 0);
                v[3 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx) + (caricamento * 1.024f), vertex[v_int + 7] + posx_umz, 0);
            }
            else
            {
                v[0 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 0] * scale_umx), vertex[v_int + 4] + posx_umz, 0);
                v[1 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 1] * scale_umx), vertex[v_int + 5] + posx_umz, 0);
                v[2 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 2] * scale_umx), vertex[v_int + 6] + posx_umz, 0);
                v[3 + (numero * 4)] = new Vector3(posx_umx + (vertex[v_int + 3] * scale_umx), vertex[v_int + 7] + posx_umz, 0);
            }
            rif_u0 = vertex[v_int + 12];
            rif_u1 = vertex[v_int + 13];
            rif_v0 = vertex[v_int + 14];
            rif_v1 = vertex[v_int + 15];
            // The loading bar trims its UVs the same way as in play_object_0. caricamento 100
            // shows the full u0..u1 span.
            if (h == 123)
            {
                v_float = rif_u1 - rif_u0;
                rif_u1 = rif_u0 + (v_float * caricamento * 0.01f);
            }
            // The alpha field is not set inside this loop, so every quad gets the same value,
            // whatever the field holds when the method is called.
            c[0 + (numero * 4)] = new Color(1, 1, 1, alpha);
            c[1 + (numero * 4)] = new Color(1, 1, 1, alpha);
            c[2 + (numero * 4)] = new Color(1, 1, 1, alpha);
            c[3 + (numero * 4)] = new Color(1, 1, 1, alpha);
            u[0 + (numero * 4)] = new Vector2(rif_u0, rif_v0);
            u[1 + (numero * 4)] = new Vector2(rif_u1, rif_v0);
            u[2 + (numero * 4)] = new Vector2(rif_u0, rif_v1);
            u[3 + (numero * 4)] = new Vector2(rif_u1, rif_v1);
            numero++;
        }
        m.vertices = v;
        m.uv = u;
        m.colors = c;
    }
    /// <summary>
    /// Writes one flat quad per checkpoint, then one vertical strip per pre-collision segment, into
    /// mesh_check. The mesh needs (check_point_max + 1 + numero_pre_coll[0] + 1) * 4 vertices.
    /// </summary>
    public virtual void aggiorna_prova_check()
    {
        MeshFilter mf = (MeshFilter)mesh_check.GetComponent(typeof(MeshFilter));
        Mesh m = mf.mesh;
        Vector3[] va = m.vertices;
        Vector3[] v = new Vector3[va.Length];
        Vector2[] u = new Vector2[va.Length];
        // All quads sample the same atlas tile, at column vx = 4 and row vy = 0 of a 16x16 grid
        // (tile size 1/16). The 0.02..0.98 inset keeps samples off the tile border: u runs from
        // 4.02 * 0.0625 = 0.25125 to 4.98 * 0.0625 = 0.31125.
        dime2 = 0.0625f;
        numero = 0;
        pcy = 1;
        dimerx = 3.2f;
        dimerz = 3.2f;
        vx = 4;
        vy = 0;
        n = 0;
        while (n <= check_point_max)
        {
            // Checkpoint n keeps its corners in tc_x2/tc_z2 with a stride of 5. Only entries 0..3
            // are used, laid flat at height pcy = 1.
            pp = numero * 4;
            px0 = tc_x2[0 + (n * 5)];
            pz0 = tc_z2[0 + (n * 5)];
            px1 = tc_x2[1 + (n * 5)];
            pz1 = tc_z2[1 + (n * 5)];
            px2 = tc_x2[2 + (n * 5)];
            pz2 = tc_z2[2 + (n * 5)];
            px3 = tc_x2[3 + (n * 5)];
            pz3 = tc_z2[3 + (n * 5)];
            v[pp] = new Vector3(px0, pcy, pz0);
            v[pp + 1] = new Vector3(px1, pcy, pz1);
            v[pp + 2] = new Vector3(px2, pcy, pz2);
            v[pp + 3] = new Vector3(px3, pcy, pz3);
            u[pp] = new Vector2((vx + 0.98f) * dime2, (vy + 0.02f) * dime2);
            u[pp + 1] = new Vector2((vx + 0.98f) * dime2, (vy + 0.98f) * dime2);
            u[pp + 2] = new Vector2((vx + 0.02f) * dime2, (vy + 0.98f) * dime2);
            u[pp + 3] = new Vector2((vx + 0.02f) * dime2, (vy + 0.02f) * dime2);
            numero++;
            n++;
        }
        n = 0;
        while (n <= numero_pre_coll[0])
        {
            pp = numero * 4;
            // Each segment runs from line point linea_codice[n*2] to the next point. The strip's
            // bottom edge is at height 1 and its top at 10, with corners 2 and 3 above corners 1
            // and 0.
            v_int = (int)linea_codice[n * 2];
            v_int2 = (int)(linea_codice[(n * 2)] + 1);
            px0 = linea_x[v_int];
            pz0 = linea_z[v_int];
            px1 = linea_x[v_int2];
            pz1 = linea_z[v_int2];
            px3 = linea_x[v_int];
            pz3 = linea_z[v_int];
            px2 = linea_x[v_int2];
            pz2 = linea_z[v_int2];
            v[pp] = new Vector3(px0, pcy, pz0);
            v[pp + 1] = new Vector3(px1, pcy, pz1);
            v[pp + 2] = new Vector3(px2, 10, pz2);
            v[pp + 3] = new Vector3(px3, 10, pz3);
            u[pp] = new Vector2((vx + 0.98f) * dime2, (vy + 0.02f) * dime2);
            u[pp + 1] = new Vector2((vx + 0.98f) * dime2, (vy + 0.98f) * dime2);
            u[pp + 2] = new Vector2((vx + 0.02f) * dime2, (vy + 0.98f) * dime2);
            u[pp + 3] = new Vector2((vx + 0.02f) * dime2, (vy + 0.02f) * dime2);
            numero++;
            n++;
        }
        // The same tile UVs are set on every quad, and both arrays have the mesh's existing
        // length, so Unity accepts them in either order.
        m.uv = u;
        m.vertices = v;
    }
}
