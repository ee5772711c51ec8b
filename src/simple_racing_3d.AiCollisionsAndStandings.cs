/*
 * Runs the AI cars and ranks the field. For each car on each call, gestione_ia steers toward the
 * next waypoint, handles the pit-lane branch, accelerates, and veers around slower cars. It uses
 * the rotated outline and avoidance points that rotateasse builds. fisica_collisione_auto finds
 * overlapping outlines through controllo_intersezione_mezzi and intersezione_mnz_retta, then
 * pushes the cars apart. controllo_check_point counts gates and laps, while classifica and
 * crea_sort turn progress or summed lap times into the ordine ranking, and griglia_di_partenza
 * places cars on grid slots read from a text resource. Helpers return results through shared
 * fields such as v_float, inte, xi, zi and punto_intersezione_x/z, and counters n and num are
 * fields too, so results must be read right after each call.
 */
using UnityEngine;
using UnityScript.Lang;
using System.IO;

public partial class simple_racing_3d : MonoBehaviour {
	
	// **IA**************
	
	
	// LEGO IA
	
	public virtual void gestione_ia(int num){
		
		
		// blocco_ia stays 1, freezing all steering and acceleration below, until the start
		// countdown tempo_attesa_partenza goes negative.
		blocco_ia=1;
		if(tempo_attesa_partenza<0)blocco_ia=0;
		
		// attiva_pit_stop counts down once per call; a positive value means a pit stop is in
		// progress.
		attiva_pit_stop[num]--;
		
		
		// Each car has its own 100-slot waypoint row, so waypoint pos of car num sits at
		// pos+num*100; rad is the bearing measured from +z toward +x.
		pos=int_ia_pos[num];
		
		px=int_ia_x[(int)pos+num*100]-auto_x[num];
		pz=int_ia_z[(int)pos+num*100]-auto_z[num];
		rad=Mathf.Atan2(px, pz);
		dis=Mathf.Sqrt(px*px+pz*pz);
		
		// The reach radius grows with speed so fast cars switch waypoint early: at speed 1.0 it is
		// 11 units, and during a pit stop it shrinks to 1.4 so the car follows the pit path
		// closely.
		max_distanza_pit=7+auto_velo[num]*4;
		
		
		if(attiva_pit_stop[num]<=0){
		}else{
			
			max_distanza_pit=1+auto_velo[num]*0.4f;
			// Approaching the pit box waypoint, the car loses 0.9% of its speed per call but never
			// drops below 0.4.
			if(pos==legame_rallentamento){
				auto_velo[num]=auto_velo[num]*0.991f;
				if(auto_velo[num]<0.4f)auto_velo[num]=0.4f;
				
			}
		}
		
		
		if(dis<max_distanza_pit){
			
			
			
			// For each waypoint the link tables give the next waypoint (column 0) and an optional
			// pit-lane branch (column 1); -1 means no link.
			legame[0]=((int) legami_ia_0[(int)pos]);
			legame[1]=((int) legami_ia_1[(int)pos]);
			legame[2]=((int) legami_ia_2[(int)pos]);
			
			
			
			if(legame[0]>-1)int_ia_pos[num]=legame[0];
			
			
			// A pit branch is taken at most once per race and only after lap partenza_pit_stop;
			// the roll is a 50% chance, forced to succeed on the final lap.
			if(legame[1]>-1 && pit_stop_effettuato[num]==0 && giro_auto[num]>partenza_pit_stop && pist_stop_carriera>0){
				v_float=Random.Range(0.0f,10.0f);
				if(giro_auto[num]==giro_max)v_float=10;
				
				if(v_float>5){
					
					int_ia_pos[num]=legame[1];
					
					pit_stop_effettuato[num]=2;
					
					
					// The stop length in calls falls with difficulty, e.g. difficolta 2 gives 280.
					attiva_pit_stop[num]=340-difficolta*30;
					
					// quanti_pitstop is shared by all cars, so each pitting car takes the next pit
					// box, and its slowdown waypoint is overwritten with that box position.
					quanti_pitstop++;
					
					if(quanti_pitstop>-1){
						
						che_pit_stop[num]=quanti_pitstop;
						
						int_ia_x[legame_rallentamento+num*100]=pos_pitstop_x[quanti_pitstop];
						int_ia_z[legame_rallentamento+num*100]=pos_pitstop_z[quanti_pitstop];
						
					}
					
				}
				
			}
			
			if(pit_stop_effettuato[num]==1){
				px=pos_pitstop_x[9]-auto_x[num];
				pz=pos_pitstop_z[9]-auto_z[num];
				
				dis=Mathf.Sqrt(px*px+pz*pz);
				
				if(dis<9){
					
				}
				
			}
			
			
			// Holds the car still at the box until attiva_pit_stop counts down to zero.
			if(pit_stop_effettuato[num]>0 && attiva_pit_stop[num]>0){
				
				if(pos==legame_rallentamento)auto_velo[num]=0;
			}
			
			
			
		}
		
		
		auto_rif[num]=rad*Mathf.Rad2Deg;
		
		// modulo and AngleDifference leave their results in v_float, so each is read back
		// immediately; a positive differenza_angolon means the car turns toward a lower auto_ry.
		modulo(auto_rif[num],360);
		auto_rif[num]=v_float;
		
		modulo(auto_ry[num],360);
		auto_ry[num]=v_float;
		
		AngleDifference(auto_rif[num],auto_ry[num]);
		differenza_angolon=v_float;
		
		
		px=2.5f;
		
		if(blocco_ia==0){
			
		// GIRARE A DX
		if(differenza_angolon>3+difficolta*0.06f){
			
			
			// v_rand is the speed kept per call while turning: about 0.994 when ts is above 0.9,
			// otherwise lower as ts drops, e.g. ts 0.5 gives a base of 0.94, or 0.93 when
			// tipo_anni is 0.
			if(ts>0.9f){
				v_rand=Random.Range(0.993f,0.995f+difficolta*0.00045f);
			}else{
				v_float=0.975f-(1-ts)*0.070f;
				
				if(tipo_anni==0)v_float=0.965f-(1-ts)*0.070f;
				
				v_rand=Random.Range(v_float,v_float+0.04f+difficolta*0.00045f);
			}
			
			
			// The steering rate ramps up by 0.185+0.04*difficolta per call while turning, capped
			// at 3+0.4*difficolta, and relaxes once the car is aligned.
			aum_rota_ia[num]=aum_rota_ia[num]+0.185f+difficolta*0.04f;
			if(aum_rota_ia[num]>3+difficolta*0.4f)aum_rota_ia[num]=3+difficolta*0.4f;
			
			
			// The turn step is the error divided by 4.5, clamped to [aum, 3*aum]: an error of 45
			// with aum 1 gives 10, clamped to 3 degrees.
			px=(differenza_angolon/4.5f);
			
			if(px<aum_rota_ia[num])px=aum_rota_ia[num];
			if(px>aum_rota_ia[num]*3)px=aum_rota_ia[num]*3;
			
			auto_ry[num]=auto_ry[num]-px;		// RUOTARE LE AUTO
			
			// After the launch window, speed is scaled by the retention factor minus a penalty
			// that grows with the error and the steering rate; an error of 55 with aum 3 subtracts
			// 0.01.
			if(tempo_attesa_partenza<-20)auto_velo[num] = auto_velo[num] * ( v_rand - (differenza_angolon/5500)*aum_rota_ia[num]/3);
			
			
			// The displayed wheel angle moves 6*ts per call and is limited to ±45 degrees; the
			// decay after the steering code pulls it back toward zero.
			ruota_ry[num]=ruota_ry[num]-6*ts;
			if( ruota_ry[num]<-45 ) ruota_ry[num]=-45;
			
		}
		
		// GIRARE A SX
		if(differenza_angolon<-(3+difficolta*0.06f)){
		
			
		// The left turn mirrors the right one with its own retention constants and has no
		// tipo_anni variant.
		if(ts>0.9f){
			v_rand=Random.Range(0.993f,0.995f+difficolta*0.00035f);
		}else{	
			v_float=0.985f-(1-ts)*0.1f;
			v_rand=Random.Range(v_float,v_float+0.04f+difficolta*0.0012f);
		}	
		
		
		aum_rota_ia[num]=aum_rota_ia[num]+0.185f+difficolta*0.04f;
		if(aum_rota_ia[num]>3+difficolta*0.4f)aum_rota_ia[num]=3+difficolta*0.4f;
		
		px=(differenza_angolon/-4.5f);
		
		if(px<aum_rota_ia[num])px=aum_rota_ia[num];
		if(px>aum_rota_ia[num]*3)px=aum_rota_ia[num]*3;
		
		if(tempo_attesa_partenza<-20)auto_velo[num] = auto_velo[num] * ( v_rand - (differenza_angolon/-5500)*aum_rota_ia[num]/3);
			
		
		auto_ry[num]=auto_ry[num]+px;
		
		ruota_ry[num]=ruota_ry[num]+6*ts;
		if( ruota_ry[num]>45 ) ruota_ry[num]=45;
		
	}
		
		
		if(Mathf.Abs(differenza_angolon)>=18 && auto_velo[num]>0.54f){ // dado attiva la scia auto non triangolari
			attiva_calcolo_scia[num]=5;
		
		}
		
		
		if(Mathf.Abs(differenza_angolon)>=32 && auto_velo[num]>0.34f ) auto_freno_3d[num].GetComponent<Renderer>().enabled=true; // DIREZIONE DEI FRENI
		
		
		// velo_mm is the base acceleration per call, scaled by ts and raised slightly by era,
		// level and difficulty; level 0 uses a lower base of 0.0165.
		velo_mm=(0.0185f+tipo_anni*0.00011f+numero_livello*0.00003f+difficolta*0.000075f)*ts;
		if(numero_livello==0)velo_mm=(0.0165f+tipo_anni*0.00011f+numero_livello*0.00003f+difficolta*0.000075f)*ts;
		
		// For the first 20 units after the countdown reaches zero, every car gets a launch boost
		// of 103–105% of velo_mm, whether or not it is aligned.
		if(tempo_attesa_partenza>-20){
			v_rand2=Random.Range(velo_mm*1.03f,velo_mm*1.05f);
			auto_velo[num]=auto_velo[num]+v_rand2;
		}
		
		// Once the car is inside the dead band, its heading snaps to the target and the steering
		// rate relaxes by 10% per call, down to 0.15.
		if(Mathf.Abs(differenza_angolon)<=3+difficolta*0.06f && tempo_attesa_partenza<-20){
			auto_ry[num]=auto_rif[num];
			
			aum_rota_ia[num]=aum_rota_ia[num]*0.9f;
			if(aum_rota_ia[num]<0.15f)aum_rota_ia[num]=0.15f;
			
		
	v_rand2=Random.Range(velo_mm*0.95f,velo_mm*0.985f);
	if(numero_livello==0)v_rand2=Random.Range(velo_mm*0.93f,velo_mm*0.95f);
	
	// An AI car ranked behind car 0 gets 5.5% more acceleration, as does every AI car once car 0
	// has finished; if car 0 is absent from ordine, IndexOf gives -1 and the boost always applies.
	if(System.Array.IndexOf(ordine,0)<System.Array.IndexOf(ordine,num))v_rand2=v_rand2*1.055f;
	if(giro_auto[0]>giro_max)v_rand2=v_rand2*1.055f;
	
	v_rand2=v_rand2*(0.93f+numero_livello*0.01f+tipo_anni*0.005f+difficolta*0.0035f);
			
			
			// Cruise acceleration is added only once attiva_pit_stop is below zero, so never
			// during a pit stop.
			if( attiva_pit_stop[num]<0 )auto_velo[num]=auto_velo[num]+v_rand2;
			
			
			
			}
		}
		
		// Above speed 1.2, a drag factor just under 1 limits top speed; it is skipped once
		// uscita_menu reaches 4.
		if(auto_velo[num]>1.2f && uscita_menu<4)auto_velo[num]=auto_velo[num]*(0.988f+tipo_anni*0.0002f+difficolta*0.0003f+numero_livello*0.0003f);
		
		ruota_ry[num]=ruota_ry[num]*0.9f;
		
		
		n=0;
		
		// The scan covers slots 0 to 9 whatever numero_auto is; a faster car within squared
		// distance 145 (about 12 units) checks whether car n lies in its avoidance area.
		for(n=0;n<=9;n++){
			
		if(n!=num){
			
			
			if(auto_velo[num]>auto_velo[n]){
				if(attiva_pit_stop[num]<0){
					if(tempo_attesa_partenza<-20){
						px=auto_x[n]-auto_x[num];
						pz=auto_z[n]-auto_z[num];
						
						if(px*px+pz*pz<500*0.29f){
							
						// txv2 holds car num's six rotated avoidance points with stride 7;
						// triangles 0-1-3 and 1-2-3 form one side, and 0-3-5 and 3-4-5 the other.
						PointInTriangle(auto_x[n],auto_z[n],txv2[num*7+0],tzv2[num*7+0],txv2[num*7+1],tzv2[num*7+1],txv2[num*7+3],tzv2[num*7+3]);
						pos_0=v_float;
						PointInTriangle(auto_x[n],auto_z[n],txv2[num*7+1],tzv2[num*7+1],txv2[num*7+2],tzv2[num*7+2],txv2[num*7+3],tzv2[num*7+3]);
						pos_1=v_float;
						
						PointInTriangle(auto_x[n],auto_z[n],txv2[num*7+0],tzv2[num*7+0],txv2[num*7+3],tzv2[num*7+3],txv2[num*7+5],tzv2[num*7+5]);
						pos_2=v_float;
						PointInTriangle(auto_x[n],auto_z[n],txv2[num*7+3],tzv2[num*7+3],txv2[num*7+4],tzv2[num*7+4],txv2[num*7+5],tzv2[num*7+5]);
						pos_3=v_float;
						
						ang_spo=0;
						
						
						// A car on the first side turns num through a negative rotazione_y impulse
						// plus a small speed gain; n=100 ends the scan after this car, though the
						// second-side test still runs for it.
						if( pos_0==1 || pos_1!=0 ){
							
							v_rand2=Random.Range(0.006f,0.0075f);
							
							auto_velo[num]=auto_velo[num]+v_rand2*0.5f*ts;
							
							rotazione_y[num]=rotazione_y[num]-1.05f;
							
							n=100;
							
						}
						
						if( pos_2==1 || pos_3!=0 ){
							
							v_rand2=Random.Range(0.006f,0.0075f);
							
							auto_velo[num]=auto_velo[num]+v_rand2*0.5f*ts;
							
							rotazione_y[num]=rotazione_y[num]+1.05f;
							
							n=100;
							
						}
						
						}
						
					}
					
				}
			}
		}
			
		}
		
		// rotazione_y carries steering impulses from avoidance and collisions; it decays by 10%
		// per call while being added to the heading.
		rotazione_y[num]=rotazione_y[num]*0.9f;
		auto_ry[num]=auto_ry[num]+rotazione_y[num];
			
	// The heading in degrees becomes a movement angle of 90-ry: ry 0 gives 90 degrees (cos 0, sin
	// 1), so the car moves along +z, matching rad 0 for a target straight along +z.
	px=(90-auto_ry[num]+ang_spo)*Mathf.Deg2Rad;
			val_coseno=Mathf.Cos(px);
			val_seno=Mathf.Sin(px);
			
			
			// spo_dx/spo_dz are push velocities set by fisica_collisione_auto; they decay by 10%
			// per call and are added to the position.
			spo_dx[num]=spo_dx[num]*0.9f;
			spo_dz[num]=spo_dz[num]*0.9f;
			
			auto_x[num]=auto_x[num]+val_coseno*(auto_velo[num])+spo_dx[num];
			auto_z[num]=auto_z[num]+val_seno*(auto_velo[num])+spo_dz[num];
		
		
	}
	
	
	// FINE IA
	
	
	
