/*
 * Builds a single skid-mark mesh, fills 512×512 byte grids from track textures for on-track tests,
 * and loads animated quad meshes from text files. It works through shared fields (n, num, numero,
 * v_int, level_s, sr), which the methods overwrite with no locking. read_data_pre_anim must run
 * for every animation before read_anim. It reserves that animation's slice of the shared vertex
 * array by storing the current dimensione_array_anim in partenza_array_anim and then advancing it.
 * read_anim fills the slice, and create_static_object reads one frame back out of it.
 */
using UnityEngine;
using System.IO;

public partial class simple_racing_3d : MonoBehaviour {

	public virtual void crea_scia () {
		// Resets the shared counter n so that calcolo_scia runs for every car from 0 through
		// numero_auto inclusive, before the slots are read.
		n=0;
		for(; n<=numero_auto; n++){
			calcolo_scia(n);
		}
		MeshFilter filter=(MeshFilter)scia_mesh.GetComponent(typeof(MeshFilter));
		
		Mesh objMesh = filter.mesh;
		
		// 800 vertices is four per slot for all 200 slots, so every slot fits even when all are
		// active at once. Triangle entries that are never written stay 0 and form zero-area
		// triangles on vertex 0.
		max_vert=800;
		objMesh.Clear();
			Vector3[] objVertices=new Vector3[max_vert];
			Vector2[] objUVs=new Vector2[max_vert];
			int[] objTriangles=new int[max_vert*3];
			Color[] objVertCol=new Color[max_vert];
			// numero counts only active slots, so the quads are packed together with no gaps from
			// inactive slots.
			numero=0;
			
		for (int j = 0; j<=199; j++) {
			if(scia_attiva[j]>0){
		objVertices[0+numero*4] = new Vector3 (scia_sx0[j],scia_sy0[j],scia_sz0[j]);
		objVertices[1+numero*4] = new Vector3 (scia_dx0[j],scia_dy0[j],scia_dz0[j]);
		objVertices[2+numero*4] = new Vector3 (scia_sx1[j],scia_sy1[j],scia_sz1[j]);
		objVertices[3+numero*4] = new Vector3 (scia_dx1[j],scia_dy1[j],scia_dz1[j]);
		
		objUVs[0+numero*4] = new Vector2 (0, 1);
		objUVs[1+numero*4] = new Vector2 (0, 0);
		objUVs[2+numero*4] = new Vector2 (0, 1);
		objUVs[3+numero*4] = new Vector2 (0, 0);
		
		// Alpha is scia_attiva divided by half of tempo_max_scia. For example, scia_attiva 2 with
		// tempo_max_scia 10 gives 0.4. Any value above half of tempo_max_scia gives an alpha above
		// 1.
		alpha=scia_attiva[j]/(tempo_max_scia*0.5f);
		c_red=1;
		c_green=1;
		c_blu=1;
		objVertCol[0+numero*4] = new Color (c_red, c_green, c_blu, alpha);
		objVertCol[1+numero*4] = new Color (c_red, c_green, c_blu, alpha);
		objVertCol[2+numero*4] = new Color (c_red, c_green, c_blu, alpha);
		objVertCol[3+numero*4] = new Color (c_red, c_green, c_blu, alpha);
		
		// Each quad is drawn as two triangles, (0,1,2) and (1,3,2), over its four corners.
		objTriangles[0+numero*6]=0+numero*4;
		objTriangles[1+numero*6]=1+numero*4;
		objTriangles[2+numero*6]=2+numero*4;
		objTriangles[3+numero*6]=1+numero*4;
		objTriangles[4+numero*6]=3+numero*4;
		objTriangles[5+numero*6]=2+numero*4;
		numero++;
			}
		}
		
		objMesh.vertices = objVertices;
		objMesh.uv = objUVs;
		objMesh.triangles = objTriangles;
		objMesh.colors = objVertCol;
	}
	
	
	
	
	/// <summary>
	/// Stores the red channel as 0–255 in pista_img. Column i runs along x, so pixel (3,2) lands at
	/// index 3+2*512=1027. The texture must be readable and at least 512×512.
	/// </summary>
	public virtual void leggi_dati_collisione () {
		mappa_collisione=(Texture2D)Resources.Load("pista_"+numero_livello+"/mappa_collisione",typeof(Texture2D));
		Color pix;
		pix=Color.white;
	for(int i=0; i<=512-1; i++){
			for(int j=0; j<=512-1; j++){
			num=i+j*512;
			pix=mappa_collisione.GetPixel(i,j);
		pista_img[num]=(byte)(pix.r*255);
			
			}
	}
	}
	
