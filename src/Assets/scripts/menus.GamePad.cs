/*
 * Turns one frame of controller or keyboard input into a single menu command and applies it to
 * whichever menu screen is active. DpadControl first reduces arrows, analog axes and two buttons
 * to a code B (1 up, 2 down, 3 left, 4 right, 5 confirm, 6 back). It then switches on the shared
 * menu_id field and, inside each screen, on focus_index. Each screen branch repaints its buttons,
 * with the focused one pulsing and scaled by 1.1, then moves focus, edits a setting or switches
 * screens by swapping button sets through ShowButts and setting menu_id and focus_index for the
 * next call. The dpad_pressed field keeps the press latch across calls, so the method is meant to
 * run once per frame and a held input acts only once.
 */
using UnityEngine;

public partial class menus : MonoBehaviour {
	
   /// <summary>
   /// Reads input, then dispatches on menu_id. It returns early only in menus 2 and 13, after a
   /// confirm has moved focus. Several branches hand the screen change to GoSingleRace, GoOptions,
   /// GoChallenge, GoTracks, GoBackCars or GoStartSingle.
   /// </summary>
   public virtual void DpadControl (){
        int i;
        // B stays 0 unless this call sees a fresh press. A value of 0 means no command, and most
        // branches then only repaint.
        int B =0;
        float t;
        Color c;
        // g is the plain mid-grey tint for unfocused buttons. h is a darker grey used for the
        // unfocused choices on the main, quit, rate and buy screens. Both are half transparent.
        Color g =new Color (0.5f,0.5f,0.5f,0.5f);
        Color h =new Color (0.3f,0.3f,0.3f,0.5f);
        // Brightness pulse for the focused button. 6.28 is roughly two pi, so t swings between
        // 0.38 and 0.62 about once per second of Time.time.
        t =0.5f+0.12f*Mathf.Sin(Time.time*6.28f);
        // c uses the same value for all three channels, so the pulse stays grey at alpha 0.5.
        c =new Color (t,t,t,0.5f);
        // Only one input source is read per call: the Moga controller when connected, otherwise
        // the standard Unity Input keys and axes.
        if(isMogaConnected){
           // Branch order sets priority. If several inputs are active, up beats down, down beats
           // left, and so on, and only the first match can set B. Analog sticks count as pressed
           // once they pass half deflection (magnitude 0.5).
           if(Moga_Input.GetKey(KeyCode.Joystick1Button6)||  Moga_Input.GetAxis("P1 Vertical")  < -.5f ){
				// Because of the latch, a held direction yields B only on the first call. Later
				// calls leave B at 0 until every input is released and the final else clears
				// dpad_pressed.
				if(!dpad_pressed){B=1;dpad_pressed=true;}
			}else if(Moga_Input.GetKey(KeyCode.Joystick1Button7)||  Moga_Input.GetAxis("P1 Vertical")  >  .5f){
				if(!dpad_pressed){B=2;dpad_pressed=true;}
			}else if(Moga_Input.GetKey(KeyCode.Joystick1Button4)|| Moga_Input.GetAxis("P1 Horizontal") < -.5f){
				if(!dpad_pressed){B=3;dpad_pressed=true;}
			}else if(Moga_Input.GetKey(KeyCode.Joystick1Button5)|| Moga_Input.GetAxis("P1 Horizontal")  >  .5f){
				if(!dpad_pressed){B=4;dpad_pressed=true;}
			}else if(Moga_Input.GetKeyUp(KeyCode.Joystick1Button14) ){
				if(!dpad_pressed){B = 5;dpad_pressed = true;}
			}else if(Moga_Input.GetKeyUp (KeyCode.Joystick1Button13)){
				if(!dpad_pressed){B = 6;dpad_pressed = true;}
			}else{
				// Reached only when nothing is held, which re-arms the latch for the next press.
				B = 0;dpad_pressed = false;
			}
			}else{
				// Keyboard arrows, the default Vertical/Horizontal axes and the Axis5/Axis6 axes
				// all map to the same four directions. A negative Vertical or Axis6 reading counts
				// as up here.
				if(Input.GetKey(KeyCode.UpArrow)|| Input.GetAxis("Vertical")<-.5f||Input.GetAxis ("Axis6") < -.5f){
					if(!dpad_pressed){B=1;dpad_pressed=true;}
				}else if(Input.GetKey (KeyCode.DownArrow)|| Input.GetAxis ("Vertical") > .5f||Input.GetAxis ("Axis6") >  .5f){
					if(!dpad_pressed){B=2;dpad_pressed=true;}
				}else if(Input.GetKey (KeyCode.LeftArrow)|| Input.GetAxis ("Horizontal") < -.5f||Input.GetAxis ("Axis5") < -.5f){
					if(!dpad_pressed){B=3;dpad_pressed=true;}
				}else if(Input.GetKey (KeyCode.RightArrow)|| Input.GetAxis ("Horizontal") > .5f||Input.GetAxis ("Axis5") >  .5f){
					if(!dpad_pressed){B=4;dpad_pressed=true;}
				}else if(Input.GetKeyUp (KeyCode.JoystickButton0)){
					if(!dpad_pressed){B = 5;dpad_pressed = true;}
				}else if(Input.GetKeyUp (KeyCode.JoystickButton1)){
					if(!dpad_pressed){B = 6;dpad_pressed = true;}
				}else{
					B = 0;dpad_pressed = false;
				}
			}
			// Main screen: five stacked buttons with focus 0 to 4. Up/down move the focus, and it
			// is clamped at both ends.
			if(menu_id == 0){
				// Every button is first reset to its base size and tint. Only the focused one is
				// then enlarged by 1.1 (0.36 to 0.396, 0.15 to 0.165) and given the pulsing
				// colour. The last button rests at g rather than h.
				main_butt[0].transform.localScale=new Vector3 (.36f,.15f,1);
				main_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				main_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
				main_butt[3].transform.localScale=new Vector3 (.36f,.15f,1);
				main_butt[4].transform.localScale=new Vector3 (.36f,.15f,1);
				main_butt[0].guiTexture.color =h;
				main_butt[1].guiTexture.color =h;
				main_butt[2].guiTexture.color =h;
				main_butt[3].guiTexture.color =h;
				main_butt[4].guiTexture.color =g;
				if(focus_index == 0){
					main_butt[0].transform.localScale=new Vector3 (.396f,.165f,1);
					main_butt[0].guiTexture.color =c;
				}else if(focus_index == 1){
					main_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
					main_butt[1].guiTexture.color =c;
				}else if(focus_index == 2){
					main_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
					main_butt[2].guiTexture.color =c;
				}else if(focus_index == 3){
					main_butt[3].transform.localScale=new Vector3 (.396f,.165f,1);
					main_butt[3].guiTexture.color =c;
				}else if(focus_index == 4){
					main_butt[4].transform.localScale=new Vector3 (.396f,.165f,1);
					main_butt[4].guiTexture.color =c;
				}
				
			
				//////////////////////
				if(B == 5 && focus_index == 0){
					menu_sound.Play();
					ShowButts(main_butt,false);
					ShowButts(challengeRoot_butt,true);
					Destroy (mycar.gameObject);
					focus_index =ChallengeCup;
					menu_id = 20;
				
				}else if(B == 5 && focus_index == 1){
					// focus_index is shared by every screen, so it is reset to 0 before handing
					// off; the screen that GoSingleRace opens reads the same field.
					menu_sound.Play();
					focus_index = 0;
                    
					GoSingleRace();
				}else if(B == 5 && focus_index ==2){
					menu_sound.Play ();
					focus_index = 0;
                   
					GoOptions();
				}else if(B == 5 && focus_index == 3){
					// Credits (menu 5): credits_butt[1] is put back at y = -0.8 before the set is
					// shown. Menu 5 puts it there again on exit.
					menu_sound.Play();
					ShowButts(main_butt,false);
					credits_butt[1].position = new Vector3(credits_butt[1].position.x,-.8f,credits_butt[1].position.z);
					ShowButts(credits_butt,true);
					menu_id = 5;
                    
				}else if(B == 6){
					menu_sound.Play();
					ShowButts(quit_butt,true);
					menu_id = 4;
					focus_index = 2;
				}else if(B == 5 && focus_index ==4){
					menu_sound.Play();
					if(Config.isLite){
						Application.OpenURL(Config.buy_link);
					}else{
						ShowButts(quit_butt,true);
						menu_id = 4;
						focus_index = 2;
					}
				}else{
					// With no action taken, B 1 and 2 move focus and left/right do nothing.
					// Worked: focus 0 plus up gives -1, clamped back to 0; focus 4 plus down gives
					// 5, clamped to 4.
					if(B == 1){
						focus_index--;
						menu_sound.Play ();
					}else if(B == 2){
						focus_index++;
						menu_sound.Play ();
					}
					if(focus_index<0){
						focus_index =0;
					}
					if(focus_index>4){
						focus_index=4;
					}
				}

			}else if(menu_id == 20){
				// Challenge root (menu 20): focus 0 and 1 pick cup 0 or cup 1, drawn on
				// challengeRoot_butt[2] and [3]. Focus 2 is the back button,
				// challengeRoot_butt[1]. Right moves 0 to 1, left moves 1 to 0, down from either
				// goes to 2, and up from 2 returns to 0.
				challengeRoot_butt[1].guiTexture.color =g;
				challengeRoot_butt[2].guiTexture.color =g;
				challengeRoot_butt[3].guiTexture.color =g;
				challengeRoot_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				// Each focus branch handles its action and movement first, then paints the
				// highlight for the focus it entered with. After a move, the new highlight appears
				// on the next call.
				if(focus_index == 0){
					if(B == 5){
						// ChallengeCup chooses which cup GoChallenge opens. It is later used to
						// index ChallengePassed and the challenge list.
						ChallengeCup = 0;
						menu_sound.Play();
						ShowButts(challengeRoot_butt,false);
						focus_index = 0;
						GoChallenge();
					}else if(B == 6){
						menu_sound.Play();
						ShowButts(challengeRoot_butt,false);
						ShowButts(main_butt,true);
						// Leaving for the main screen rebuilds the showroom car that menu 0
						// destroyed on entry.
						InstanCar(carId);
						menu_id = 0;
						focus_index = 0;
					}
					if(B == 4){
						menu_sound.Play();
						focus_index = 1;
					}else if(B == 2){
						menu_sound.Play();
						focus_index = 2;
					}
					challengeRoot_butt[1].guiTexture.color =g;
					challengeRoot_butt[2].guiTexture.color =c;
					challengeRoot_butt[3].guiTexture.color =g;
					challengeRoot_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				}else if(focus_index == 1){
					// The inner if/else on Config.isLite is complete, so the following else-if
					// pairs with the B == 5 test. In the lite build, cup 1 opens the buy dialog
					// (menu 6) with buyback_id 20, so closing that dialog returns here.
					if(B == 5)if(Config.isLite){
						menu_sound.Play();
						ShowButts(buy_butt,true);
						focus_index = 0;
						buyback_id = 20;
						menu_id = 6;
					
					}else{
						ChallengeCup = 1;
						menu_sound.Play();
						ShowButts(challengeRoot_butt,false);
						focus_index = 0;
						GoChallenge();
					}else if(B==6){
						menu_sound.Play();
						ShowButts(challengeRoot_butt,false);
						ShowButts(main_butt,true);
						InstanCar(carId);
						menu_id = 0;
						focus_index = 0;
					}
					if(B == 3){
						menu_sound.Play ();
						focus_index = 0;
					}else if(B == 2){
						menu_sound.Play ();
						focus_index = 2;
					}
					
					challengeRoot_butt[1].guiTexture.color =g;
					challengeRoot_butt[2].guiTexture.color =g;
					challengeRoot_butt[3].guiTexture.color =c;
					challengeRoot_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				}else if(focus_index == 2){
					
					// On the back button, confirm and back behave the same.
					if(B == 5 || B==6){
						menu_sound.Play();
						ShowButts(challengeRoot_butt,false);
						ShowButts(main_butt,true);
						InstanCar(carId);
						menu_id = 0;
						focus_index = 0;
					}
					if(B == 1){
						menu_sound.Play();
						focus_index = 0;
					}
					challengeRoot_butt[1].guiTexture.color =c;
					challengeRoot_butt[2].guiTexture.color =g;
					challengeRoot_butt[3].guiTexture.color =g;
					challengeRoot_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				}
			
			
			
		}else if(menu_id  == 2){
			// Challenge levels (menu 2): focus 0 is the level chooser, whose arrows
			// challenge_butt[4] and [5] pulse together. Focus 1 is the back button
			// challenge_butt[1], and focus 2 is the start button challenge_butt[2].
			challenge_butt[1].guiTexture.color = g;
			challenge_butt[2].guiTexture.color = g;
			challenge_butt[4].guiTexture.color = g;
			challenge_butt[5].guiTexture.color = g;
			challenge_butt[1].transform.localScale =new Vector3 (.36f, 0.15f,1);
			challenge_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
			
			if(focus_index == 0){
				// A level is open only when ChallengeLevel is not above ChallengePassed for the
				// current cup. For example, with ChallengePassed[cup] = 3, levels 0 to 3 can start
				// and level 4 is refused. The inner if/else is complete, so the following else-if
				// belongs to the B == 5 test.
				if(B == 5) if(ChallengeLevel > ChallengePassed[ChallengeCup]){
					neg_sound.Play();
					// A refused level plays neg_sound and sets challenge_butt[8] to 0.18 by 0.29.
					// x is set first and then y, each keeping the current value of the other axes.
					challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
					challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				}else{
					menu_sound.Play();
					// Confirm on an open level only moves focus to start. The early return skips
					// the repaint below for this call.
					focus_index = 2;
					return;
				
				}else if(B == 6){
					menu_sound.Play();
					// Back destroys each level dot object in dot_arr, restores challenge_butt[0]
					// to challenge_menu[0] and returns to menu 20 focused on the current cup.
					for(i=0;i<dot_arr.Length;i++){
						Destroy(dot_arr[i].gameObject);
						
						
					}
					ShowButts(challenge_butt,false);
					ShowButts(challengeRoot_butt,true);
					((GUITexture)challenge_butt[0].GetComponent(typeof(GUITexture))).texture=challenge_menu[0];
					menu_id = 20;
					focus_index = ChallengeCup;
				}
				
				
				// Left and right step the chosen level through ChallengeLeft and ChallengeRight;
				// down jumps to start.
				if(B == 3){
					menu_sound.Play();
					ChallengeLeft();
				}else if(B == 4){
					menu_sound.Play();
					ChallengeRight();
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 2;
				}
				challenge_butt[1].guiTexture.color = g;
				challenge_butt[2].guiTexture.color = g;
				challenge_butt[4].guiTexture.color = c;
				challenge_butt[5].guiTexture.color = c;
				challenge_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				challenge_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
			}else if(focus_index == 1){
				// On the back button, confirm and back both return to menu 20 the same way as the
				// back input on the chooser.
				if(B == 5 || B== 6){
					menu_sound.Play();
					for(i=0;i<dot_arr.Length;i++){
						Destroy(dot_arr[i].gameObject);
						
						
					}
					ShowButts(challenge_butt,false);
					ShowButts(challengeRoot_butt,true);
					((GUITexture)challenge_butt[0].GetComponent(typeof(GUITexture))).texture=challenge_menu[0];
					menu_id = 20;
					focus_index = ChallengeCup;
				}
				
				// From back, right goes to start and up to the chooser.
				if(B == 4){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				challenge_butt[1].guiTexture.color = c;
				challenge_butt[2].guiTexture.color = g;
				challenge_butt[4].guiTexture.color = g;
				challenge_butt[5].guiTexture.color = g;
				challenge_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				challenge_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
			}else if(focus_index == 2){
				// Same lock test as on the chooser: a level above ChallengePassed for this cup is
				// refused with neg_sound and the enlarged challenge_butt[8].
				if(B == 5)if(ChallengeLevel>  ChallengePassed[ChallengeCup]){
					neg_sound.Play();
					challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
					challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				}else{
					menu_sound.Play();
					// Starting a level: the level data is applied with SetLevel, then the choices
					// are written to PlayerPrefs.
					SetLevel(challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel]);
					PlayerPrefs.SetInt("Replay",0);
					PlayerPrefs.SetInt("ChallengeLevel",ChallengeLevel);
					// Progress goes to a per-cup key: cup 0 writes ChallengePassed, cup 1 writes
					// ChallengePassedII. Any other cup value writes neither.
					if(ChallengeCup==0) PlayerPrefs.SetInt("ChallengePassed",ChallengePassed[0]);
					else if(ChallengeCup==1) PlayerPrefs.SetInt("ChallengePassedII",ChallengePassed[1]);
					PlayerPrefs.SetInt("ChallengeCup",ChallengeCup);
					// Screen names count from 1, so cup 0, level 2 logs Challenge_1_3.
					GoogleAnalytics.LogScreen("Challenge_"+(ChallengeCup+1)+"_"+(ChallengeLevel+1));
					Application.LoadLevel (2);
					// menu_id 100 has no branch in this method. Once the scene load is requested,
					// further presses only update the latch.
					menu_id = 100;
				
				}else if(B == 6){
					menu_sound.Play();
					for(i=0;i<dot_arr.Length;i++){
						Destroy(dot_arr[i].gameObject);
						
						
					}
					ShowButts(challenge_butt,false);
					ShowButts(challengeRoot_butt,true);
					((GUITexture)challenge_butt[0].GetComponent(typeof(GUITexture))).texture=challenge_menu[0];
					menu_id = 20;
					focus_index = ChallengeCup;
				}
				
				
				
				// From start, left goes to back and up to the chooser.
				if(B == 3){
					menu_sound.Play();
					focus_index = 1;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				challenge_butt[1].guiTexture.color = g;
				challenge_butt[2].guiTexture.color = c;
				challenge_butt[4].guiTexture.color = g;
				challenge_butt[5].guiTexture.color = g;
				challenge_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				challenge_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
			}
			
		}else if(menu_id == 11){
			// Car choice (menu 11): focus 0 is the car carousel (arrows car_butt[3] and [4]),
			// focus 1 the back button car_butt[1], and focus 2 the next button car_butt[2].
			// Confirm on a locked car plays neg_sound, sizes challenge_butt[8] to 0.18 by 0.29 and
			// opens the unlock popup as menu 14, which returns here. An unlocked car goes on to
			// GoTracks with focus 0. Each inner if/else is complete, so every trailing else binds
			// to the test one level out.
			if(focus_index == 0) if(B == 5) if(!isCarUnlocked(carId)){
				neg_sound.Play();
				challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
				challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				ShowButts(unlock_butt,true);
				menu_id = 14;
			}else{
				menu_sound.Play();
				GoTracks();
				focus_index = 0;
			}else if(B == 6){
				// Back to the main screen: the dot objects are destroyed rather than disabled, and
				// the camera is set to euler angles (3, 350, 0) with a 35 degree field of view.
				// Focus lands on main button 1.
				menu_sound.Play();
				ShowButts(car_butt,false);
				ShowButts(main_butt,true);
				for(i=0;i<dot_arr.Length;i++){
					Destroy(dot_arr[i].gameObject);
				}
				transform.localEulerAngles = new Vector3(3,350,0);
				transform.camera.fieldOfView=35;
				menu_id = 0;
				focus_index = 1;
				
				
			}else{
				
				
				// Changing car: the old model is destroyed before carId moves. The dot under the
				// old id gets dot_tex[0] and the new one dot_tex[1]. carId steps by one through
				// CircleIndex bounded by Cars.Length, then InstanCar builds the new model.
				if(B == 3){
					menu_sound.Play();
					Destroy(mycar.gameObject);
					((GUITexture)dot_arr[carId].GetComponent(typeof(GUITexture))).texture=dot_tex[0];
					carId=CircleIndex(carId-1 , Cars.Length);
					((GUITexture)dot_arr[carId].GetComponent(typeof(GUITexture))).texture=dot_tex[1];
					InstanCar(carId);
					// challenge_butt[8] is enabled while the shown car is locked and disabled
					// otherwise.
					if(!isCarUnlocked(carId)) ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled=true;
 					else ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled=false;

				}else if(B == 4){
					menu_sound.Play();
					Destroy(mycar.gameObject);
					((GUITexture)dot_arr[carId].GetComponent(typeof(GUITexture))).texture=dot_tex[0];
					carId=CircleIndex(carId+1 , Cars.Length);
					((GUITexture)dot_arr[carId].GetComponent(typeof(GUITexture))).texture=dot_tex[1];
					InstanCar(carId);
					 if(!isCarUnlocked(carId)) ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled=true;
 					else ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled=false;
					
				}else if(B == 2){
					// Down jumps from the carousel to the next button.
					menu_sound.Play();
					focus_index = 2;
				}
				car_butt[1].guiTexture.color = g;
				car_butt[2].guiTexture.color = g;
				car_butt[3].guiTexture.color =c;
				car_butt[4].guiTexture.color =c;
				car_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				car_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
				
			}else if(focus_index == 1) if(B == 5 || B == 6){
				// On the back button, confirm and back both return to the main screen exactly as
				// the back input does above.
				menu_sound.Play();
				ShowButts(car_butt,false);
				ShowButts(main_butt,true);
				for(i=0;i<dot_arr.Length;i++){
					Destroy(dot_arr[i].gameObject);
				}
				transform.localEulerAngles = new Vector3(3,350,0);
				transform.camera.fieldOfView=35;
				menu_id = 0;
				focus_index = 1;
			}else{
				// From back, right goes to next and up to the carousel.
				if(B == 4){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				car_butt[1].guiTexture.color = c;
				car_butt[2].guiTexture.color = g;
				car_butt[3].guiTexture.color =g;
				car_butt[4].guiTexture.color =g;
				car_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				car_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
			}else if(focus_index == 2)if(B == 5) if(!isCarUnlocked(carId)){
				// The next button repeats the carousel's confirm: the same lock check, popup and
				// GoTracks.
				neg_sound.Play();
				challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
				challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				ShowButts(unlock_butt,true);
				menu_id = 14;
			}else{
				menu_sound.Play();
				GoTracks();
				focus_index = 0;
			}else if(B == 6){
				menu_sound.Play();
				ShowButts(car_butt,false);
				ShowButts(main_butt,true);
				for(i=0;i<dot_arr.Length;i++){
					Destroy(dot_arr[i].gameObject);
				}
				transform.localEulerAngles = new Vector3(3,350,0);
			transform.camera.fieldOfView=35;
				menu_id = 0;
				focus_index = 1;
			}else{
				// From next, left goes to back and up to the carousel.
				if(B == 3){
					menu_sound.Play();
					focus_index = 1;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				car_butt[1].guiTexture.color = g;
				car_butt[2].guiTexture.color = c;
				car_butt[3].guiTexture.color =g;
				car_butt[4].guiTexture.color =g;
				car_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				car_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
			}
			
			
		}else if(menu_id == 12){
			// Track choice (menu 12): focus 0 is the track carousel (arrows track_butt[4] and
			// [5]), 1 the back button track_butt[1], 2 the start button track_butt[2], and 3 the
			// setup button track_butt[3]. A locked track_id blocks confirm on 0, 2 and 3 and shows
			// the unlock popup as menu 15. Back from any item calls GoBackCars with focus 0.
			if(focus_index == 0)if(B == 5) if(!isTrackUnlocked(track_id)){
				neg_sound.Play();
				challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
				challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				ShowButts(unlock_butt,true);
				menu_id = 15;
			}else{
				// On an unlocked track, confirm on the carousel only moves focus to start (2).
				menu_sound.Play();
				focus_index = 2;
			}else if(B == 6){
				menu_sound.Play();
				GoBackCars();
				focus_index = 0;
			}else{
				// Left and right change the track through TracksLeft and TracksRight; down goes to
				// setup (3).
				if(B == 3){
					menu_sound.Play();
					TracksLeft();
				}else if(B == 4){
					menu_sound.Play();
					TracksRight();
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 3;
				}
				track_butt[1].guiTexture.color = g;
				track_butt[2].guiTexture.color = g;
				track_butt[3].guiTexture.color = g;
				track_butt[4].guiTexture.color = c;
				track_butt[5].guiTexture.color = c;
				track_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				track_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
				track_butt[3].transform.localScale=new Vector3 (.36f,.15f,1);
			}else if(focus_index == 1) if(B == 5 || B == 6){
				menu_sound.Play();
				GoBackCars();
				focus_index = 0;
			}else{
				// From back, right goes to setup and up to the carousel.
				if(B == 4){
					menu_sound.Play();
					focus_index = 3;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				track_butt[1].guiTexture.color = c;
				track_butt[2].guiTexture.color = g;
				track_butt[3].guiTexture.color = g;
				track_butt[4].guiTexture.color = g;
				track_butt[5].guiTexture.color = g;
				track_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				track_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
				track_butt[3].transform.localScale=new Vector3 (.36f,.15f,1);
				
			}else if(focus_index == 2)if(B == 5) if(!isTrackUnlocked(track_id)){
				neg_sound.Play();
				challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
				challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				ShowButts(unlock_butt,true);
				menu_id = 15;
				
			}else{
				// Start on an unlocked track hands off to GoStartSingle, leaving focus_index as it
				// is.
				menu_sound.Play();
				GoStartSingle();
			}else if(B == 6){
				menu_sound.Play();
				GoBackCars();
				focus_index = 0;
			}else{
				// From start, left goes to setup and up to the carousel.
				if(B == 3){
					menu_sound.Play();
					focus_index = 3;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				track_butt[1].guiTexture.color = g;
				track_butt[2].guiTexture.color = c;
				track_butt[3].guiTexture.color = g;
				track_butt[4].guiTexture.color = g;
				track_butt[5].guiTexture.color = g;
				track_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				track_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
				track_butt[3].transform.localScale=new Vector3 (.36f,.15f,1);
			}else if(focus_index == 3) if(B == 5)if(!isTrackUnlocked(track_id)){
				neg_sound.Play();
				challenge_butt[8].localScale = new Vector3 (0.18f,challenge_butt[8].localScale.y,challenge_butt[8].localScale.z);
				challenge_butt[8].localScale = new Vector3 (challenge_butt[8].localScale.x,0.29f,challenge_butt[8].localScale.z);
				ShowButts(unlock_butt,true);
				menu_id = 15;
			}else{
				// Entering setup (menu 13) disables each dot's GUITexture instead of destroying
				// it, so leaving setup can enable them again.
				menu_sound.Play();
				ShowButts(track_butt,false);
				ShowButts(setup_butt,true);
				for(i=0;i<dot_arr.Length;i++){
					((GUITexture)dot_arr[i].GetComponent(typeof(GUITexture))).enabled = false;
				}
				menu_id = 13;
				focus_index = 0;
				
			}else if(B == 6){
				menu_sound.Play();
				GoBackCars();
				focus_index = 0;
			}else{
				// Setup sits between back and start: left goes to 1, right to 2, and up to the
				// carousel.
				if(B == 3){
					menu_sound.Play();
					focus_index = 1;
				}else if(B == 4){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}
				track_butt[1].guiTexture.color = g;
				track_butt[2].guiTexture.color = g;
				track_butt[3].guiTexture.color = c;
				track_butt[4].guiTexture.color = g;
				track_butt[5].guiTexture.color = g;
				track_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
				track_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
				track_butt[3].transform.localScale=new Vector3 (.396f,.165f,1);
			}
		
		}else if(menu_id == 13){
			// Race setup (menu 13): focus 0 to 3 are value rows highlighted through
			// setup_butt[focus + 7]. Focus 4 is the back button setup_butt[1] and focus 5 the
			// start button setup_butt[2]. Every row and both buttons are reset to g first.
			setup_butt[1].guiTexture.color = g;
			setup_butt[2].guiTexture.color = g;
			setup_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
			setup_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
			for(i=7;i<11;i++){
				setup_butt[i].guiTexture.color = g;
			}
			
				
				// Back restores the track screen: the dots are enabled again, track_butt[7] text
				// is set to GameLaps, the lock mark is refreshed for track_id, and focus goes to
				// setup (3).
				if(B == 6){
					menu_sound.Play();
					ShowButts(setup_butt,false);
					ShowButts(track_butt,true);
					for(i=0;i<dot_arr.Length;i++){
						((GUITexture)dot_arr[i].GetComponent(typeof(GUITexture))).enabled = true;
					}
					((GUIText)track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
					if(!isTrackUnlocked(track_id)) ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
 					else ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
					menu_id = 12;
					focus_index = 3;
				}else{
					// Rows handle vertical movement before the value edit below reads focus_index.
					// A row reached in this call is painted but not edited, because edits use only
					// B 3 and 4.
					if(focus_index >= 0 && focus_index <= 3){
						setup_butt[focus_index+7].guiTexture.color = c;
						// Confirm on any row jumps straight to start (5) and returns before any
						// edit.
						if(B == 5){
					
							menu_sound.Play();
							focus_index = 5;
							return ;
						}
						if(B == 1){
							menu_sound.Play();
							focus_index--;
						}else if(B == 2){
							menu_sound.Play();
							focus_index++;
						}
						if(focus_index < 0) focus_index = 0;
						// Down from the last row (3) gives 4, which is moved on to 5. Vertical
						// moves therefore skip the back button, which is reached only by left from
						// start. Up from row 0 stays at 0.
						if(focus_index == 4) focus_index = 5;
						
					}
					if(focus_index == 0){
						// Laps run from 1 to 100 and are shown in setup_busetup_butt[3]. For
						// example, 1 with left gives 0, which is clamped back to 1.
						if(B == 3){
							menu_sound.Play();
							GameLaps--;
							if(GameLaps <1) GameLaps =1;
							((GUIText)setup_butt[3].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
						}else if(B == 4){
							menu_sound.Play();
							GameLaps++;
							if(GameLaps > 100) GameLaps =100;
						((GUIText)setup_butt[3].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
						}
					}else if(focus_index == 1){
						// SpeedP runs from 0 to 3 and picks the setup_speed texture for
						// setup_butt[5].
						if(B == 3){
							menu_sound.Play();
							SpeedP--;
							if(SpeedP <0) SpeedP = 0;
							((GUITexture)setup_butt[5].GetComponent(typeof(GUITexture))).texture = setup_speed[SpeedP];
						}else if(B == 4){
							menu_sound.Play();
							SpeedP++;
							if(SpeedP >3) SpeedP = 3;
							((GUITexture)setup_butt[5].GetComponent(typeof(GUITexture))).texture = setup_speed[SpeedP];
						}
					}else if(focus_index == 2){
						// CarCount runs from 1 to 4 but is shown minus one in setup_butt[4], so 4
						// reads as 3.
						if(B == 3){
							menu_sound.Play();
							CarCount--;
							if(CarCount <1) CarCount = 1;
							((GUIText)setup_butt[4].GetComponent(typeof(GUIText))).text = (CarCount-1).ToString();
						}else if(B == 4){
							menu_sound.Play();
							CarCount++;
							if(CarCount >4) CarCount = 4;
							((GUIText)setup_butt[4].GetComponent(typeof(GUIText))).text = (CarCount-1).ToString();
						}
					
					}else if(focus_index == 3){
						// SpeedAI shares the setup_speed textures with SpeedP but stops at 2
						// instead of 3.
						if(B == 3){
							menu_sound.Play();
							SpeedAI--;
							if(SpeedAI <0)SpeedAI = 0;
							((GUITexture)setup_butt[6].GetComponent(typeof(GUITexture))).texture = setup_speed[SpeedAI];
						}else if(B == 4){
							menu_sound.Play();
							SpeedAI++;
							if(SpeedAI >2)SpeedAI = 2;
							((GUITexture)setup_butt[6].GetComponent(typeof(GUITexture))).texture = setup_speed[SpeedAI];
						}
					}else if(focus_index == 4){
				
						// Confirm on back leaves setup exactly as the back input does above.
						if(B == 5){
							menu_sound.Play();
							ShowButts(setup_butt,false);
							ShowButts(track_butt,true);
							for(i=0;i<dot_arr.Length;i++){
								((GUITexture)dot_arr[i].GetComponent(typeof(GUITexture))).enabled = true;
							}
							((GUIText)track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
							if(!isTrackUnlocked(track_id)) ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
							else ((GUITexture)challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
							menu_id = 12;
							focus_index = 3;
						}else{
							// From back, right goes to start and up to the last row.
							if(B == 4){
								menu_sound.Play();
								focus_index = 5;
							}else if(B == 1){
								menu_sound.Play();
								focus_index = 3;
							}
							setup_butt[1].guiTexture.color = c;
							setup_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
						}
						
						
					}else if(focus_index == 5){
						// Start hands off to GoStartSingle; left goes to back and up to the last
						// row.
						if(B == 5){
							menu_sound.Play();
							GoStartSingle();
						}else{
							if(B == 3){
								menu_sound.Play();
								focus_index = 4;
							}else if(B == 1){
								menu_sound.Play();
								focus_index = 3;
							}
							setup_butt[2].guiTexture.color =c;
								setup_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
						}
					}
					
					
					
					
				}
			
			
		}else if(menu_id == 14){
			// Unlock popups: menu 14 comes from car choice and menu 15 from track choice. Confirm
			// or back hides unlock_butt and resumes the screen underneath with its focus
			// unchanged. Otherwise only the single button unlock_butt[1] is highlighted.
			if(B == 5 || B == 6){
				menu_sound.Play();
				ShowButts(unlock_butt,false);
				
				menu_id = 11;
			}else{
				unlock_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				unlock_butt[1].guiTexture.color = c;
			}
			
			
		}else if(menu_id == 15){
			if(B == 5 || B == 6){
				menu_sound.Play();
				ShowButts(unlock_butt,false);
				
				menu_id = 12;
			}else{
				unlock_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				unlock_butt[1].guiTexture.color = c;
			}
		}else if(menu_id == 29){
			// Menus 29 and 30 close the unlockcar_butt or unlocktrk_butt popup and enable
			// challenge_butt 1, 2, 4 and 5 again. They then set menu_id 28, which has no branch in
			// this method.
			if(B == 5 || B == 6){
				menu_sound.Play();
				ShowButts(unlockcar_butt,false);
				((GUITexture)challenge_butt[1].GetComponent(typeof(GUITexture))).enabled = true;
				((GUITexture)challenge_butt[2].GetComponent(typeof(GUITexture))).enabled = true;
				((GUITexture)challenge_butt[4].GetComponent(typeof(GUITexture))).enabled = true;
				((GUITexture)challenge_butt[5].GetComponent(typeof(GUITexture))).enabled = true;
				menu_id = 28;
			}else{
				unlockcar_butt[1].transform.localScale= new Vector3(.396f,.165f,1);
				unlockcar_butt[1].guiTexture.color = c;
				}

			
		}else if(menu_id == 30){
			if(B == 5 || B == 6){
				menu_sound.Play();
				ShowButts(unlocktrk_butt,false);
				((GUITexture)challenge_butt[1].GetComponent(typeof(GUITexture))).enabled = true;
				((GUITexture)challenge_butt[2].GetComponent(typeof(GUITexture))).enabled = true;
				((GUITexture)challenge_butt[4].GetComponent(typeof(GUITexture))).enabled = true;
				((GUITexture)challenge_butt[5].GetComponent(typeof(GUITexture))).enabled = true;
				menu_id = 28;
			}else{
				unlocktrk_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
				unlocktrk_butt[1].guiTexture.color = c;
			}
		}else if(menu_id == 41){
			// Rate dialog (menu 41): focus 1 opens Config.rate_link, and focus 2 or back closes
			// it; both go to menu 28. Left/right move focus, clamped to 1 and 2.
			if(B == 5 && focus_index == 2 ||  B == 6){
				menu_sound.Play();
				ShowButts(rate_butt,false);
				
				menu_id = 28;
			}else if(B == 5 && focus_index == 1){
				
				menu_sound.Play();
				ShowButts(rate_butt,false);
				Application.OpenURL(Config.rate_link);
				menu_id = 28;
			}else{
				if(B == 3){
					focus_index--;
					menu_sound.Play ();
				}else if(B == 4){
					focus_index++;
					menu_sound.Play ();
				}
				if(focus_index<1){
					focus_index =1;
				}
				if(focus_index>2){
					focus_index=2;
				}
				
				if(focus_index == 1){
					rate_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
					rate_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
					rate_butt[1].guiTexture.color =c;
					rate_butt[2].guiTexture.color =h;
				}else if(focus_index == 2){
					rate_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
					rate_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
					rate_butt[1].guiTexture.color =h;
					rate_butt[2].guiTexture.color =c;
				}
			}
		}else if(menu_id == 31){
			// Options page A (menu 31): row 0 is the page tab, 1 the control mode, 2 the back
			// button options_buttA[1], 3 the ControlAuto box options_buttA[7], and 4 the
			// ControlHide box options_buttA[8]. When Config.Store is 5, movement never leads to
			// row 1 or 4, and options_buttA[8] keeps its size.
			options_buttA[0].guiTexture.color=g;
			options_buttA[1].guiTexture.color=g;
			options_buttA[3].guiTexture.color=g;
			options_buttA[4].guiTexture.color=g;
			options_buttA[7].guiTexture.color=g;
			options_buttA[8].guiTexture.color=g;
			options_buttA[9].guiTexture.color=g;
			options_buttA[10].guiTexture.color=g;
			options_buttA[1].transform.localScale=new Vector3 (.36f,.15f,1);
			options_buttA[7].transform.localScale=new Vector3 (.09f,.15f,1);
			if(Config.Store != 5)options_buttA[8].transform.localScale=new Vector3 (.09f,.15f,1);
			
			// Back from any options page swaps the page out for the main screen, rebuilds the car
			// with InstanCar, calls SaveOptions and lands on main button 2, the one that calls
			// GoOptions.
			if(B == 6){
				menu_sound.Play();
				ShowButts(options_buttA,false);
				ShowButts(main_butt,true);
				InstanCar(carId);
				SaveOptions();
				menu_id = 0;
				focus_index = 2;
			}else if(focus_index == 0){
				options_buttA[0].guiTexture.color=c;
				// The tab cycles pages A, B, C: left from A goes to C (menu 33) and right goes to
				// B (menu 32). Before the switch, option_menu index 0, 1 or 2, matching page A, B
				// or C, is written to the outgoing page's [0] texture.
				if(B == 3){
					menu_sound.Play();
	
					((GUITexture)options_buttA[0].GetComponent(typeof(GUITexture))).texture=option_menu[2];
					ShowButts(options_buttA,false);
					ShowButts(options_buttC,true);
					menu_id = 33;
				}else if(B == 4){
					menu_sound.Play();
					
					((GUITexture)options_buttA[0].GetComponent(typeof(GUITexture))).texture=option_menu[1];
					ShowButts(options_buttA,false);
					ShowButts(options_buttB,true);
					menu_id = 32;
				}else if(B == 2 || B == 5){
					menu_sound.Play();
					if(Config.Store == 5) focus_index = 3;
					else focus_index = 1;
				}
			}else if(focus_index == 1){
				options_buttA[3].guiTexture.color=c;
				options_buttA[4].guiTexture.color=c;
				
				// ControlMode steps through CircleIndex bounded by control_length, and
				// control_menu and control_tex are indexed by the new value. The ControlAuto box
				// shows check_tex[1] when ControlMode is 1; otherwise it shows the stored
				// ControlAuto value, used directly as an index (0 or 1).
				if(B == 3){
					menu_sound.Play();
					ControlMode=CircleIndex (ControlMode-1,control_length);
					((GUITexture)options_buttA[5].GetComponent(typeof(GUITexture))).texture=control_menu[ControlMode];
					((GUITexture)options_buttA[6].GetComponent(typeof(GUITexture))).texture=control_tex[ControlMode];
					if(ControlMode == 1) ((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[1];
					else ((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[ControlAuto];
					
					
				}else if(B == 4){
					menu_sound.Play();
					ControlMode=CircleIndex (ControlMode+1,control_length);
					((GUITexture)options_buttA[5].GetComponent(typeof(GUITexture))).texture=control_menu[ControlMode];
					((GUITexture)options_buttA[6].GetComponent(typeof(GUITexture))).texture=control_tex[ControlMode];
					if(ControlMode == 1) ((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[1];
					else ((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[ControlAuto];
					
					
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 3;
				}else if(B == 5){
					// Confirm on the mode row opens a sub-screen for mode 4 (gamepad buttons, menu
					// 34) and mode 0 (tilt sensitivity, menu 36). Any other mode just moves focus
					// to back.
					if(ControlMode == 4){ 
						menu_sound.Play();
						ShowButts(options_buttA,false);
						ShowButts(gamepad_butt,true);
						menu_id = 34;
						focus_index = 1;
					}else if(ControlMode == 0){
						menu_sound.Play();
						// Knob x = track x - 0.26 + sensitivity * 0.52. A sensitivity of 0 sits
						// 0.26 left of tilt_butt[1], 1 sits 0.26 right, and 0.5 sits at its
						// centre.
						tilt_butt[2].position = new Vector3(tilt_butt[1].position.x - .26f+Control_tiltSen*.52f,tilt_butt[2].position.y,tilt_butt[2].position.z);
						ShowButts(options_buttA,false);
						ShowButts(tilt_butt,true);
						menu_id = 36;
						focus_index = 0;
					
					}
					else{
						menu_sound.Play();
						focus_index = 2;
					}
				}
				
				
				
				
				
			}else if(focus_index == 3){
				options_buttA[7].guiTexture.color =c;
				options_buttA[9].guiTexture.color =c;
				options_buttA[7].transform.localScale=new Vector3 (.099f,.165f,1);
				
				if(B == 1){
					menu_sound.Play();
					if(Config.Store == 5) focus_index = 0;
					else focus_index = 1;
				}else if(B == 3){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 4){
					if(Config.Store != 5){
					menu_sound.Play();
					focus_index = 4;
					}
				}else if(B == 5){
					menu_sound.Play();
					// Confirm toggles ControlAuto between 0 and 1 and swaps the check texture.
					// With ControlMode 1 the box is drawn checked whatever the stored value.
					if(ControlAuto != 0){
						ControlAuto  = 0;
						((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[0];
					
					}else{
						ControlAuto  = 1;
						((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[1];
					}
					if(ControlMode == 1) ((GUITexture)options_buttA[7].GetComponent(typeof(GUITexture))).texture=check_tex[1];
				}
				
				
				
				
				
				
				
			}else if(focus_index == 4){
				options_buttA[8].guiTexture.color =c;
				options_buttA[10].guiTexture.color =c;
				options_buttA[8].transform.localScale=new Vector3 (.099f,.165f,1);
				if(B == 1){
					menu_sound.Play();
					focus_index = 1;
				}else if(B == 3){
					menu_sound.Play();
					focus_index = 3;
				}else if(B == 5){
					menu_sound.Play();
					// Confirm toggles ControlHide between 0 and 1, mirrored by check_tex.
					if(ControlHide != 0){
						ControlHide  = 0;
						((GUITexture)options_buttA[8].GetComponent(typeof(GUITexture))).texture=check_tex[0];
					
					}else{
						ControlHide  = 1;
						((GUITexture)options_buttA[8].GetComponent(typeof(GUITexture))).texture=check_tex[1];
					}
				}
			}else if(focus_index == 2){
				options_buttA[1].guiTexture.color =c;
				options_buttA[1].transform.localScale=new Vector3 (.396f,.165f,1);
				// Back button of page A: up returns to the mode row, or to the tab when
				// Config.Store is 5. Right goes to the ControlAuto box, and confirm saves and
				// leaves like the back input.
				if(B == 1){
					menu_sound.Play();
					if(Config.Store == 5) focus_index = 0;
					else focus_index = 1;
				}else if(B == 4){
					menu_sound.Play();
					focus_index = 3;
				}else if(B == 5){
					menu_sound.Play();
					ShowButts(options_buttA,false);
					ShowButts(main_butt,true);
					InstanCar(carId);
					SaveOptions();
					menu_id = 0;
					focus_index = 2;
				}else{
					
					
				}
             

			}
		}else if(menu_id == 32){
			// Options page B (menu 32): row 0 is the tab, row 1 CameraMode, and row 2 the back
			// button options_buttB[1].
			options_buttB[0].guiTexture.color=g;
			options_buttB[1].guiTexture.color=g;
			options_buttB[3].guiTexture.color=g;
			options_buttB[4].guiTexture.color=g;
			options_buttB[1].transform.localScale=new Vector3 (.36f,.15f,1);
			if(B == 6){
				menu_sound.Play();
				ShowButts(options_buttB,false);
				ShowButts(main_butt,true);
				InstanCar(carId);
				SaveOptions();
				menu_id = 0;
				focus_index = 2;
			}else if(focus_index == 0){
				options_buttB[0].guiTexture.color=c;
				// Left from B goes to A and right goes to C.
				if(B == 3){
					menu_sound.Play();
					((GUITexture)options_buttB[0].GetComponent(typeof(GUITexture))).texture=option_menu[0];
					ShowButts(options_buttB,false);
					ShowButts(options_buttA,true);
					menu_id = 31;
				}else if(B == 4){
					menu_sound.Play();
					
					((GUITexture)options_buttB[0].GetComponent(typeof(GUITexture))).texture=option_menu[2];
					ShowButts(options_buttB,false);
					ShowButts(options_buttC,true);
					menu_id = 33;
				}else if(B == 2 || B == 5){
					menu_sound.Play();
					focus_index = 1;
				}

			}else if(focus_index == 1){
				options_buttB[3].guiTexture.color=c;
				options_buttB[4].guiTexture.color=c;
				
				if(B == 3){
					menu_sound.Play();
					// CameraMode steps through CircleIndex bounded by camera_menu.Length and picks
					// the camera_menu and camera_tex textures. Down or confirm moves to back.
					CameraMode=CircleIndex (CameraMode-1,camera_menu.Length);
					((GUITexture)options_buttB[2].GetComponent(typeof(GUITexture))).texture=camera_menu[CameraMode];
					((GUITexture)options_buttB[5].GetComponent(typeof(GUITexture))).texture=camera_tex[CameraMode];
				}else if(B == 4){
					menu_sound.Play();
					CameraMode=CircleIndex (CameraMode+1,camera_menu.Length);
					((GUITexture)options_buttB[2].GetComponent(typeof(GUITexture))).texture=camera_menu[CameraMode];
					((GUITexture)options_buttB[5].GetComponent(typeof(GUITexture))).texture=camera_tex[CameraMode];
				}
				else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}else if(B == 2 || B == 5){
					menu_sound.Play();
					focus_index =2;
				}

			}else if(focus_index == 2){
				options_buttB[1].guiTexture.color =c;
				options_buttB[1].transform.localScale=new Vector3 (.396f,.165f,1);
				if(B == 1){
					menu_sound.Play();
					focus_index = 1;
				}else if(B == 5){
					menu_sound.Play();
					ShowButts(options_buttB,false);
					ShowButts(main_butt,true);
					InstanCar(carId);
					SaveOptions();
					menu_id = 0;
					focus_index = 2;
				}else{
					
				}

			}
		
		
		}else if(menu_id == 33){
			// Options page C (menu 33): row 0 is the tab, 3 effects volume, 4 music volume, 5 the
			// IGM box, 6 the RPM box, and 2 the back button. Down from 6 and up or right from back
			// move between 6 and 2.
			options_buttC[0].guiTexture.color=g;
			options_buttC[1].guiTexture.color=g;
			options_buttC[3].guiTexture.color=g;
			options_buttC[4].guiTexture.color=g;
			options_buttC[5].guiTexture.color=g;
			options_buttC[6].guiTexture.color=g;
			options_buttC[7].guiTexture.color=g;
			options_buttC[9].guiTexture.color=g;
			options_buttC[1].transform.localScale=new Vector3 (.36f,.15f,1);
			options_buttC[3].transform.localScale=new Vector3 (.045f,.15f,1);
			options_buttC[4].transform.localScale=new Vector3 (.045f,.15f,1);
			options_buttC[5].transform.localScale=new Vector3 (.09f,.15f,1);
			options_buttC[6].transform.localScale=new Vector3 (.09f,.15f,1);
			
			if(B == 6){
				menu_sound.Play();
				ShowButts(options_buttC,false);
				ShowButts(main_butt,true);
				InstanCar(carId);
				SaveOptions();
				menu_id = 0;
				focus_index = 2;
			}else if(focus_index == 0){
				options_buttC[0].guiTexture.color=c;
				// Left from C goes to B and right goes to A.
				if(B == 3){
					menu_sound.Play();
					((GUITexture)options_buttC[0].GetComponent(typeof(GUITexture))).texture=option_menu[1];
					ShowButts(options_buttC,false);
					ShowButts(options_buttB,true);
					menu_id = 32;
				}else if(B == 4){
					menu_sound.Play();
					
					((GUITexture)options_buttC[0].GetComponent(typeof(GUITexture))).texture=option_menu[0];
					ShowButts(options_buttC,false);
					ShowButts(options_buttA,true);
					menu_id = 31;
				}else if(B == 2 || B == 5){
					menu_sound.Play();
					focus_index = 3;
				}
				
			}else if(focus_index == 3){
				options_buttC[3].guiTexture.color=c;
				options_buttC[3].transform.localScale=new Vector3 (.0495f,.165f,1);
				if(B == 3){
					// Effects volume moves in steps of 0.05, clamped to 0..1, so 20 presses cross
					// the range. No click plays on these steps. The new level goes straight to
					// menu_sound, neg_sound and stamp_sound, and the knob uses the same 0.52-wide
					// formula as the tilt slider, relative to options_buttC[2].
					volume_sfx-=.05f;
					if(volume_sfx <0) volume_sfx=0;
					options_buttC[3].position = new Vector3(options_buttC[2].position.x - .26f+volume_sfx*.52f,options_buttC[3].position.y,options_buttC[3].position.z);
					menu_sound.volume=volume_sfx;
					neg_sound.volume=volume_sfx;
					stamp_sound.volume=volume_sfx;
				}else if(B == 4){
					volume_sfx+=.05f;
					if(volume_sfx >1) volume_sfx=1;
					options_buttC[3].position = new Vector3(options_buttC[2].position.x - .26f+volume_sfx*.52f,options_buttC[3].position.y,options_buttC[3].position.z);
					menu_sound.volume=volume_sfx;
					neg_sound.volume=volume_sfx;
					stamp_sound.volume=volume_sfx;
					
					
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 0;
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 4;
				}else if(B == 5){
					menu_sound.Play();
					focus_index = 2;
				}
				
			}else if(focus_index == 4){
				options_buttC[4].guiTexture.color=c;
				options_buttC[4].transform.localScale=new Vector3 (.0495f,.165f,1);
				if(B == 3){
					// Music volume works the same way but sets only menu_music.
					volume_music-=.05f;
					if(volume_music <0) volume_music=0;
					options_buttC[4].position = new Vector3(options_buttC[2].position.x - .26f+volume_music*.52f,options_buttC[4].position.y,options_buttC[4].position.z);
					menu_music.volume=volume_music;
				}else if(B == 4){
					volume_music+=.05f;
					if(volume_music >1) volume_music=1;
					options_buttC[4].position = new Vector3(options_buttC[2].position.x - .26f+volume_music*.52f,options_buttC[4].position.y,options_buttC[4].position.z);
					menu_music.volume=volume_music;
				}else if(B == 1){
					menu_sound.Play();
					focus_index = 3;
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 5;
				}else if(B == 5){
					menu_sound.Play();
					focus_index = 2;
				}
				
				
			}else if(focus_index == 5){
				options_buttC[5].guiTexture.color =c;
				options_buttC[7].guiTexture.color =c;
				options_buttC[5].transform.localScale=new Vector3 (.099f,.165f,1);
				
				if(B == 1){
					menu_sound.Play();
					focus_index = 4;
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 6;
				}else if(B == 3){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 5){
					menu_sound.Play();
					// IGM and RPM are 0/1 flags toggled by confirm, each mirrored by check_tex.
					if(IGM != 0){
						IGM  = 0;
						((GUITexture)options_buttC[5].GetComponent(typeof(GUITexture))).texture=check_tex[0];
					
					}else{
						IGM  = 1;
						((GUITexture)options_buttC[5].GetComponent(typeof(GUITexture))).texture=check_tex[1];
					}
				}
				
			}else if(focus_index == 6){
				options_buttC[6].guiTexture.color =c;
				options_buttC[9].guiTexture.color =c;
				options_buttC[6].transform.localScale=new Vector3 (.099f,.165f,1);
				if(B == 1){
					menu_sound.Play();
					focus_index = 5;
				}else if(B == 2){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 3){
					menu_sound.Play();
					focus_index = 2;
				}else if(B == 5){
					menu_sound.Play();
					if(RPM != 0){
						RPM  = 0;
						((GUITexture)options_buttC[6].GetComponent(typeof(GUITexture))).texture=check_tex[0];
					
					}else{
						RPM  = 1;
						((GUITexture)options_buttC[6].GetComponent(typeof(GUITexture))).texture=check_tex[1];
					}
				}
				
			}else if(focus_index == 2){
				options_buttC[1].guiTexture.color =c;
				options_buttC[1].transform.localScale=new Vector3 (.396f,.165f,1);
				// Up or right from back goes to the RPM box; confirm saves and leaves like the
				// back input.
				if(B == 1||B == 4){
					menu_sound.Play();
					focus_index = 6;
				}else if(B == 5){
					menu_sound.Play();
					ShowButts(options_buttC,false);
					ShowButts(main_butt,true);
					InstanCar(carId);
					SaveOptions();
					menu_id = 0;
					focus_index = 2;
				}else{
					
				}

			}
		}else if(menu_id == 34){
			// Gamepad set-up (menu 34): focus 0 is the back button, 1 to 4 a left column and 5 to
			// 7 a right column of gamepad_butt. Up stops at the top of each column (1 and 5); down
			// from the bottom (4 or 7) goes to back, and up from back goes to 4. Left subtracts 4
			// in the right column and right adds 4 in rows 1 to 3, so 6 with left gives 2 and 4
			// has no right neighbour.
			for(i=0;i<8;i++){
				gamepad_butt[i].guiTexture.color =g;
				gamepad_butt[i].transform.localScale=new Vector3 (.36f,.15f,1);
			}
			if(B == 6){
				menu_sound.Play();
				ShowButts(gamepad_butt,false);
				ShowButts(options_buttA,true);
				menu_id = 31;
				focus_index = 1;
			}else if(focus_index == 0){
				gamepad_butt[0].guiTexture.color =c;
				gamepad_butt[0].transform.localScale=new Vector3 (.396f,.165f,1);
				if(B == 1 ){
					menu_sound.Play();
					focus_index = 4;
				}else if(B == 5){ 
					menu_sound.Play();
					ShowButts(gamepad_butt,false);
					ShowButts(options_buttA,true);
					menu_id = 31;
					focus_index = 1;
				}else{
					
				}
			}else if(focus_index >= 1 && focus_index <= 7){
				gamepad_butt[focus_index].guiTexture.color =c;
				gamepad_butt[focus_index].transform.localScale=new Vector3 (.396f,.165f,1);
				if(B == 1 ){
					// Every direction press plays the click, even when focus does not move.
					if(focus_index == 1||focus_index == 5) menu_sound.Play();
					else {
					menu_sound.Play();
					focus_index --;
					}
				}else if(B == 2){ 
					if(focus_index == 4||focus_index == 7) {
					menu_sound.Play();
					focus_index = 0;
					}else{
						menu_sound.Play();
						focus_index ++;
					}
				}else if(B == 3){ 
					if(focus_index >= 5 && focus_index <= 7){
						menu_sound.Play();
						focus_index -= 4;
					}else menu_sound.Play();
					
				}else if(B == 4){ 
					if(focus_index >= 1 && focus_index <= 3){
						menu_sound.Play();
						focus_index += 4;
					}else menu_sound.Play();
					
				}else if(B == 5){
				
						// Confirm records the entry in Control_index, calls GetInit and enters
						// menu 35, which has no branch here. Clearing dpad_pressed re-arms the
						// latch at once.
						menu_sound.Play();
						ShowButts(gamepadset_butt,true);
						GetInit();
						Control_index = focus_index;
						B = 0;
						dpad_pressed=false;
						menu_id = 35;
				}else{
					
				}
			}
		}else if(menu_id == 36){
			// Tilt sensitivity (menu 36): focus 0 is the slider knob tilt_butt[2] and focus 1 the
			// back button tilt_butt[0]. Back, or confirm on the button, returns to options page A
			// on the mode row.
			tilt_butt[0].guiTexture.color=g;
			tilt_butt[2].guiTexture.color =g;
			tilt_butt[0].transform.localScale=new Vector3 (.36f,.15f,1);
			tilt_butt[2].transform.localScale=new Vector3 (.045f,.15f,1);
			if(B == 6){
				menu_sound.Play();
				ShowButts(tilt_butt,false);
				ShowButts(options_buttA,true);
				menu_id = 31;
				focus_index = 1;
			}else if(focus_index == 0){
				tilt_butt[2].guiTexture.color =c;
				tilt_butt[2].transform.localScale=new Vector3 (.0495f,.165f,1);
				// Sensitivity steps by 0.05 within 0..1 without a click. Down or confirm moves to
				// the button.
				if(B == 3){
					Control_tiltSen-=.05f;
					if(Control_tiltSen <0) Control_tiltSen=0;
					tilt_butt[2].position = new Vector3(tilt_butt[1].position.x - .26f+Control_tiltSen*.52f,tilt_butt[2].position.y,tilt_butt[2].position.z);
				}else if(B == 4){
					Control_tiltSen+=.05f;
					if(Control_tiltSen >1) Control_tiltSen=1;
					tilt_butt[2].position = new Vector3(tilt_butt[1].position.x - .26f+Control_tiltSen*.52f,tilt_butt[2].position.y,tilt_butt[2].position.z);

				}else if(B == 2){
					menu_sound.Play();
					focus_index = 1;
				}else if(B==5){
					menu_sound.Play();
					focus_index = 1;
				}
			}else if(focus_index == 1){
				tilt_butt[0].guiTexture.color =c;
				tilt_butt[0].transform.localScale=new Vector3 (.396f,.165f,1);
				if(B == 1 || B ==4){
					menu_sound.Play();
					focus_index = 0;
				}else if(B == 5){
					menu_sound.Play();
					ShowButts(tilt_butt,false);
					ShowButts(options_buttA,true);
					menu_id = 31;
					focus_index = 1;
				}else{
					
				}
			}
		}else if(menu_id == 4){
			// Quit dialog (menu 4): confirm on focus 1 calls Application.Quit, and focus 2 or back
			// closes to main focus 0. Left/right move between the two, clamped to 1 and 2, and the
			// unfocused one is drawn in h.
			if(B == 5 && focus_index == 2 || B == 6){
				menu_sound.Play();
				ShowButts(quit_butt,false);
				
				menu_id = 0;
				focus_index = 0;
			}else{
				if(B == 5 && focus_index == 1){
					menu_sound.Play();
					Application.Quit();
				}
				if(B == 3){
					focus_index--;
					menu_sound.Play ();
				}else if(B == 4){
					focus_index++;
					menu_sound.Play ();
				}
				if(focus_index<1){
					focus_index =1;
				}
				if(focus_index>2){
					focus_index=2;
				}
				
				if(focus_index == 1){
					quit_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
					quit_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
					quit_butt[1].guiTexture.color =c;
					quit_butt[2].guiTexture.color =h;
				}else if(focus_index == 2){
					quit_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
					quit_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
					quit_butt[1].guiTexture.color =h;
					quit_butt[2].guiTexture.color =c;
				}
			}
		}else if(menu_id == 5){
			// Confirm or back closes credits, puts credits_butt[1] back at y = -0.8 and shows the
			// main screen with focus unchanged.
			if(B == 5 || B == 6){
				menu_sound.Play();
				ShowButts(credits_butt,false);
				credits_butt[1].position = new Vector3(credits_butt[1].position.x,-.8f,credits_butt[1].position.z);
				ShowButts(main_butt,true);
				menu_id = 0;
			}else{
				credits_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
				credits_butt[2].guiTexture.color =c;
			}
			
		}else if(menu_id == 6){
			// Buy dialog (menu 6): focus 1 opens Config.buy_link and stays open. Focus 2 or back
			// closes it, returning to buyback_id with focus set to ChallengeCup. That fits menu
			// 20, the only buyback_id set in this method.
			if(B == 5 && focus_index == 2 || B == 6){
				menu_sound.Play();
				ShowButts(buy_butt,false);
				
				menu_id = buyback_id;
				focus_index = ChallengeCup;
			}else{
				if(B == 5 && focus_index == 1){
					menu_sound.Play();
					Application.OpenURL(Config.buy_link);
				}
				if(B == 3){
					focus_index--;
					menu_sound.Play ();
				}else if(B == 4){
					focus_index++;
					menu_sound.Play ();
				}
				if(focus_index<1){
					focus_index =1;
				}
				if(focus_index>2){
					focus_index=2;
				}
				
				if(focus_index == 1){
					buy_butt[1].transform.localScale=new Vector3 (.396f,.165f,1);
					buy_butt[2].transform.localScale=new Vector3 (.36f,.15f,1);
					buy_butt[1].guiTexture.color =c;
					buy_butt[2].guiTexture.color =h;
				}else if(focus_index == 2){
					buy_butt[1].transform.localScale=new Vector3 (.36f,.15f,1);
					buy_butt[2].transform.localScale=new Vector3 (.396f,.165f,1);
					buy_butt[1].guiTexture.color =h;
					buy_butt[2].guiTexture.color =c;
				}
			}
		}
    }
}
