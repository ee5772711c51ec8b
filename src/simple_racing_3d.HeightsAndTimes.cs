/*
 * Loads a level's terrain triangles from a text resource and answers ground-height queries on
 * them. It also turns race, lap, best and pit-stop times into per-digit arrays that pick the frame
 * of HUD digit elements, writes the finishing-order text and sets a car's collision rectangle for
 * the chosen car type. Results pass through shared fields rather than return values: altezza_punto
 * leaves the height in v_float3, the calcolo_tempo_* methods fill v_score_min, v_score_sec and
 * v_score_mil, and cambia_texture_tempo_gara leaves a vertex index in v_int. leggi_dati_altezza
 * has to run before any height query, and a time must be split into digits before the element that
 * shows it is updated.
 */
using System.IO;
using UnityEngine;

public partial class simple_racing_3d : MonoBehaviour {

	/// <summary>
	/// Reads the height file for level numero_livello: a first line with the triangle count, then
	/// nine lines for each triangle, giving x, y and z of its first, second and third vertex. Each
	/// value is divided by divisore, so a line of 140000 becomes 2.8. Vertex k of triangle n lands
	/// at index n * 3 + k of the three arrays, which must be large enough for every triangle in the
	/// file.
	/// </summary>
	public virtual void  leggi_dati_altezza (){
		asset = ((TextAsset)(Resources.Load("script/mappa_altezza_terreno" + numero_livello, typeof(TextAsset))));
		divisore = 50000;
		
		// *****************************************************************
		// INIZIO LETTURA LEVEL FILE
		sr = new StreamReader( new MemoryStream(asset.bytes));
		
		
		// prima riga numero totale triangoli
		level_s = sr.ReadLine();

		// A first line that is not an integer makes int.Parse throw here, before any triangle is
		// stored.
		int numero_triangoli = int.Parse(level_s);
		Debug.Log("numero_triangoli:  " + numero_triangoli);
		
		// dal primo valore al numero totale
		for (n =0; n < numero_triangoli; n++) {
			
			level_s = sr.ReadLine();
			px_alt[n * 3 + 0] = float.Parse(level_s)/divisore; // X 1° punto
			
			
			level_s = sr.ReadLine();
			py_alt[n * 3 + 0] = float.Parse(level_s)/divisore; // Y 1° punto
			
			level_s = sr.ReadLine();
			pz_alt[n * 3 + 0] = float.Parse(level_s)/divisore; // Z 1° punto
			
			
			level_s = sr.ReadLine();
			px_alt[n * 3 + 1] = float.Parse(level_s)/divisore; // X 2° punto
			
			level_s = sr.ReadLine();
			py_alt[n * 3 + 1] = float.Parse(level_s)/divisore; // Y 2° punto
			
			level_s = sr.ReadLine();
			pz_alt[n * 3 + 1] = float.Parse(level_s)/divisore; // Z 2° punto
			
			
			level_s = sr.ReadLine();
			px_alt[n * 3 + 2] = float.Parse(level_s)/divisore; // X 3° punto
			
			level_s = sr.ReadLine();
			py_alt[n * 3 + 2] = float.Parse(level_s)/divisore; // Y 3° punto
			
			level_s = sr.ReadLine();
			pz_alt[n * 3 + 2] = float.Parse(level_s)/divisore; // Z 3° punto
			
			
		}
		
		sr.Close();
		
	}
	/// <summary>
	/// Interpolates the height at (px, pz) from the y of the three vertices. Each y is weighted by
	/// the doubled signed area, in the x-z plane, of the sub-triangle formed by the point and the
	/// other two vertices. The sum is scaled by a fixed constant and negated rather than divided by
	/// this triangle's own area, so it equals plain barycentric interpolation only when the
	/// triangle's doubled signed area is minus the inverse of that constant. The result goes to
	/// v_float3 and nothing is returned.
	/// </summary>
	public virtual void  PointHeightOnTri (float px , float pz , float x1 , float y1 , float z1 , float x2 , float y2 , float z2 , float x3 , float y3 , float z3 ){
		v_float3 = -(0.12755102f * (y1 * ((x2 - px) * (z3 - pz) - (x3 - px) * (z2 - pz)) + y2 * ((x3 - px) * (z1 - pz) - (x1 - px) * (z3 - pz)) + y3 * ((x1 - px) * (z2 - pz) - (x2 - px) * (z1 - pz))));
		
		
		
	}
	public virtual void  altezza_punto (float pxc , float pzc ){
		// The ground is a grid of 100 by 100 cells of 2.8 units over 0..280, two triangles a
		// cell. Outside it, or where no triangle was loaded, the ground is at 0.
		v_float3 = 0;
		// The cast truncates toward zero, so a coordinate between -2.8 and 0 would still give cell
		// 0; the sign test below is what rejects it. Example: pxc 5.0 and pzc 3.0 give cell (1,
		// 1), so triangles 202 and 203 are tested, their vertices starting at index 606.
		int cella_x = (int) (pxc / 2.8f);
		int cella_z = (int) (pzc / 2.8f);
		if (pxc < 0 || pzc < 0 || cella_x > 99 || cella_z > 99) return;
		// Triangles must be stored row by row along z, 100 cells to a row, with the two triangles
		// of a cell next to each other. The first one that reports a hit wins, so a point on their
		// shared edge takes its height from the lower-indexed triangle.
		for (int t = (cella_z * 100 + cella_x) * 2; t <= (cella_z * 100 + cella_x) * 2 + 1; t++) {
			PointInTriangle(pxc, pzc, px_alt[t * 3], pz_alt[t * 3], px_alt[t * 3 + 1], pz_alt[t * 3 + 1], px_alt[t * 3 + 2], pz_alt[t * 3 + 2]);
			// PointInTriangle is given only x and z of the vertices and reports through v_float;
			// any value other than 1 moves on to the next triangle.
			if (v_float == 1) {
				PointHeightOnTri(pxc, pzc, px_alt[t * 3], py_alt[t * 3], pz_alt[t * 3], px_alt[t * 3 + 1], py_alt[t * 3 + 1], pz_alt[t * 3 + 1], px_alt[t * 3 + 2], py_alt[t * 3 + 2], pz_alt[t * 3 + 2]);
				return;
			}
		}
	}
	/// <summary>
	/// The results panel: one line for each finished car in race order, with its position, its
	/// driver and its race time written as the HUD clock writes times.
	/// </summary>
	public virtual void  aggiorna_mesh_testo (){
		string testo = "";
		// The bound is inclusive, so ordine needs numero_auto_x_finale + 1 entries. A negative
		// entry is skipped but still uses up its position number, so the next line printed keeps
		// its own p + 1.
		for (int p = 0; p <= numero_auto_x_finale; p++) {
			int car = ordine[p];
			if (car < 0) continue;
			float t = tempo_somma[car];
			int sec = (int) t;
			int min = sec / 60;
			// Only the minutes are capped; the seconds shown are sec % 60 whatever the cap.
			// Example: t = 83.25 gives sec 83, min 1 and mil 250, and the line reads 01 23 250.
			if (min > 99) min = 99;
			int mil = (int) ((t - sec) * 1000);
			if (mil < 0) mil = 0;
			// Car 0 is shown under nome_player, and every other car as Car followed by its index.
			testo = testo + (p + 1) + "  " + (car == 0 ? nome_player : "Car " + car) + "  " + min.ToString("00") + " " + (sec % 60).ToString("00") + " " + mil.ToString("000") + "\n";
		}
		mesh_testo.GetComponent<TextMesh>().text = testo;
	}
	public virtual void  calcolo_tempo_gara ( int tipo ){
		// Elapsed race time is the time since tempo_partenza less tempo_blocco. It is held at 0
		// unless the start has been pressed and tempo_attesa_partenza has gone negative.
		tempo2 = (Time.time - tempo_partenza) - tempo_blocco;
		if ((premi_start == 0) || (tempo_attesa_partenza >= 0)){
			tempo2 = 0;
		}
		
		v_int = (int) (tempo2);
		// v_int keeps the whole seconds and millesimi the fraction in thousandths, then minutes
		// and seconds are split out. Example: 75.042 gives minuti 1, secondi 15 and millesimi 42,
		// or 41 if the float falls just short.
		millesimi = (int) ((tempo2 - v_int) * 1000);
		minuti = v_int / 60;
		secondi = v_int - minuti * 60;
		
		somma = minuti;
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		
		// Minutes and seconds are padded to two characters, so each digit can be parsed back one
		// at a time into slots 0 and 1 of its array.
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_min[i] = int.Parse(message2.Substring(i, 1));
		}
		