	/// <summary>
	/// Same layout as leggi_dati_collisione, but it takes the green channel of the second texture
	/// into pista_img_cam.
	/// </summary>
	public virtual void leggi_dati_collisione_camera () {
		mappa_collisione_camera=(Texture2D)Resources.Load("pista_"+numero_livello+"/mappa_collisione_p",typeof(Texture2D));
		Color pix;
		pix=Color.white;
		int sum;
		sum=0;
	for(int i=0; i<=512-1; i++){
			for(int j=0; j<=512-1; j++){
			num=i+j*512;
			pix=mappa_collisione_camera.GetPixel(i,j);
		pista_img_cam[num]=(byte)(pix.g*255);
		if(pista_img_cam[num]>100){
			sum++;
			}
			
			}
	}
	}
	
	public virtual void controllo_in_pista () {
		
		
		for(int i=0; i<=3; i++){
			in_pista[i]=0;
			num=0;
			// The factor is about 512/280, so world x or z from -140 to 140 maps onto grid cells 0
			// to 512. For example, x=0 gives (0+140)*1.8285714 = 256.
			v_int=(int)((txp2[i]+140)*1.8285714f);
			v_int2=(int)((tzp2[i]+140)*1.8285714f);
			// A red value above 100 marks the point as on the track; all other values leave
			// in_pista at 0.
			if(pista_img[v_int+v_int2*512]>100 ){
			in_pista[i]=1;
						}
			
		}
		
	}
	
	public virtual void play_anim (int num, int tipo, int number, int start_layers, int finish_layers, int start, int finish, float anim_speed) {
		
		// The animation is only restarted when a different number is requested, so calling this
		// every frame with the same number does not reset frames_anim.
		if(anim_numero[num]!=number){
		anim_numero[num]=number;
		anim_mode[num]=tipo;
		anim_mode_start[num]=start;
		anim_mode_finish[num]=finish;
		anim_mode_velocity[num]=anim_speed;
		anim_layers_start[num]=start_layers;
		anim_layers_finish[num]=finish_layers;
		
		if(anim_mode_start[num]>=max_frames_import[num]){
		anim_mode_start[num]=max_frames_import[num];
		}
		if(anim_mode_finish[num]>=max_frames_import[num]){
		anim_mode_finish[num]=max_frames_import[num];
		}
		frames_anim[num]=start;
		}
	}
	
	public virtual void read_data_pre_anim (int num, string path2) {
		asset = (TextAsset)Resources.Load (path2, typeof(TextAsset));		
		divisore = 100000;
		sr=new StreamReader (new MemoryStream(asset.bytes));
		 // The first three header lines are skipped. The fourth holds the last frame index and the
		 // fifth the last object index.
		 level_s = sr.ReadLine ();
		 level_s = sr.ReadLine ();
		 level_s = sr.ReadLine ();
		 level_s = sr.ReadLine ();
		max_frames_import[num] = int.Parse (level_s);
		 level_s = sr.ReadLine ();
		numero_objects[num] = int.Parse (level_s);
		partenza_array_anim[num]=dimensione_array_anim;
		// Reserves (objects+1)*max_vertex floats for each frame 0..max, plus one more frame-sized
		// block. For example, 2 objects, frames 0–9 and max_vertex 19 give 2*19*10+2*19 = 418.
		dimensione_array_anim=dimensione_array_anim+(numero_objects[num]+1)*max_vertex*(max_frames_import[num]+1)+(numero_objects[num]+1)*max_vertex;
		sr.Close();
	}
	