	// GRIGLIA DI PARTENZA
	
	
	
	public virtual void griglia_di_partenza(){
		
		
		
		// The resource holds 20 lines, x then z for each of 10 grid slots, each value scaled up by
		// 50000.
		asset=(TextAsset) Resources.Load(""+"script/partenza_"+numero_livello,typeof(TextAsset));
		
		
		divisore=50000;
		sr=new StreamReader(new MemoryStream((asset).bytes));
		
		
		n=0;
			while(n<=9){
				level_s=sr.ReadLine();
				
				
				griglia_x[n]=UnityBuiltins.parseFloat(level_s)/divisore;
				level_s=sr.ReadLine();
				griglia_z[n]=UnityBuiltins.parseFloat(level_s)/divisore;
				
				
				n++;
				
			}
			
			sr.Close();
		
		// crea_ordine_griglia fills ordine, so that ordine[n] is the car starting in grid slot n.
		crea_ordine_griglia();
		
		
		
		
		n=0;
		// The start heading and offset direction depend on the level, and later tests override
		// earlier ones: level 4 uses 275, levels 5, 6 and 8 or more use 90, and level 7 uses 270.
		while(n<=numero_auto){
			
			if(numero_livello==0){
				auto_ry[n]=270;
				rad=180*Mathf.Deg2Rad;
			}
			if(numero_livello==1){
				auto_ry[n]=350;
				rad=100*Mathf.Deg2Rad;
			}
			if(numero_livello==2){
				auto_ry[n]=198;
				rad=255*Mathf.Deg2Rad;
			}
			if(numero_livello==3){
				auto_ry[n]=135;
				rad=315*Mathf.Deg2Rad;
			}
			if(numero_livello>=4){
				auto_ry[n]=275;
				rad=175*Mathf.Deg2Rad;
			}
			if(numero_livello>=5){
				auto_ry[n]=90;
				rad=0*Mathf.Deg2Rad;
			}
			if(numero_livello==7){
				auto_ry[n]=270;
				rad=180*Mathf.Deg2Rad;
			}
			
			// Each car is set back 2.7 units from its slot, against the direction rad.
			auto_x[ordine[n]]=griglia_x[n]-(Mathf.Cos(rad)*2.7f);
			auto_z[ordine[n]]=griglia_z[n]-(Mathf.Sin(rad)*2.7f);
			
			// Launch speed falls by slot: slot 0 gets 1.30 and slot 9 gets 1.075.
			auto_velo_partenza[ordine[n]]=1.30f-n*0.025f;
			
			
			n++;
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// ang is in radians; the four footprint corners in tx/tz rotate about the car centre into
	/// world tx2/tz2 with stride 5, and each corner's height comes back from altezza_punto through
	/// v_float3.
	/// </summary>
	public virtual void rotateasse(int num,float ang){
		
		val_coseno=Mathf.Cos(ang);
		val_seno=Mathf.Sin(ang);
			
			ve=1+auto_velo[num]*0.03f;
			if(auto_velo[num]<0)ve=1;
			
			ve=1.0f;
						
													
		for(nkk=0;nkk<=3;nkk++){
			
			if(nkk==0)xx=tx[0];
			if(nkk!=0)xx=tx[nkk]*ve;
			
			zz=tz[nkk]*ve;
			
			
			
			
			tx2[nkk+num*5]=xx*val_coseno -  zz*val_seno+auto_x[num];
			tz2[nkk+num*5]=xx*val_seno +  zz*val_coseno+auto_z[num];
			
			
			// Coordinates are shifted by 140 before the height lookup, as in every altezza_punto
			// call here.
			altezza_punto(tx2[nkk+num*5]+140,tz2[nkk+num*5]+140);
			
			
			ty2[nkk+num*5]=v_float3+0.12f;
			
			
			}
		
		
		auto_y[num]=auto_y[num]-0.1f;
		
		// ROTAZIONE VETTURA X CURVA
		yyo[0]=(ty2[0+num*5]+ty2[3+num*5])/2;
		yyo[1]=(ty2[1+num*5]+ty2[2+num*5])/2;
		yyo[2]=(ty2[3+num*5]+ty2[2+num*5])/2;
		yyo[3]=(ty2[0+num*5]+ty2[1+num*5])/2;
		
		// Tilt comes from mean corner heights: auto_rz is mean(3,2) minus mean(0,1), and auto_rx
		// is mean(0,3) minus mean(1,2).
		auto_rz[num]=( yyo[2]-yyo[3]    );
		auto_rx[num]=( yyo[0]-yyo[1]    );
		
		
		altezza_auto[num]=(ty2[0+num*5]+ty2[1+num*5]+ty2[2+num*5]+ty2[3+num*5])/4;
		
		// Slot 4 repeats corner 0, so edge nk runs from slot nk to nk+1 for nk 0..3, closing the
		// outline used by controllo_intersezione_mezzi.
		tx2[4+num*5]=tx2[num*5];
		tz2[4+num*5]=tz2[num*5];
		
						
													
		// A second outline at 70% of the x size, with its own corner heights, fills
		// txp2/tzp2/typ2.
		for(nkk=0;nkk<=3;nkk++){
			
			xx=tx[nkk]*0.7f;
			
			zz=tz[nkk]*1;
			
			
			txp2[nkk+num*5]=xx*val_coseno   -  zz*val_seno +auto_x[num];
			tzp2[nkk+num*5]=xx*val_seno +  zz*val_coseno +auto_z[num];
			
			
			altezza_punto(txp2[nkk+num*5]+140,tzp2[nkk+num*5]+140);
			
			
			typ2[nkk+num*5]=v_float3+0.12f;
			
			
		
		}
		
		// The six avoidance points are rotated into txv2/tzv2 with stride 7 but get no heights.
		for(nkk=0;nkk<=5;nkk++){
			
			xx=txv[nkk];
			
			zz=tzv[nkk];
			
			
			txv2[nkk+num*7]=xx*val_coseno -  zz*val_seno +auto_x[num];
			tzv2[nkk+num*7]=xx*val_seno +  zz*val_coseno +auto_z[num];
			
			}
		
		
		
		
	}
	
	
	
	// PER CAMMINO RETTILINEO
	public virtual void intersezione_mnz_retta(float x0,float z0,float x1,float z1,float x2,float z2,float x3,float z3){
		
		
		// The result goes to inte (1 on a crossing) and to xi, zi; err lets touching endpoints
		// count despite rounding.
		inte=0;
		err=0.0001f;
		xxi1=0;
		
	
			// Each segment becomes a line a*x+b*z+c=0, solved by Cramer's rule: (0,0)-(2,2)
			// against (0,2)-(2,0) gives div -8 and the crossing (1,1).
			a22=z0-z1;
			b22=x1-x0;
			cc22=x0*z1-z0*x1;
		
		
		
		a1=z2-z3;
		b1=x3-x2;
		cc1=x2*z3-z2*x3;

		// A div of 0 means the lines are parallel: no crossing, inte stays 0. The checks that
		// follow test that the crossing lies on both segments, within err.
		div=a22*b1 - a1*b22;

		if (div!=0) {
			  xi=(b22*cc1-cc22*b1)/div;
			  zi=(cc22*a1-a22*cc1)/div;
    	} else return;
		
		// The crossing must fall within both segments' x ranges and then their z ranges; the else
		// branches cover segments given right to left and equal endpoints, as in a vertical
		// segment.
		if (x0 <x1){
			
			if( xi>=x0-err && xi<=x1+err)xxi1=1;
			
		}else{
			
			if( xi<x0+err && xi>x1-err)xxi1=1;
			
			
		}
		
		if(xxi1==1){
			
			xxi2=0;
			if (x2 <x3) {
				
				if( xi>=x2-err && xi<=x3+err)xxi2=1;
				
			}else{
				
				if( xi<x2+err && xi>x3-err)xxi2=1;
				
			}
			
			if(xxi2==1){
				
				zzi1=0;
				if (z0 <z1) {
					
					if( zi>=z0-err && zi<=z1+err)zzi1=1;
					
				}else{
					
					if( zi<z0+err && zi>z1-err)zzi1=1;
					
				}
				
				
				if(zzi1==1){
					
					zzi2=0;
					if (z2 <z3){
						
						if( zi>=z2-err && zi<=z3+err)zzi2=1;
						
					}else{
						
						if( zi<z2+err && zi>z3-err)zzi2=1;
						
					}
					
					if(zzi2==1){
						
						inte=1;
					}
					
				}
				
			}
			
		}
		
		
		
	}
	
	
	
	// CONTROLLO DI INTERSEZIONE
	public virtual void controllo_intersezione_mezzi(int num,int num2){
		
		
		// -20000 marks no contact, and callers test punto_intersezione_x > -2000.
		punto_intersezione_x=-20000;
		punto_intersezione_z=-20000;
		media_x=0;
		media_z=0;
		
		inte2=0;
		
		dis=0;
		
		
		
		
		// All 16 pairs of the two cars' outline edges are tested, and every crossing is summed so
		// the contact point is their average.
		for(nk=0;nk<=3;nk++){
				for(nk2=0;nk2<=3;nk2++){
				
				
					
					intersezione_mnz_retta(tx2[num*5+nk],tz2[num*5+nk],tx2[num*5+nk+1],tz2[num*5+nk+1],tx2[num2*5+nk2],tz2[num2*5+nk2],tx2[num2*5+1+nk2],tz2[num2*5+1+nk2]);
					
			
					if(inte==1){
						
						inte2++;
						media_x=media_x+xi;
						media_z=media_z+zi;
						
						
						xx=auto_x[num2]-auto_x[num];
						zz=auto_z[num2]-auto_z[num];
						dis=Mathf.Sqrt(xx*xx+zz*zz);
						
						
							// While car num is car 0 and its pit stop runs, each hit resets the
							// count, so car 0's contacts as first car are ignored.
							if(num==0 && attiva_pit_stop[0]>0){
						
						inte2=0;
						
						}
						
						
					}
					
					
				}
				
			}
		
		
		// Each detected contact adds one to both cars' crash counters, and particles spawn for num
		// only.
		if( inte2>0){
			
			
			punto_intersezione_x=media_x/inte2;
			punto_intersezione_z=media_z/inte2;
			particelle_coll(num);
			crash_auto[num]=crash_auto[num]+1;
			
			crash_auto[num2]=crash_auto[num2]+1;
				
		}
		
	}
	
	public virtual void fisica_collisione_auto(){
		
		vol2=0;
		// FISICA COLLISIONE VETTURE INTERSEZIONE
		
		collisione_avvenuta=0;
		
		
		// Cars 1 to numero_auto-1 meet in both orders, while car 0 only takes the first role and
		// car numero_auto only the second.
		for(int num=0;num<=numero_auto-1;num++){			
			for(int num_num=1;num_num<=numero_auto;num_num++){
				if(num!=num_num){	
	px=auto_x[num]-auto_x[num_num];
	pz=auto_z[num]-auto_z[num_num];
		
		// A squared distance under 26 (about 5.1 units) is a cheap prefilter before the edge
		// tests.
		if(px*px+pz*pz<26){
						
		controllo_intersezione_mezzi(num,num_num);
		
			if(punto_intersezione_x>-2000){
			
				collisione_avvenuta=1;
				
				// The bearing from each car centre to the contact, turned into 270 minus that
				// bearing, points away from the contact: a contact straight along +z gives 270
				// degrees, cos 0 and sin -1, a push along -z.
				xx=punto_intersezione_x-auto_x[num];
				zz=punto_intersezione_z-auto_z[num];
				ang=Mathf.Atan2(xx, zz);
				
				
				
						
						ang2=ang*Mathf.Rad2Deg;
						ang_n0=(270-ang2)*Mathf.Deg2Rad;
						
						
						ang_0=ang_n0*Mathf.Rad2Deg;
						
						
						
						xx=punto_intersezione_x-auto_x[num_num];
						zz=punto_intersezione_z-auto_z[num_num];
				ang=Mathf.Atan2(xx, zz);
				
						
						ang2=ang*Mathf.Rad2Deg;
						ang_n1=(270-ang2)*Mathf.Deg2Rad;
						
				ang_1=ang_n1*Mathf.Rad2Deg;
				
				
				
				
						
						// Each car gets a push of 0.05; num moves a quarter of it at once and
						// num_num an eighth, while the full push stays in spo_dx/spo_dz for
						// gestione_ia to apply and decay.
						ve0=0.05f;
						ve1=0.05f;
						
						
						
						auto_velo[num]=auto_velo[num]*0.9975f;
						auto_velo[num_num]=auto_velo[num_num]*0.9975f;
						
						spo_dx[num]=(Mathf.Cos(ang_n0)*ve1);
						spo_dz[num]=(Mathf.Sin(ang_n0)*ve1);
						
						auto_x[num]=auto_x[num]+spo_dx[num]*0.25f;
						auto_z[num]=auto_z[num]+spo_dz[num]*0.25f;
						
						spo_dx[num_num]=(Mathf.Cos(ang_n1)*ve0);
						spo_dz[num_num]=(Mathf.Sin(ang_n1)*ve0);
						
						auto_x[num_num]=auto_x[num_num]+spo_dx[num_num]*0.125f;
						auto_z[num_num]=auto_z[num_num]+spo_dz[num_num]*0.125f;
						
						
						
						
						// Half the offset between centres, taken along the smaller axis, spins the
						// two cars in opposite directions through rotazione_y.
						difx=(auto_x[num]-auto_x[num_num])*0.5f;
						difz=(auto_z[num]-auto_z[num_num])*0.5f;
						auto_sx[num]=0;
						if(Mathf.Abs(difx)>Mathf.Abs(difz)){
							
							rotazione_y[num]=rotazione_y[num]+difz*1*ve1;
							rotazione_y[num_num]=rotazione_y[num_num]-difz*1*ve0;
						
						
						
						}else{
							
							rotazione_y[num]=rotazione_y[num]+difx*1*ve1;
							rotazione_y[num_num]=rotazione_y[num_num]-difx*1*ve0;
						
						
							}
						
						// Car 0's spin is softened by 2%.
						if(num==0)rotazione_y[num]=rotazione_y[num]*0.98f;
						
						// tempo_car_crash acts as a sound cooldown: sound plays only when either
						// counter of the pair is below zero, and both are then set to 5.
						if( tempo_car_crash[num]<0 || tempo_car_crash[num_num]<0 ){

							tempo_car_crash[num]=5;

							tempo_car_crash[num_num]=5;
							
							if(effetti_disattivo==0){
								
								if(num>0){
									
									xx=auto_x[0]-auto_x[num];
									zz=auto_z[0]-auto_z[num];
							dis=Mathf.Sqrt(xx*xx+zz*zz);
									
									
									// For AI pairs the volume fades with distance from car 0,
									// reaching zero at 35 units: 10 units away at combined speed 2
									// gives about 0.36, which is then halved.
									vol=(1-dis/35)*(auto_velo[num]+auto_velo[num_num])*0.25f;
									if(vol<0)vol=0;
								}else{
									
									vol=auto_velo[num]+auto_velo[num_num];
								}
								
								audio_collisione_muro.Play();
								audio_collisione_muro.volume=vol*0.5f;
								
							}
							
							
							
						}
					}
					
					
					
					}// CONTROLLO DISTANZA MAX
				}
					
					
				}
				
			}
		
		
		// FINE FISICA COLLISIONE VETTURE INTERSEZIONE
		
		
		
	}
	
	
	/// <summary>
	/// Returns through v_float: 1 when the point is strictly inside the triangle, 0 otherwise,
	/// including on an edge.
	/// </summary>
	public virtual void PointInTriangle(float px2,float py2, float ax,float ay,float bx,float by,float cx,float cy){
		
			bc=bx*cy-by*cx;
			ca=cx*ay-cy*ax;
			ab=ax*by-ay*bx;
			ap=ax*py2-ay*px2;
			bp=bx*py2-by*px2;
			cp=cx*py2-cy*px2;
			
			// abc takes the sign of the triangle's winding, so either vertex order works.
			abc=Mathf.Sign(bc+ca+ab);
			v_float=0;
			// Triangle (0,0),(1,0),(0,1) with point (0.25,0.25) gives 0.5, 0.25 and 0.25, all
			// positive, so the point is inside; the three terms sum to bc+ca+ab, so a zero-area
			// triangle always gives 0.
			if(abc*(bc-bp+cp)>0 && abc*(ca-cp+ap)>0 && abc*(ab-ap+bp)>0)v_float=1;
		
		
		
	}
	
	public virtual void controllo_check_point(int n_auto){
		
		
		// Only the next expected gate is tested; its quad in tc_x2/tc_z2 (stride 5) is split into
		// triangles 0-1-2 and 0-2-3.
		num=(int) check_point_auto[n_auto];
		
		PointInTriangle(auto_x[n_auto],auto_z[n_auto],tc_x2[num*5],tc_z2[num*5], tc_x2[num*5+1],tc_z2[num*5+1], tc_x2[num*5+2],tc_z2[num*5+2]);
		pos_0=v_float;
		
		PointInTriangle(auto_x[n_auto],auto_z[n_auto],tc_x2[num*5],tc_z2[num*5], tc_x2[num*5+2],tc_z2[num*5+2], tc_x2[num*5+3],tc_z2[num*5+3]);
		pos_1=v_float;
		
		if(pos_0==1 || pos_1==1){
			
			// check_point_auto_punto counts all gates passed across laps and feeds live ranking,
			// while check_point_auto is the gate index within the current lap.
			check_point_auto_punto[n_auto]++;
				
				check_point_auto[n_auto]++;
				
				if(check_point_auto[n_auto]>check_point_max+1){
					
					// Elapsed race time minus the earlier laps gives this lap's own time: elapsed
					// 95 with laps of 30 and 32 stores 33; each car has 20 slots, so lap numbers
					// must stay below 20.
					tempo_giro[n_auto*20+(int)giro_auto[n_auto]]=Time.time-tempo_partenza-tempo_blocco;
					
					for(k=0;k<giro_auto[n_auto];k++)tempo_giro[n_auto*20+(int)giro_auto[n_auto]]=tempo_giro[n_auto*20+(int)giro_auto[n_auto]]-tempo_giro[n_auto*20+k];
					
					
					
					if(n_auto==cam_auto){
						if(best_time>tempo_giro[n_auto*20+(int)giro_auto[n_auto]]){
							
							
							best_time=tempo_giro[n_auto*20+(int)giro_auto[n_auto]];
							tempo_visione_best=150;
							
							// Best times are saved per level and era, at index
							// numero_livello+tipo_anni*10.
							best_time_save[numero_livello+tipo_anni*10]=best_time;
							
							if(effetti_disattivo==0)GetComponent<AudioSource>().PlayOneShot(effetti[8]);
							
						}
						
					}
					
					
					
					// The next lap restarts at gate 1, not 0.
					check_point_auto[n_auto]=1;
				
					giro_auto[n_auto]++;
					
					if(effetti_disattivo==0 && n_auto==0)GetComponent<AudioSource>().PlayOneShot(effetti[8]);
					
					
					
					if(n_auto==0){
						
						
						controllo_distanza_tempo_dall_avversario();
						
						
						
						
						// che_pos_mia_lap receives the camera car's index in ordine, or stays -1
						// if that car is absent.
						che_pos_mia_lap=-1;
						for(n=0;n<=numero_auto;n++){
							
							if(ordine[n]==cam_auto){
								che_pos_mia_lap=n;
								n=100;
							}
						}
						
					}
					
					
					if(giro_auto[n_auto]==giro_max-0 && n_auto==0)tempo_visione_last_lap=100;
					
					if(giro_auto[n_auto]>giro_max){
						
						
						if(n_auto==0)tempo_visione_lap=240;
						
					
						
						// The first car past giro_max laps becomes vincitore, and later finishers
						// leave it unchanged.
						if(vincitore==-1){
							
							vincitore=n_auto;
							
							if(effetti_disattivo==0)GetComponent<AudioSource>().PlayOneShot(effetti[8]);
							
							if(vincitore==0 && premuto_gara_veloce==0)controllo_vinto_gara();
						}
						
						
						
					}
					
					if(giro_auto[n_auto]>giro_max && n_auto==0){
						attivare_uscita_menu=200;
						controllo_fine_gara=0;
						
						if(effetti_disattivo==0)GetComponent<AudioSource>().PlayOneShot(effetti[8]);
					}
					
					
					
				}
			
		}
		
		
		
	}
	
	 public virtual void controllo_distanza_tempo_dall_avversario(){
		 // Time-based points are recomputed before re-ranking, but crea_sort re-sorts only on some
		 // calls, so ordine may come from an earlier sort.
		 this.classifica(1);
		
		crea_sort();
		
		
		
		
		// Finds car 0 in the ranking; if it is not leading, the gap is its total time minus that
		// of the car just ahead, and ordine_differenza is 1 when the gap is negative.
		for(ord=0;ord<=numero_auto;ord++){
						
						
						if(ordine[ord]==0 ){
							
							
							tempo_differenza=0;
							
							if(ord>0){
								
								
								v_int=ordine[ord-1];
								tempo_differenza=tempo_somma[0]-tempo_somma[v_int];
								
								ordine_differenza=0;
								if(tempo_differenza<0)ordine_differenza=1;
								
								auto_differenza=v_int;
								
								
								ord=100;
								tempo_differenza_visuale=350;
								
								if(effetti_disattivo==0)GetComponent<AudioSource>().PlayOneShot(effetti[8]);
								
							}
							
						}
						
						
					}
		
		
		
	
		
	}
	
	
	
	public virtual void classifica(int tipo){
		
		
		n=0;
		while(n<=numero_auto){
			tempo_somma[n]=0;
			
			// Each car's total adds laps 0 to giro_max from its 20-slot row in tempo_giro.
			for(int lap=0;lap<=giro_max;lap++)tempo_somma[n]=tempo_somma[n]+tempo_giro[n*20+lap];
			
			n++;
		}
		
		for(n=0;n<=numero_auto;n++){
			
			tempo_gara_classifica[n]=tempo_somma[n];
			
			tempo_gara_classifica[480+n]=tempo_somma[n];
		}
		
		
		
		for(n=0;n<=numero_auto;n++){
			
			num=(int) check_point_auto[n];
			
			xx=check_point_x[num+1]-auto_x[n];
			zz=check_point_z[num+1]-auto_z[n];
			// Live points are 200 per gate passed, plus 100 minus the distance to the next gate,
			// plus n*0.01 to break ties: 12 gates with 30 units to go gives 2470 plus n*0.01.
			punti_auto[n]=check_point_auto_punto[n]*200+n*0.01f+(100-Mathf.Sqrt(xx*xx+zz*zz));
		}
		
		
		if(tipo==1){
			n=0;
			while(n<=numero_auto){
				// With tipo 1, each completed lap is worth 2000 minus total time, so more laps
				// rank first and then shorter time; a car with no time gets its own index, so car
				// 0 gets 0 and crea_sort skips it.
				punti_auto[n]=1000000-n*0.001f-tempo_somma[n]+giro_auto[n]*2000;
				
				
				
				if(tempo_somma[n]==0)punti_auto[n]=n;
				
				n++;
			}
		}
		
		
	}
	
	public virtual void crea_sort(){
		
		// The sort is throttled: it runs once every five calls, when the counter drops below zero.
		tempo_sort--;
		if(tempo_sort<0){
			tempo_sort=4;
			
			for(n=0;n<=numero_auto;n++){
				ordine[n]=-1;
			}
			
			
			num=1;
			
			
			
			maxx=0;
			
			maxx=0;
			
			
			
			// This is a selection sort by descending punti_auto, where each pass picks the highest
			// car not yet placed and >= gives ties to the higher index; cars with points of 0 or
			// less are never placed, and their slots stay -1.
			while(maxx<=numero_auto){
				
				
				v_maxx=0;
				
				new_ord=-1;
				
				for(n=0; n<=numero_auto;n++){
				
				
				if(punti_auto[n]>0 && punti_auto[n]>=v_maxx){
					
					
		
							
						ok=1;
						
						for(ord=0;ord<=numero_auto;ord++){
							if(ordine[ord]==n){
								ok=0;
								ord=1000;
							}
						}
						
						if(ok==1){
						
					v_maxx=punti_auto[n];
					
					new_ord=n;
						
						}
						
					}
					
					
				}
				
				
				if(new_ord>-1)ordine[(int)maxx]=new_ord;
				
				maxx=maxx+1;
			
			
			}
		
		
		}
		
		
	}
	
	
	
	public virtual void crea_ordine_griglia(){
		
		n=0;
		while(n<=numero_auto){
			ordine[n]=-1;
			
			
			// A quick race gives each car a random key from 2 to 100; in a championship the keys
			// (2+n to 3.8+n) rise with the car index, so higher-numbered cars tend to get earlier
			// slots.
			distribuzione_auto[n]=Random.Range(2.0f,100.0f); // IN GARA NORMALE ORDINA LE AUTO DIVERSAMENTE
		
			if(attivato_campionato==1)distribuzione_auto[n]=Random.Range(2.0f+n,3.8f+n);
			
			
			n++;
		}
		
		
		



// Car 0 gets key 1, below every random key, so it takes the last filled slot of ordine unless
// premuto_gara_veloce is set.
if(premuto_gara_veloce==0)distribuzione_auto[0]=1;
		
		
			
			num=1;
			

	
	
	
			maxx=0;
			
			maxx=0;
			
			
			
			// This is the same selection sort as in crea_sort, so ordine[0] gets the largest key.
			while(maxx<=numero_auto){
				
				
				v_maxx=0;
				
				new_ord=-1;
				
				for(n=0; n<=numero_auto;n++){
				
				
				if(distribuzione_auto[n]>0 && distribuzione_auto[n]>=v_maxx){
					
					
		
							
						ok=1;
						
						for(ord=0;ord<=numero_auto;ord++){
							if(ordine[ord]==n){
								ok=0;
								ord=1000;
							}
						}
						
						if(ok==1){
						
					v_maxx=distribuzione_auto[n];
					
					new_ord=n;
						
						}
						
					}
					
					
				}
				
				
				if(new_ord>-1)ordine[(int)maxx]=new_ord;
				
				maxx=maxx+1;
			
			
			}
		
		
		
		
		
	}
	
	
	
	
	
}
