/*
 * Drives car 0 into its pit stop, sets engine and braking audio, builds a terrain-fitted shadow
 * mesh for every car, and places the camera in one of several chase, overhead, fixed-angle or
 * cockpit modes. It also loads each level's collision segments, AI waypoints, pit positions and
 * checkpoint gates from text assets. Every method works on fields shared across the class, and
 * modulo and AngleDifference return their result in v_float, so a caller must read v_float before
 * the next call that writes it. The camera methods keep px_cam, pz_cam, ang_rota_camera and the
 * smoothed height values from frame to frame, so switching modes continues from where the camera
 * last was.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class simple_racing_3d : MonoBehaviour
{
/// <summary>
/// Steers car 0 toward the pit position chosen by che_pit_stop[0], counts frames spent inside the
/// pit radius, and then moves the car along its heading.
/// </summary>
public virtual void gestione_ingresso_pit_stop()
{
    num = 0;
    px=pos_pitstop_x[che_pit_stop[0]]-auto_x[num];
	pz=pos_pitstop_z[che_pit_stop[0]]-auto_z[num];
    
	// Atan2(x,z) measures the angle from +z toward +x. The move at the end goes along 90-ry, and
	// cos(90-ry) equals sin(ry), so the two conventions agree.
	rad=Mathf.Atan2(px,pz);
    dis=Mathf.Sqrt(px*px+pz*pz);
    auto_rif[num]=rad*Mathf.Rad2Deg;
	modulo(auto_rif[num],360);
	auto_rif[num]=v_float;
    modulo(auto_ry[num],360);
    auto_ry[num]=v_float;
    // The result is auto_ry minus the target bearing, wrapped to [-180,180). A positive value
    // means the car must lower auto_ry.
    AngleDifference(auto_rif[num],auto_ry[num]);
    differenza_angolon=v_float;
	px=5.5f;
    // Outside a 5.5 degree dead band the car turns a fixed 3.85 degrees per frame, the wheels
    // swing by 6*ts up to a 45 degree limit, and speed drops 3% per frame.
    if (differenza_angolon > px) {
        v_rand=0.97f;
        auto_ry[num] = auto_ry[num] -px*0.7f;
        ruota_ry[num] = ruota_ry[num] - 6*ts;
        if (ruota_ry[num] < -45) ruota_ry[num] = -45;
        auto_velo[num] = auto_velo[num] * v_rand;
    }
    if (differenza_angolon < -px) {
        v_rand=0.97f;
        auto_ry[num] = auto_ry[num] +px*0.7f;
        ruota_ry[num] = ruota_ry[num] + 6*ts;
        if (ruota_ry[num] > 45) ruota_ry[num] = 45;
        auto_velo[num] = auto_velo[num] * v_rand;
    }
    // Inside the dead band the heading snaps exactly onto the bearing, and the car speeds up by
    // 0.01 per frame only while it is more than 2.1 units away.
    if (Mathf.Abs(differenza_angolon) <= px) {
        auto_ry[num] = auto_rif[num];
        aum_rota_ia[num] = aum_rota_ia[num]*0.9f;
        if (aum_rota_ia[num] < 0.15f) aum_rota_ia[num] = 0.15f;
        if (dis > 2.1f) auto_velo[num] = auto_velo[num] + 0.01f;
    }
if (dis < 2) //STO ENTRANDO ... 
{
    // attiva_pit_stop works as a frame budget. For example, a value of 30 reaches -1 and completes
    // the stop on the 31st frame inside the radius.
    attiva_pit_stop[0] = attiva_pit_stop[0] - 1;
    pit_stop_effettuato[0] = pit_stop_effettuato[0] + 1;
    // The start time is taken on the second frame counted, not the first.
    if (pit_stop_effettuato[0] == 2) tempo_iniziale_pit_stop = Time.time;
    if (attiva_pit_stop[0] < 0) 
    {
        //COMPLETATO
        controllo_pit_stop = 0;
        if (effetti_disattivo == 0) GetComponent<AudioSource>().PlayOneShot(effetti[6]);
    }
    // Speed is halved on every frame inside the radius, so the car crawls while the stop counts
    // down.
    auto_velo[num] = auto_velo[num] * 0.5f;
}
if (auto_velo[num] > 0.55f) auto_velo[num] = 0.55f; //velocita max
ruota_ry[num]=ruota_ry[num]*0.9f;
rotazione_y[num]=rotazione_y[num]*0.9f;
auto_ry[num]=auto_ry[num]+rotazione_y[num];
// ang_spo offsets the travel direction from the body heading, and spo_dx and spo_dz add a sideways
// push that loses 10% per frame.
px=(90-auto_ry[num]+ang_spo)*Mathf.Deg2Rad;
val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);

spo_dx[num]=spo_dx[num]*0.9f;
spo_dz[num]=spo_dz[num]*0.9f;

auto_x[num]=auto_x[num]+val_coseno*auto_velo[num] + spo_dx[num];
auto_z[num]=auto_z[num]+val_seno*auto_velo[num] + spo_dz[num];



}
public virtual void controllo_visione_alberi()
{
// Each nonnegative value counts one refresh. Setting aggiorna_albero to k gives k refreshes, and
// once it drops below zero the renderers are left as they are.
aggiorna_albero=aggiorna_albero-1;
    if ( aggiorna_albero > -1 )
    {
        // Both tree renderers are hidden first, so exactly one of them is enabled afterwards. The
        // shadow base drops to 0.01 only for camera types above 1.
        base_ombra.transform.position = new Vector3(0, 0.95f, 0);
		albero_3d.GetComponent<Renderer>().enabled = false;
        albero_piatto.GetComponent<Renderer>().enabled = false;
	    if (camera_tipo > 1) 
		{
        base_ombra.transform.position = new Vector3(0, 0.01f, 0);
		albero_piatto.GetComponent<Renderer>().enabled = true;
		} else albero_3d.GetComponent<Renderer>().enabled = true;
    }
}
/// <summary>
/// Stores in valore_aum_rota the value |speed*0.5| * sin(|wheel angle|) * molt for car 0, clamped
/// to [0, mmax]. For example, speed 0.4, wheel angle 30 degrees and molt 2 give 0.2.
/// </summary>
public virtual void controllo_rotazione_baricentro(float mmax, float molt) 
{
rad=Mathf.Abs(ruota_ry[0])*Mathf.Deg2Rad;
valore_aum_rota=Mathf.Abs(auto_velo[0]*0.5f)*Mathf.Sin(rad)*molt;
if (valore_aum_rota < 0) valore_aum_rota = 0;
if (valore_aum_rota > mmax) valore_aum_rota = mmax;
}


public virtual void gestione_audio_auto(int num) 
{
// Base pitch rises by 0.15 with each tipo_anni step, starting from 0.4.
float pitch_base = 0.4f+tipo_anni*0.15f;
tempo_cambio_audio=tempo_cambio_audio-1;
vol = auto_velo[cam_auto] - 0.004f;
if (auto_audio[cam_auto].isPlaying) {
    // Engine volume is the square of speed minus 0.004, capped at 0.8 and then scaled by 0.25. It
    // is muted while uscita_menu is 1 or 2.
    vol2 = vol * vol;
    if (vol2 > 0.8f) vol2 = 0.8f;
    if (uscita_menu > 0 && uscita_menu < 3) vol2 = 0;
    auto_audio[cam_auto].volume = vol2 * 0.25f;
	// Pitch changes only inside the listed speed bands. Between them (40 to 50, 60 to 70, 80 to
	// 90) the previous pitch is kept.
	float velocita=auto_velo[cam_auto]*75;
	if (velocita < 40) auto_audio[cam_auto].pitch = (0.8f*pitch_base);
	if (velocita >= 50 && velocita < 60) auto_audio[cam_auto].pitch = (0.9f*pitch_base);
	if (velocita >= 70 && velocita < 80) auto_audio[cam_auto].pitch = (0.95f*pitch_base);
	if (velocita >= 90) auto_audio[cam_auto].pitch = (1*pitch_base);
}
// Source 10 is the braking sound. While it plays, its volume follows unsquared speed and source 0
// is silenced.
if (auto_audio[10].isPlaying) 
{ 
auto_audio[10].volume=vol*0.3f;
auto_audio[10].pitch=1*pitch_base;
auto_audio[0].volume=0;
} 
if (auto_velo[cam_auto] >= 0.001f && !auto_audio[cam_auto].isPlaying) auto_audio[cam_auto].Play();
//controllo frenata
if (auto_velo[cam_auto] >= 0.1f && !auto_audio[10].isPlaying && ok_frenata == 1) 
{
tempo_cambio_audio=20; 
auto_audio[10].Play();
}
if (auto_velo[cam_auto]<=0.1f && ok_frenata == 0 && ok_pre == 0) 
{
tempo_cambio_audio=-1;
auto_audio[10].Stop();
} //fine frenata
for (n = 0; n <= numero_auto; n++)if(n!=cam_auto)
{
xx=auto_x[cam_auto]-auto_x[n];
zz=auto_z[cam_auto]-auto_z[n];
dis=Mathf.Sqrt(xx*xx+zz*zz);
// Volume falls linearly to zero at 30 units and is scaled by that car's own speed. For example, at
// 15 units and speed 0.5 the result is (0.25-0.1)*0.35 = 0.0525.
vol=((1-dis/30)*auto_velo[n]-0.1f)*0.35f;
if(vol<0) vol=0;
vol2 = vol;
if (uscita_menu > 0 && uscita_menu < 3) vol2 = 0;
    if (auto_audio[n].isPlaying)
    {
    
    auto_audio[n].volume=vol2;
    }else{
    // A source that is not playing is started silent at base pitch, and its volume is set on a
    // later call.
    auto_audio[n].Play();
    auto_audio[n].volume=0;
    auto_audio[n].pitch=1*pitch_base;
    
    }
}

}
/// <summary>
/// Rewrites the positions and UVs of an existing mesh as a 3x3 vertex patch per car. Car n uses
/// vertices n*9 to n*9+8, so the mesh must hold at least 9*(numero_auto+1) vertices. Any vertices
/// beyond the cars stay at the origin.
/// </summary>
public virtual void aggiorna_prova_64()
{

MeshFilter mf;
mf=mesh_64.GetComponent<MeshFilter>();
Mesh mesh;
mesh=mf.mesh;
Vector3[] vertices;
vertices = mesh.vertices ;
Vector3[] Myvertices;
Myvertices = new Vector3[vertices.Length];
Vector2[] myuv;
myuv = new Vector2[vertices.Length];
dime2=1/16.0f;
numero=0;
dimerx=2;
dimerz=2;
// The patch half-size grows with tipo_anni, from 2 up to 3.7.
if (tipo_anni==1) dimerx=2.6f;
if (tipo_anni==1) dimerz=2.6f;
if (tipo_anni==2) dimerx=2.9f;
if (tipo_anni==2) dimerz=2.9f;
if (tipo_anni==3) dimerx=3.6f;
if (tipo_anni==3) dimerz=3.6f;
if (tipo_anni==4) dimerx=3.7f;
if (tipo_anni==4) dimerz=3.7f;
vx=4;
vy=0;
pcy = 0;
for (n = 0; n <= numero_auto; n++)
{
    posx = auto_x[n];
    pcy = altezza_auto[n] + 1.02f;
    posz = auto_z[n];
	// Vertex order is centre, +x+z, +x, +z, -x, -x+z, -z, +x-z, -x-z. The UV list below must
	// follow the same order.
	pp=numero*9;
    ombra_x[0] = posx;
    ombra_z[0] = posz;
    ombra_x[1] = posx + dimerx;
    ombra_z[1] = posz + dimerz;
    ombra_x[2] = posx + dimerx;
    ombra_z[2] = posz;
    ombra_x[3] = posx;
    ombra_z[3] = posz + dimerz;
    ombra_x[4] = posx - dimerx;
    ombra_z[4] = posz;
    ombra_x[5] = posx - dimerx;
    ombra_z[5] = posz + dimerz;
    ombra_x[6] = posx;
    ombra_z[6] = posz - dimerz;
    ombra_x[7] = posx + dimerx;
    ombra_z[7] = posz - dimerz;
    ombra_x[8] = posx - dimerx;
    ombra_z[8] = posz - dimerz;
    for (kk = 0; kk <= 8; kk++)
    {
	    // The +140 offset converts world coordinates to the height lookup's coordinates. Each
	    // vertex sits 0.1 above the ground height that the lookup returns in v_float3.
	    altezza_punto(ombra_x[kk] + 140, ombra_z[kk] + 140);
	    ombra_y[kk] = v_float3 + 0.1f;
     	Myvertices[pp+kk]=new Vector3(ombra_x[kk],ombra_y[kk],ombra_z[kk]);
    }
	// The heading is reduced to whole degrees in [0,360), and each 2 degrees selects one tile of a
	// 16x16 atlas. For example, ry 135 gives 45 degrees, which is tile 22, row 1, column 6.
	v_float2=auto_ry[n]-90;
modulo(v_float2,360);
v_int=(int)v_float;
v_float2=v_int;
if (v_float2 < 0) v_float2 = v_float2 + 360;
if (v_float2 > 360) v_float2 = v_float2 + 360;
vx = 0;
vy = 0;
v_int=(int)(v_float2/2.0f);
v_int2=(int)(v_int/16.0f);
vy=v_int2;
vx=v_int-v_int2*16;
// The centre maps to the middle of the tile, and edges sit 0.02 inside the tile border so that
// sampling stays within that tile.
myuv[pp]=new Vector2((vx+0.5f)*dime2,(vy+0.5f)*dime2);
myuv[pp+1]=new Vector2((vx+0.98f)*dime2,(vy+0.98f)*dime2);
myuv[pp+2]=new Vector2((vx+0.98f)*dime2,(vy+0.5f)*dime2);
myuv[pp+3]=new Vector2((vx+0.5f)*dime2,(vy+0.98f)*dime2);
myuv[pp+4]=new Vector2((vx+0.02f)*dime2,(vy+0.5f)*dime2);
myuv[pp+5]=new Vector2((vx+0.02f)*dime2,(vy+0.98f)*dime2);
myuv[pp+6]=new Vector2((vx+0.5f)*dime2,(vy+0.02f)*dime2);
myuv[pp+7]=new Vector2((vx+0.98f)*dime2,(vy+0.02f)*dime2);
myuv[pp+8]=new Vector2((vx+0.02f)*dime2,(vy+0.02f)*dime2);
numero=numero+1;
}
mesh.uv=myuv;	
mesh.vertices=Myvertices;

}
/// <summary>
/// Chase camera with a target point 12 units behind the car. The camera turns its own heading
/// toward that point and then steps along that heading by a quarter of the distance, so it swings
/// round rather than sliding straight.
/// </summary>
public virtual void gestione_cam2(int num) 
{

   px=(90-auto_ry[num])*Mathf.Deg2Rad;
   //RIFERIMENTO AUTO
   px0=auto_x[num]-Mathf.Cos(px)*(12);
   pz0=auto_z[num]-Mathf.Sin(px)*(12);
   //RIFERIMENTO SITO
   px=px0-px_cam;
   pz=pz0-pz_cam;
   
   rad=Mathf.Atan2(px,pz);
   dis=Mathf.Sqrt(px*px+pz*pz);
   cam_rif=rad*Mathf.Rad2Deg;
   modulo(cam_rif,360);
   cam_rif=v_float;
   modulo(ang_rota_camera,360);
   ang_rota_camera=v_float;

    AngleDifference(cam_rif,ang_rota_camera);
    differenza_angolon=v_float;
   px=2.5f;
   // Beyond 3.5 degrees of error the turn step is one third of the error, but never below 2
   // degrees.
   if (differenza_angolon > 3.5f) 
   {
	 px = differenza_angolon/3;
	 if (px < 2) px = 2;
	 ang_rota_camera = ang_rota_camera -px;
   }
   if (differenza_angolon < -3.5f) 
   {
	px = differenza_angolon/-3;
	if (px < 2) px = 2;
	ang_rota_camera = ang_rota_camera +px;
   }
   px=(90-ang_rota_camera)*Mathf.Deg2Rad;
   val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);
   float vel_ritardo_camera3 =dis/4;
   px_cam=px_cam+(val_coseno*vel_ritardo_camera3);
   pz_cam=pz_cam+(val_seno*vel_ritardo_camera3);
   altezza_punto(px_cam + 140, pz_cam + 140);
   altezza_auto_cam = 3;
   cam.transform.position = new Vector3(px_cam,altezza_auto_cam,pz_cam);
   px=(360-auto_ry[num])*Mathf.Deg2Rad;
   val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);
   posx=auto_x[num];
   posz=auto_z[num];
   cam.transform.LookAt(new Vector3(posx,altezza_auto[num] + 2.35f,posz)); //<-- ROTAZIONE!!!
}
/// <summary>
/// Like gestione_cam2, but the target lies 22 + speed*16 units behind. The turn step is a quarter
/// of the error with a minimum of 3 degrees, and the camera moves a fifth of the distance each
/// frame.
/// </summary>
public virtual void gestione_cam0(int num) 
{

   px=(90-auto_ry[num])*Mathf.Deg2Rad;
   //RIFERIMENTO AUTO
   px0=auto_x[num]-Mathf.Cos(px)*(12+(10+auto_velo[num]*16));
   pz0=auto_z[num]-Mathf.Sin(px)*(12+(10+auto_velo[num]*16));
   //RIFERIMENTO SITO
   px=px0-px_cam;
   pz=pz0-pz_cam;
   
   rad=Mathf.Atan2(px,pz);
   dis=Mathf.Sqrt(px*px+pz*pz);
   cam_rif=rad*Mathf.Rad2Deg;
   modulo(cam_rif,360);
   cam_rif=v_float;
   modulo(ang_rota_camera,360);
   ang_rota_camera=v_float;

    AngleDifference(cam_rif,ang_rota_camera);
    differenza_angolon=v_float;
   px=2.5f;
   if (differenza_angolon > 3.5f) 
   {
	 px = differenza_angolon/4;
	 if (px < 3) px = 3;
	 ang_rota_camera = ang_rota_camera -px;
   }
   if (differenza_angolon < -3.5f) 
   {
	px = differenza_angolon/-4;
	if (px < 3) px = 3;
	ang_rota_camera = ang_rota_camera +px;
   }
   px=(90-ang_rota_camera)*Mathf.Deg2Rad;
   val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);
    float vel_ritardo_camera3 =dis/(5);
    px_cam=px_cam+(val_coseno*vel_ritardo_camera3);
    pz_cam=pz_cam+(val_seno*vel_ritardo_camera3);
    altezza_punto(px_cam + 140, pz_cam + 140);
    altezza_auto_cam = 3;
	// Maps world -140..140 to pixel 0..512 of a 512-wide image. For example, x=0 maps to
	// 140*16/8.75 = 256.
	v_int = (int)((auto_x[cam_auto]+140) * (16 / 8.75f));
	v_int2 = (int)((auto_z[cam_auto]+140) * (16 / 8.75f));
    // A darker pixel gives a higher value, up to 25.5.
    valore_cam_verde = (255 - pista_img_cam[v_int+v_int2*512])/10f;
	// Both branches subtract v_float, so valore_cam_verde2 moves one third of the way toward the
	// target each frame from either side. For example, 10 toward 4 becomes 8, and 4 toward 10
	// becomes 6.
	v_float=(valore_cam_verde2-valore_cam_verde)/3;
	if (valore_cam_verde2 < valore_cam_verde + v_float*1.1f) valore_cam_verde2 = valore_cam_verde2 - v_float;
	if (valore_cam_verde2 > valore_cam_verde + v_float*1.1f) valore_cam_verde2 = valore_cam_verde2 - v_float;
	float valore_cam_verde4 = valore_cam_verde2 + altezza_cam2;
	if (valore_cam_verde4 > 26) valore_cam_verde4 = 26;
	// The smoothed value plus altezza_cam2 is capped at 26 and compressed to 30%. Speed*32 is
	// added on top when the position is set.
	altezza_auto_cam = valore_cam_verde4 * 0.30f + 3;
    cam.transform.position = new Vector3(px_cam,altezza_auto_cam + (8+auto_velo[num]*32),pz_cam);
    px=(360-auto_ry[num])*Mathf.Deg2Rad;
    val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);
    posx=auto_x[num];
    posz=auto_z[num];
    cam.transform.LookAt(new Vector3(posx,altezza_auto[num] + 2.35f,posz)); //<-- ROTAZIONE!!!
}
/// <summary>
/// Overhead camera with a target 30 + speed*6 units behind, held at height 60 + speed*5 and aimed 8
/// units above the car. The smoothed value is capped at 26 here in place.
/// </summary>
public virtual void gestione_cam1(int num) 
{

		v_int = (int)((auto_x[cam_auto]+140) * (16 / 8.75f));
		v_int2 = (int)((auto_z[cam_auto]+140) * (16 / 8.75f));
		valore_cam_verde = (255 - pista_img_cam[v_int+v_int2*512])/10f;
		v_float=(valore_cam_verde2-valore_cam_verde)/3;
		if (valore_cam_verde2 < valore_cam_verde + v_float*1.1f) valore_cam_verde2 = valore_cam_verde2 - v_float;
		if (valore_cam_verde2 > valore_cam_verde + v_float*1.1f) valore_cam_verde2 = valore_cam_verde2 - v_float;
		if (valore_cam_verde2 > 26) valore_cam_verde2 = 26;
  px=(90-auto_ry[num])*Mathf.Deg2Rad;
   //RIFERIMENTO AUTO
   px0=auto_x[num]-Mathf.Cos(px)*(30+auto_velo[num]*6);
   pz0=auto_z[num]-Mathf.Sin(px)*(30+auto_velo[num]*6);
   //RIFERIMENTO SITO
   px=px0-px_cam;
   pz=pz0-pz_cam;
   
   rad=Mathf.Atan2(px,pz);
   dis=Mathf.Sqrt(px*px+pz*pz);
   cam_rif=rad*Mathf.Rad2Deg;
   modulo(cam_rif,360);
   cam_rif=v_float;
   modulo(ang_rota_camera,360);
   ang_rota_camera=v_float;

    AngleDifference(cam_rif,ang_rota_camera);
    differenza_angolon=v_float;
   px=2.5f;
   if (differenza_angolon > 3.5f) 
   {
	 px = differenza_angolon/4;
	 if (px < 3) px = 3;
	 ang_rota_camera = ang_rota_camera -px;
   }
   if (differenza_angolon < -3.5f) 
   {
	px = differenza_angolon/-4;
	if (px < 3) px = 3;
	ang_rota_camera = ang_rota_camera +px;
   }
   px=(90-ang_rota_camera)*Mathf.Deg2Rad;
   val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);
   float vel_ritardo_camera3 = dis / 5;
   px_cam=px_cam+(val_coseno*vel_ritardo_camera3);
   pz_cam=pz_cam+(val_seno*vel_ritardo_camera3);
   altezza_punto(px_cam + 140, pz_cam + 140);
   cam.transform.position = new Vector3(px_cam,60+auto_velo[num]*5,pz_cam);
   px=(360-auto_ry[num])*Mathf.Deg2Rad;
   val_coseno = Mathf.Cos(px);  val_seno= Mathf.Sin(px);
   posx=auto_x[num];
   posz=auto_z[num];
   cam.transform.LookAt(new Vector3(posx,altezza_auto[num] + 8,posz)); //<-- ROTAZIONE!!!
}
/// <summary>
/// Follows a point 15 units behind the car at a fixed height of 3, moving straight toward it by
/// 1/35 of the distance and at most 1 unit per frame.
/// </summary>
public virtual void gestione_cam_test(int num) 
{
px=(90-auto_ry[num])*Mathf.Deg2Rad;
px_cam3=auto_x[num]-Mathf.Cos(px)*15;
py_cam3=3;
pz_cam3=auto_z[num]-Mathf.Sin(px)*15;
px=px_cam3-px_cam;
pz=pz_cam3-pz_cam;
// 1.57 minus the compass angle from Atan2 roughly gives the trigonometric angle used by the cos
// and sin just below.
rad = 1.57f-Mathf.Atan2(px,pz);
dis=Mathf.Sqrt(px*px+pz*pz);
val_coseno = Mathf.Cos(rad);  val_seno= Mathf.Sin(rad);
float vel_ritardo_camera3 =dis/35;
if (vel_ritardo_camera3 > 1) vel_ritardo_camera3 = 1;
px_cam=px_cam+(val_coseno*vel_ritardo_camera3);
pz_cam=pz_cam+(val_seno*vel_ritardo_camera3);
// px_cam and pz_cam still change when the distance is 1 or less. Only the transform update is
// skipped.
if (dis > 1) cam.transform.position = new Vector3(px_cam, py_cam3, pz_cam);
cam.transform.LookAt(new Vector3(auto_x[num],1,auto_z[num])); //sguardo//<-- ROTAZIONE!!!
}
/// <summary>
/// Fixed-direction camera that does not rotate with the car. Its offset is the tipo_anni distance
/// plus altezza_cam2, and that offset is mirrored on levels 2 and 3.
/// </summary>
public virtual void gestione_cam_pc(int num) 
{
rad = (-auto_ry[num] - 90)*Mathf.Deg2Rad;
v_cos = Mathf.Sin(rad);
v_sin = Mathf.Cos(rad);
posx = auto_x[num];
posz = auto_z[num];

if (uscita_menu==0)
{
// The start-line lift loses 3% per frame once uscita_menu is 0 and snaps to zero below 0.12.
camera_partenza = camera_partenza * 0.97f;
if (camera_partenza < 0.12f) camera_partenza = 0;
}
coeff_cam_y=14;
coeff_cam_y_partenza=6+tipo_anni;
coeff_x_tipo_anni=9;
coeff_z_tipo_anni=15.75f;
if (tipo_anni==1) 
{
	coeff_x_tipo_anni=10;
	coeff_z_tipo_anni=17.5f;
}
if (tipo_anni==2) 
{
	coeff_x_tipo_anni=11;
	coeff_z_tipo_anni=19.25f;
}
if (tipo_anni==3) 
{
	coeff_x_tipo_anni=12;
	coeff_z_tipo_anni=21.0f;
}
if (tipo_anni==4) 
{
	coeff_x_tipo_anni=12;
	coeff_z_tipo_anni=21.0f;
}
coeff_cam_x=-coeff_x_tipo_anni+altezza_cam2;
coeff_cam_z=coeff_z_tipo_anni+altezza_cam2;
if (numero_livello==2 || numero_livello == 3) 
{
coeff_cam_x=coeff_x_tipo_anni+altezza_cam2;
coeff_cam_z=-coeff_z_tipo_anni+altezza_cam2;
}
v_int = (int)((auto_x[cam_auto]+140) * (16 / 8.75f));
v_int2 = (int)((auto_z[cam_auto]+140) * (16 / 8.75f));
valore_cam_verde = (255 - pista_img_cam[v_int+v_int2*512])/10f;
v_float=(valore_cam_verde2-valore_cam_verde)/3;
if (valore_cam_verde2 < valore_cam_verde + v_float*1.1f) valore_cam_verde2 = valore_cam_verde2 - v_float;
if (valore_cam_verde2 > valore_cam_verde + v_float*1.1f) valore_cam_verde2 = valore_cam_verde2 - v_float;
altezza_cam=auto_velo[num]*coeff_cam_y;
if (altezza_cam2 < altezza_cam)
{
// Rising closes a fifth of the gap per frame. Falling, below, closes the gap divided by 0.7,
// capped at 1.4, so the camera drops faster than it climbs.
v_float=(altezza_cam2-altezza_cam)/5;
altezza_cam2=altezza_cam2 - v_float;
}
if (altezza_cam2 > altezza_cam)
{
v_float=(altezza_cam2-altezza_cam)/0.7f;
if (v_float > 1.4f) v_float = 1.4f;
altezza_cam2=altezza_cam2 - v_float;
}
float valore_cam_verde3 =(valore_cam_verde2+altezza_cam2);
if (valore_cam_verde3 > 26) valore_cam_verde3=26;
// For example, with camera_partenza 0, tipo_anni 0, smoothed ground value 5 and altezza_cam2 2,
// the height is (0+6+7)*2 = 26.
float py =(camera_partenza+coeff_cam_y_partenza+valore_cam_verde3)*2;
// The camera is placed only while tempo_attesa_partenza is at most 60, and it aims at the ground
// directly under the car.
if (tempo_attesa_partenza <= 60)
{
cam.transform.position = new Vector3(posx - coeff_cam_x,py,posz - coeff_cam_z);
cam.transform.LookAt(new Vector3(posx,0,posz)); //sguardo//<-- ROTAZIONE!!!

}
}
/// <summary>
/// Cockpit camera set v_float units behind the car origin at a fixed height. It is pitched down
/// v_float2 degrees with the yaw equal to the car heading, and each tipo_anni value has its own
/// triple.
/// </summary>
public virtual void gestione_cam_interno(int num) 
{

   px=(90-auto_ry[num])*Mathf.Deg2Rad;
   //RIFERIMENTO AUTO
   v_float=3.8f;
   altezza_auto_cam=2;
   v_float2=6.67f;
   if (tipo_anni==1)
   {
		v_float=3.12f;
		v_float2=6.67f;
		altezza_auto_cam=1.8f;
   }
   if (tipo_anni==2)
   {
		v_float=2.32f;
		v_float2=8.67f;
      	altezza_auto_cam=1.6f;
   }
   if (tipo_anni==3)
   {
		v_float=3.3f;
		v_float2=8.67f;
      	altezza_auto_cam=1.9f;
   }
   if (tipo_anni==4)
   {
		v_float=2.3f;
		v_float2=8.67f;
      	altezza_auto_cam=1.66f;
   }
   px0=auto_x[num]-Mathf.Cos(px)*(v_float);
   pz0=auto_z[num]-Mathf.Sin(px)*(v_float);
   cam.transform.position = new Vector3(px0,altezza_auto_cam,pz0); //<-- POSIZIONE!!!
	cam.transform.localEulerAngles=new Vector3(v_float2,auto_ry[num],0);
}
public virtual void leggi_dati_coll()
{
// Each record holds four lines: x and z of the odd endpoint, then x and z of the even endpoint.
// Values are stored as integers times 50000.
asset = Resources.Load("script/dati_coll_"+numero_livello, typeof(TextAsset)) as TextAsset;
divisore = 50000;
sr = new System.IO.StreamReader(new System.IO.MemoryStream(asset.bytes));
xx2=0;
for (n = 0; n <= 1200; n++)
{
	fine_coll=n;
	level_s=sr.ReadLine();
	linea_x[n*2+1]=UnityBuiltins.parseFloat(level_s) / divisore;
	level_s=sr.ReadLine();
	linea_z[n*2+1]=UnityBuiltins.parseFloat(level_s) / divisore;
	level_s=sr.ReadLine();
	linea_x[n*2]=UnityBuiltins.parseFloat(level_s) / divisore;
	level_s=sr.ReadLine();
	linea_z[n*2]=UnityBuiltins.parseFloat(level_s) / divisore;
	// The midpoint of each segment is kept at the even index, and xx2 tracks the largest squared
	// half-length.
	linea_xc[n*2]=(linea_x[n*2+1]+linea_x[n*2])*0.5f;
	linea_zc[n*2]=(linea_z[n*2+1]+linea_z[n*2])*0.5f;
	xx=linea_xc[n*2]-linea_x[n*2];
	zz=linea_zc[n*2]-linea_z[n*2];
	
	if (xx*xx+zz*zz > xx2) xx2=xx*xx+zz*zz;
		// An even x of exactly 0 ends the list. fine_coll keeps that index, and setting n to 10000
		// exits the loop. Without a terminator, fine_coll ends at 1200.
		if (linea_x[n*2]==0) 
		{ 
		fine_coll=n; 
		n=10000; 
		}
}
sr.Close();
// For example, a longest segment from (10,0) to (4,0) has a squared half-length of 9, giving a
// value of 89.
ottimizzazione_distanza_coll=(int)(xx2+80);
}
public virtual void leggi_dati_ia()
{
asset = Resources.Load("script/script_ia_u"+numero_livello, typeof(TextAsset)) as TextAsset;
divisore = 50000;
sr = new System.IO.StreamReader(new System.IO.MemoryStream(asset.bytes));
// The file holds 101 waypoint x/z pairs, one skipped line, 101 triples of link indices, another
// skipped line, the slow-down waypoint index, and then 11 pit positions.
for (n = 0; n <= 100; n++)
{
	level_s=sr.ReadLine();
	int_ia_xi[n]=UnityBuiltins.parseFloat(level_s) / divisore;
	level_s=sr.ReadLine();
	int_ia_zi[n]=UnityBuiltins.parseFloat(level_s) / divisore;
}
level_s=sr.ReadLine();
for (n = 0; n <= 100; n++)
{
	level_s=sr.ReadLine();
	legami_ia_0[n]=UnityBuiltins.parseInt(level_s);
	level_s=sr.ReadLine();
	legami_ia_1[n]=UnityBuiltins.parseInt(level_s);
	level_s=sr.ReadLine();
	legami_ia_2[n]=UnityBuiltins.parseInt(level_s);
}
level_s=sr.ReadLine();
legame_rallentamento=UnityBuiltins.parseInt(level_s);
for (n = 0; n <= 10; n++)
{
level_s=sr.ReadLine();
pos_pitstop_x[n]=UnityBuiltins.parseFloat(level_s)/divisore;
level_s=sr.ReadLine();
pos_pitstop_z[n]=UnityBuiltins.parseFloat(level_s)/divisore;
}
sr.Close();
for (au = 0; au <= 9; au++)
{
for (n = 0; n <= 90; n++)
{
v_float=Random.Range(-0.65f , 0.65f);
v_float2=Random.Range(-0.65f , 0.65f);
// The slow-down waypoint, the one before it, and any waypoint whose second link is set keep their
// exact positions.
if (n == legame_rallentamento || legami_ia_1[n] > -1 || n == legame_rallentamento-1) 
		{
		v_float = 0;
		v_float2 = 0;
		}
int_ia_x[n + au * 100]=int_ia_xi[n] + v_float;
int_ia_z[n + au * 100]=int_ia_zi[n] + v_float2;
}
}
}
public virtual void leggi_dati_check_point()
{
asset = Resources.Load("script/check_point"+numero_livello, typeof(TextAsset)) as TextAsset;
divisore = 50000;
sr = new System.IO.StreamReader(new System.IO.MemoryStream(asset.bytes));
level_s=sr.ReadLine();
// The first line gives the last gate index. Each gate has 4 corner x/z pairs stored at stride 5.
check_point_max=(int)UnityBuiltins.parseFloat(level_s);
for (n = 0; n <= check_point_max; n++)
{
for (int ii = 0; ii <= 3; ii++)
{
	level_s=sr.ReadLine();
	tc_x2[ii + (n * 5)]=UnityBuiltins.parseFloat(level_s) / divisore;
	level_s=sr.ReadLine();
	tc_z2[ii + (n * 5)]=UnityBuiltins.parseFloat(level_s) / divisore;
}
}
// Gate 0 is copied into slot check_point_max+1, so the lap closes on the start gate. For example,
// a value of 3 gives gates 0 to 3 plus a copy, which makes 5 centres.
for (int ii = 0; ii <= 3; ii++)
{
	tc_x2[ii + (check_point_max+1) * 5] = tc_x2[ii];
	tc_z2[ii + (check_point_max+1) * 5] = tc_z2[ii];
}
for (n = 0; n <= check_point_max+1; n++)
{
	check_point_x[n]=(tc_x2[0 + (n * 5)] + tc_x2[1 + (n * 5)] + tc_x2[2 + (n * 5)] + tc_x2[3 + (n * 5)])*0.25f;
	check_point_z[n]=(tc_z2[0 + (n * 5)] + tc_z2[1 + (n * 5)] + tc_z2[2 + (n * 5)] + tc_z2[3 + (n * 5)])*0.25f;
}
sr.Close();
}
/// <summary>
/// Returns in v_float the remainder after truncating toward zero, so negative input stays negative
/// (-30 gives -30). When tipo is 0, v_float is left unchanged.
/// </summary>
public virtual void modulo(float va, float tipo)
{
if (tipo != 0)
{
v_int=(int)(va/tipo);
v_float=va-v_int*tipo;
}
}
/// <summary>
/// Returns in v_float the value angle2 minus angle1, wrapped to [-180,180). For example, (10, 350)
/// gives 340, then 880, then 160, and finally -20. px is overwritten along the way.
/// </summary>
public virtual void AngleDifference(float angle1, float angle2)
{
modulo(angle2-angle1,360);
px=v_float+540;
modulo(px,360);
v_float=v_float-180;
}
}