	public virtual void read_anim (int num, string path2) {
		asset = (TextAsset)Resources.Load (path2, typeof(TextAsset));
		
		divisore = 100000;
		sr=new StreamReader (new MemoryStream(asset.bytes));
		level_s = sr.ReadLine ();
		level_s = sr.ReadLine ();
		level_s = sr.ReadLine ();
		level_s = sr.ReadLine ();
		max_frames_import[num] = int.Parse (level_s);
		level_s = sr.ReadLine ();
		numero_objects[num] = int.Parse (level_s);
		
		// Skips one more header line, which read_data_pre_anim does not read.
		level_s = sr.ReadLine ();
		divisore = 100000;
	ff=0;
	while(ff<=max_frames_import[num]){
	
	
		for (n = 0; n<=numero_objects[num]; n++) {
	
		// Layout is object-major within each frame, offset by this animation's start. Each object
		// uses the first 19 of its max_vertex floats.
		v_int=max_vertex*n+max_vertex*(numero_objects[num]+1)*ff+partenza_array_anim[num];
		 level_s = sr.ReadLine ();
		vertex[v_int+0] = float.Parse (level_s)/divisore;
		
		 level_s = sr.ReadLine ();
		vertex[v_int+1] = float.Parse (level_s)/divisore;
		
		 level_s = sr.ReadLine ();	
		vertex[v_int+2] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+3] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		// Values 4–7 are stored negated.
		vertex[v_int+4] = float.Parse (level_s)/-divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+5] = float.Parse (level_s)/-divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+6] = float.Parse (level_s)/-divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+7] = float.Parse (level_s)/-divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+8] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+9] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();	
		vertex[v_int+10] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+11] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+12] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+13] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+14] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		vertex[v_int+15] = float.Parse (level_s)/divisore;
		
		level_s = sr.ReadLine ();
		// Values 16–18 are stored without dividing by divisore.
		vertex[v_int+16] = float.Parse (level_s);
		
		level_s = sr.ReadLine ();
		vertex[v_int+17] = float.Parse (level_s);
		
		level_s = sr.ReadLine ();	
		vertex[v_int+18] = float.Parse (level_s);
		
		// One line after each object's 19 values is read and discarded.
		level_s = sr.ReadLine ();
		}
		ff=ff+1;
		}
		level_s = sr.ReadLine ();
		sr.Close();
	}
	
	public virtual void create_static_object (int num) {
		MeshFilter filter=(MeshFilter)object_animate[num].GetComponent(typeof(MeshFilter));
		
		Mesh objMesh = filter.mesh;
		
		max_vert=(numero_objects[num]+1)*4;
		objMesh.Clear();
			Vector3[] objVertices=new Vector3[max_vert];
			Vector2[] objUVs=new Vector2[max_vert];
			int[] objTriangles=new int[max_vert*3];
			numero=0;
			
		for (int i = 0; i<=numero_objects[num]; i++) {
			// Reads the block for frame "frames" of this animation's own slice.
			v_int=i*max_vertex+(numero_objects[num]+1)*frames*max_vertex+partenza_array_anim[num];
		// The x of each corner comes from values 0–3 and the y from values 4–7, both offset by
		// posx/posy, with z fixed at 0.
		objVertices[0+numero*4] = new Vector3 (posx+vertex[v_int+0],posy+vertex[v_int+4], 0);
		objVertices[1+numero*4] = new Vector3 (posx+vertex[v_int+1],posy+vertex[v_int+5],0);
		objVertices[2+numero*4] = new Vector3 (posx+vertex[v_int+2],posy+vertex[v_int+6],0);
		objVertices[3+numero*4] = new Vector3 (posx+vertex[v_int+3],posy+vertex[v_int+7],0);
		
		rif_u0=vertex[v_int+12];
		rif_u1=vertex[v_int+13];
		rif_v0=vertex[v_int+14];
		rif_v1=vertex[v_int+15];
		objUVs[0+numero*4] = new Vector2 (rif_u0, rif_v0);
		objUVs[1+numero*4] = new Vector2 (rif_u1,rif_v0);
		objUVs[2+numero*4] = new Vector2 (rif_u0, rif_v1);
		objUVs[3+numero*4] = new Vector2 (rif_u1, rif_v1);
		
		objTriangles[0+numero*6]=0+numero*4;
		objTriangles[1+numero*6]=1+numero*4;
		objTriangles[2+numero*6]=2+numero*4;
		objTriangles[3+numero*6]=1+numero*4;
		objTriangles[4+numero*6]=3+numero*4;
		objTriangles[5+numero*6]=2+numero*4;
		numero++;
		}
		
		objMesh.vertices = objVertices;
		objMesh.uv = objUVs;
		objMesh.triangles = objTriangles;
		// Normals are recalculated here, whereas the skid mesh sets vertex colors and no normals.
		objMesh.RecalculateNormals();
	}
}