		somma = (int) (secondi);
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		
		message2 = "" + somma;
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_sec[i] = int.Parse(message2.Substring(i, 1));
		}
		
		
		somma = millesimi;
		
		if (somma > 999) {
			
			somma = 999;
		}
		
		
		
		message2 = "" + somma;
		// The later tests override the earlier ones: 42 becomes 042, and 7 first becomes 07 and
		// then 007. A negative value, as from a small negative tempo2, becomes 000. The three
		// digits go to v_score_mil slots 0 to 2.
		if (somma < 100) {
			message2 = "0" + somma;
		}
		
		if (somma < 10) {
			message2 = "00" + somma;
		}
		
		if (somma < 0) {
			message2 = "000";
		}			
		
		for (i = 0; i < message2.Length; i++) {
			v_score_mil[i] = int.Parse(message2.Substring(i, 1));
		}
	}
	/// <summary>
	/// Uses the same split as calcolo_tempo_gara, for car tipo's last completed lap, filling min
	/// and sec slots 2 and 3 and mil slots 3 to 5.
	/// </summary>
	public virtual void  calcolo_tempo_lap ( int tipo ){
		if (!((giro_auto[tipo] <= 0))){
			if ((uscita_menu == 0) || (uscita_menu == 3)) {
				// tempo_giro keeps 20 entries per car, one per lap, so car 2 with giro_auto 3
				// reads index 2 * 20 + 3 - 1 = 42. The lap time is shown only when the car's lap
				// count is above 0 and uscita_menu is 0 or 3; otherwise 0 is shown.
				tempo2 = tempo_giro[(int) ((tipo * 20) + giro_auto[tipo] - 1)];
			} else {
				tempo2 = 0;
			}
		} else {
			tempo2 = 0;
		}
		
		v_int = (int) (tempo2);
		millesimi = (int) ((tempo2 - v_int) * 1000);
		minuti = v_int / 60;
		secondi = v_int - minuti * 60;
		
		somma = minuti;
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_min[i + 2] = int.Parse(message2.Substring(i, 1));
		}
		
		somma = (int) (secondi);
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_sec[i + 2] = int.Parse(message2.Substring(i, 1));
		}
		
		
		somma = millesimi;
		
		if (somma > 999) {
			
			somma = 999;
		}
		
		
		
		message2 = "" + somma;
		if (somma < 100) {
			message2 = "0" + somma;
		}
		
		if (somma < 10) {
			message2 = "00" + somma;
		}
		
		
		if (somma < 0) {
			message2 = "000";
		}		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_mil[i + 3] = int.Parse(message2.Substring(i, 1));
		}
	}
	/// <summary>
	/// Splits the best lap into min and sec slots 4 and 5 and mil slots 6 to 8.
	/// </summary>
	public virtual void  calcolo_tempo_best ( int tipo ){
		
		
		tempo2 = best_time;
		
		// 9999999 marks that no best lap has been set yet, and it is shown as 00 00 000.
		if (best_time == 9999999) {
			tempo2 = 0;
		}
		
		
		v_int = (int) (tempo2);
		millesimi = (int) ((tempo2 - v_int) * 1000);
		minuti = v_int / 60;
		secondi = v_int - minuti * 60;
		
		somma = minuti;
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_min[i + 4] = int.Parse(message2.Substring(i, 1));
		}
		
		somma = (int) (secondi);
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_sec[i + 4] = int.Parse(message2.Substring(i, 1));
		}
		
		
		somma = millesimi;
		
		if (somma > 999) {
			
			somma = 999;
		}
		
		
		
		message2 = "" + somma;
		if (somma < 100) {
			message2 = "0" + somma;
		}
		
		if (somma < 10) {
			message2 = "00" + somma;
		}
		
		if (somma < 0) {
			message2 = "000";
		}
		for (i = 0; i < message2.Length; i++) {
			v_score_mil[i + 6] = int.Parse(message2.Substring(i, 1));
		}
	}
	/// <summary>
	/// Pit-stop timer: the time since tempo_iniziale_pit_stop less tempo_blocco, zeroed under the
	/// same start conditions as the race clock. It fills min and sec slots 6 and 7 and mil slots 9
	/// to 11.
	/// </summary>
	public virtual void  calcolo_tempo_pit_stop (){
		tempo2 = (Time.time - tempo_iniziale_pit_stop) - tempo_blocco;
		if ((premi_start == 0) || (tempo_attesa_partenza >= 0)){
			tempo2 = 0;
		}
		
		v_int = (int) (tempo2);
		millesimi = (int) ((tempo2 - v_int) * 1000);
		minuti = v_int / 60;
		secondi = v_int - minuti * 60;
		
		somma = minuti;
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_min[i + 6] = int.Parse(message2.Substring(i, 1));
		}
		
		somma = (int) (secondi);
		
		if (somma > 99) {
			
			somma = 99;
		}
		
		
		message2 = "" + somma;
		if (somma < 10) {
			message2 = "0" + somma;
		}
		
		
		for (i = 0; i < message2.Length; i++) {
			v_score_sec[i + 6] = int.Parse(message2.Substring(i, 1));
		}
		
		
		somma = millesimi;
		
		if (somma > 999) {
			
			somma = 999;
		}
		
		
		
		message2 = "" + somma;
		if (somma < 100) {
			message2 = "0" + somma;
		}
		
		if (somma < 10) {
			message2 = "00" + somma;
		}
		
		if (somma < 0) {
			message2 = "000";
		}
		for (i = 0; i < message2.Length; i++) {
			v_score_mil[i + 9] = int.Parse(message2.Substring(i, 1));
		}
	}
	/// <summary>
	/// Picks the vertex index v_int for element n of object num. Every case shares the base
	/// (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num] and adds a
	/// frame number times max_vertex. A digit d uses frame d + 42, so 7 uses frame 49. Any n not
	/// listed leaves v_int as it was.
	/// </summary>
	public virtual void  cambia_texture_tempo_gara ( int num , int n ){
		
		
		
		
		// Element 42 shows the lap count of the car in cam_auto, capped at giro_max, using frame
		// lap + 43; element 43 shows giro_max the same way.
		if (n == 42) {
			v_float = giro_auto[cam_auto];
			if (v_float > giro_max) {
				v_float = giro_max;
			}
			
			v_int = (int) ((v_float + 43) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		}
		
		
		if (n == 43) v_int = (int) ((giro_max + 43) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		// Elements 44 to 50 show race-time digits, 51 to 57 the lap, 58 to 64 the best lap, and
		// 133 to 138 the pit-stop seconds and thousandths, matching the slots filled by the
		// calcolo_tempo_* methods.
		if (n == 44) v_int = (int) ((v_score_min[0] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 45) v_int = (int) ((v_score_min[1] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 46) v_int = (int) ((v_score_sec[0] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 47) v_int = (int) ((v_score_sec[1] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 48) v_int = (int) ((v_score_mil[0] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 49) v_int = (int) ((v_score_mil[1] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 50) v_int = (int) ((v_score_mil[2] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);			
		
		if (n == 51) v_int = (int) ((v_score_min[2] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 52) v_int = (int) ((v_score_min[3] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 53) v_int = (int) ((v_score_sec[2] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 54) v_int = (int) ((v_score_sec[3] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 55) v_int = (int) ((v_score_mil[3] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 56) v_int = (int) ((v_score_mil[4] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 57) v_int = (int) ((v_score_mil[5] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);			
		
		
		
		
		
		if (n == 58) v_int = (int) ((v_score_min[4] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 59) v_int = (int) ((v_score_min[5] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 60) v_int = (int) ((v_score_sec[4] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 61) v_int = (int) ((v_score_sec[5] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 62) v_int = (int) ((v_score_mil[6] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 63) v_int = (int) ((v_score_mil[7] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 64) v_int = (int) ((v_score_mil[8] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);			
		
		
		if (n == 58) v_int = (int) ((v_score_min[4] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 59) v_int = (int) ((v_score_min[5] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 60) v_int = (int) ((v_score_sec[4] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 61) v_int = (int) ((v_score_sec[5] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 62) v_int = (int) ((v_score_mil[6] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 63) v_int = (int) ((v_score_mil[7] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 64) v_int = (int) ((v_score_mil[8] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);			
		
		
		if (n == 133) v_int = (int) ((v_score_sec[6] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 134) v_int = (int) ((v_score_sec[7] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		
		if (n == 136) v_int = (int) ((v_score_mil[9] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 137) v_int = (int) ((v_score_mil[10] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
		if (n == 138) v_int = (int) ((v_score_mil[11] + 42) * max_vertex + (numero_objects[num] + 1) * frames_2d * max_vertex + partenza_array_anim[num]);
	}
	/// <summary>
	/// Sets the four corners of the car's collision rectangle in tx and tz, in order around it:
	/// (-xx4, -zz5), (xx5, -zz5), (xx5, zz5), (-xx4, zz5). The rectangle reaches xx4 on the
	/// negative x side, xx5 on the positive side and zz5 each way in z.
	/// </summary>
	public virtual void  dimensioni_collisioni (){
		zz5 = 0.525f;
		xx4 = 1.32f;
		xx5 = 1.5f;
		tx[0] = -xx4;
		tz[0] = -zz5;
		tx[1] = xx5;
		tz[1] = -zz5;
		tx[2] = xx5;
		tz[2] = zz5;
		tx[3] = -xx4;
		tz[3] = zz5;
		
		
		// tipo_anni 1 to 4 replace the default sizes, and any other value keeps them. Example:
		// type 1 spans x from -1.8 to 2.15 and z from -1.05 to 1.05.
		if (tipo_anni == 1){
			zz5 = 1.05f;
			xx4 = 1.8f;
			xx5 = 2.15f;
			tx[0] = -xx4;
			tz[0] = -zz5;
			tx[1] = xx5;
			tz[1] = -zz5;
			tx[2] = xx5;
			tz[2] = zz5;
			tx[3] = -xx4;
			tz[3] = zz5;
		}
		
		
		if (tipo_anni == 2){
			zz5 = 0.94f;
			xx4 = 2.05f;
			xx5 = 2;
			tx[0] = -xx4;
			tz[0] = -zz5;
			tx[1] = xx5;
			tz[1] = -zz5;
			tx[2] = xx5;
			tz[2] = zz5;
			tx[3] = -xx4;
			tz[3] = zz5;
		}
		
		
		if (tipo_anni == 3){
			zz5 = 1.04f;
			xx4 = 2.6f;
			xx5 = 2;
			tx[0] = -xx4;
			tz[0] = -zz5;
			tx[1] = xx5;
			tz[1] = -zz5;
			tx[2] = xx5;
			tz[2] = zz5;
			tx[3] = -xx4;
			tz[3] = zz5;
		}
		
		if (tipo_anni == 4){
			zz5 = 0.9f;
			xx4 = 2.9f;
			xx5 = 2.1f;
			tx[0] = -xx4;
			tz[0] = -zz5;
			tx[1] = xx5;
			tz[1] = -zz5;
			tx[2] = xx5;
			tz[2] = zz5;
			tx[3] = -xx4;
			tz[3] = zz5;
		}
	}
}
