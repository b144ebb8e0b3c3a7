/*
 * Drives the app's screen: a bottom strip of texture buttons, scrolled sideways by touch with
 * inertia, each playing a numbered "motion" clip on animNode, plus an FPS counter, two toggle
 * buttons and a timed benchmark mode. Update advances the FPS sample, the benchmark score and the
 * menu slide, and turns single-finger drags inside the strip into scrollPosition changes. OnGUI
 * draws everything each GUI pass and sends button presses to PlayAnimation, InitBenchmark,
 * EndBenchmark and the TouchBehaviour2 camera controller on the same object. offsetMenuHeight is
 * shared by all of these: it pushes the strip down by up to rowSize.y, hiding it during fullscreen
 * and the benchmark. A benchmark runs InitBenchmark, then StartBenchmark one second later, ends
 * when the animation stops, and waits for retry or EndBenchmark.
 */
using UnityEngine;

[System.Serializable]
public class GUITouchScroll : MonoBehaviour
{
	public GUISkin optionsSkin;
	
	public GUIStyle rowSelectedStyle    ;
	public GUIStyle scrollbarStyle      ;
	
    float scrollVelocity;
    float timeTouchPhaseEnded;
    float previousDelta;
    /// <summary>
    /// Also times the fullscreen slide: Update divides elapsed time by inertiaDuration and stops
    /// once that ratio reaches inertiaDuration, so with the default 1 both spans last one second.
    /// </summary>
    float inertiaDuration = 1f;    // This is just a value for the experience. Feel free to change
 
    public  Vector2 scrollPosition								;
     
    Vector2 listMargin			                                = new Vector2(0,0);
    Rect 						windowRect						;
    
    public	Texture2D   		backgroundTex					;
    /// <summary>
    /// Indexed by fullscreenMode (0 or 1), so each fullscreen texture array needs two entries;
    /// index 1 is shown while fullscreen is on.
    /// </summary>
    public	Texture2D[] 		fullBtnTex 						= new Texture2D[2];
    public	Texture2D[] 		fullBtnTexAct 					= new Texture2D[2];
    public  Texture2D   		cancelBtnTex 					;
    public	Texture2D   		cancelBtnTexAct 				;
    private bool      			bVisibleFullBtn 					= true;
    
    /// <summary>
    /// Indexed by signalMode, so entry 0 shows while the clip runs and entry 1 while it is paused.
    /// </summary>
    public	Texture2D[] 		signalBtnTex 					= new Texture2D[2];
    public	Texture2D[] 		signalBtnTexAct 				= new Texture2D[2];
    private int signalMode = SIGNAL_MODE_WALK;
    public const int SIGNAL_MODE_WALK	= 0;
    public const int SIGNAL_MODE_STOP	= 1;
    private bool      			bVisibleSignalBtn 				= true;
    
    /// <summary>
    /// Filled in Start with one texture per motion and cast back to Texture2D in DoWindow; index i
    /// is the button for motion i.
    /// </summary>
    private UnityScript.Lang.Array	arrBtnTex					= new UnityScript.Lang.Array();
    private UnityScript.Lang.Array	arrBtnTexAct				= new UnityScript.Lang.Array();
  	private Vector2     		rowSize         				= new Vector2(128, 128);   // Every row has the same height. It counts in x too.
																					   // Exploit this fact to save the need to declare an array of each row width.
    
    private int btnAreaTopMargin = 0;

    float fullscreenVelocity;
    float fullscreenStartTime;
    private int fullscreenMode = FULLSCREEN_MODE_OFF;
    public const int FULLSCREEN_MODE_OFF	= 0;
    public const int FULLSCREEN_MODE_ON	= 1;
    
    /// <summary>
    /// Downward shift in pixels for the strip, its background and the fullscreen button; 0 shows
    /// the strip, while rowSize.y moves it fully below the screen edge.
    /// </summary>
    private int offsetMenuHeight = 0;
    
    public	GUIStyle 			styleExitBtn					;
	
    
    private string sPlayingAnimName = "motion1";
    /// <summary>
    /// Id of the motion now playing; the signal button and the face schedule read it, while the
    /// exit button uses sPlayingAnimName.
    /// </summary>
    private int iPlayingAnimId = 1;
    
    public GameObject 			objBodyModel					;
    public GameObject[] 		objFaceModels					;
   	
   	
   	private int motionNum = 20;
   	public Transform			animNode						;
   	
   	
   	public 	GameObject 			audioNode						;
   	
   	
   	public 	Texture2D[] 		numberTextures					;
   	public 	Texture2D    		scoreTexture					;
   	public 	Texture2D    		btnReTry						;
   	public 	Texture2D    		btnTopPage						;
   	public 	Texture2D[] 		numberWhiteTextures				;
   	
   	
   	public const int BM_STATUS_PRE		=0;
   	public const int BM_STATUS_DOING	=1;
   	public const int BM_STATUS_END		=2;
   	/// <summary>
   	/// Moves PRE to DOING in StartBenchmark, DOING to END in Update when the animation stops, and
   	/// back to PRE in EndBenchmark.
   	/// </summary>
   	private int 			benchmarkStatus				= BM_STATUS_PRE;
   	
   	/// <summary>
   	/// Frames counted while the benchmark clip plays, so a device that renders more frames over the
   	/// same clip scores higher.
   	/// </summary>
   	private long score;
   	private int marginScore = 20;
   	
    
    public float 	updateInterval 								= 0.5f;
    private 	float 	accum   									= 0; // FPS accumulated over the interval
    private 	int   	frames  									= 0; // Frames drawn over the interval
    private 	float 	timeleft; 									// Left time for current interval
    private 	float 	fps;
    
    
	public 	Texture2D 	fpsTexture																; 
	
	
	private bool bExiting = false;
    	
    void Start ()
    {
		// Keeps the display awake, since a benchmark run needs no touches.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Textures load from Resources paths btn/btn00, btn/btn01 and so on, with an _act variant
		// for the pressed state; a missing file leaves that entry null.
		arrBtnTex = new UnityScript.Lang.Array(motionNum);
    	arrBtnTexAct = new UnityScript.Lang.Array(motionNum);
    	
    	for(int i=0; i<motionNum; i++){
    		arrBtnTex[i] = Resources.Load( "btn/btn" + formatInt(i, 2), typeof(Texture2D) );
    		arrBtnTexAct[i] = Resources.Load( "btn/btn" + formatInt(i, 2) + "_act", typeof(Texture2D) );
    	}
    	
    	timeleft = updateInterval;
    	
    	// Starts motion1 and the face cycle, so the model animates before any button is pressed.
    	PlayAnimation(1, 1);
    }
    
    /// <summary>
    /// Returns i zero-padded to digit characters: for i=5 and digit=2, "00000005" yields "05". Only
    /// seven padding zeros exist, and a number longer than digit keeps just its last digits, so 123
    /// gives "23".
    /// </summary>
    public string formatInt(int i, int digit){
    	string s = "0000000"+i;
    	 
    	return s.Substring( (s.Length)-digit, digit );
    }
    
    // マウス操作の検知エリア用
    public bool CheckGUIAreaBy(Vector2 posTouch){
			bool result = false;
			
			if( posTouch.x >= windowRect.x && posTouch.x <=  (windowRect.x+windowRect.width) ){
				if( posTouch.y <= (Screen.height-windowRect.y) ){
					result = true;
				}
			}
			return result;
    }   
    
    // FPS計測
   	public void UpdateFps(){
   		// Averages per-frame rates rather than dividing frames by time: each frame adds
   		// timeScale/deltaTime, and after updateInterval seconds fps becomes their mean. For
   		// example, 30 frames of 0.0167 s add about 1800, giving 60.
   		timeleft -= Time.deltaTime;
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        
        // Interval ended - update FPS
        if( timeleft <= 0.0 ){
          
            fps = accum/frames;
             
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
   	} 
   	
   	// FPSを画面に表示
   	public void UpdateFpsGUI(){
   		// Draws fps with two decimals as digit textures followed by fpsTexture, centered at the
   		// top. numberTextures[0..9] are digits and [10] the decimal point; in "59.87" the index
   		// Length-3 is the point that the "f2" format places.
   		int i;
   		Rect rect;
   		
   		string strFps = fps.ToString("f2");
   		// The start x centers the combined width, which is each character's
   		// numberTextures[0].width plus fpsTexture.width.
   		Vector2 pos = new Vector2( (Screen.width - strFps.Length*numberTextures[0].width - fpsTexture.width)/2, 0);
   		
   		for(i=0; i<strFps.Length; i++) {
   			rect = new Rect(pos.x+i*numberTextures[0].width, pos.y, numberTextures[0].width, numberTextures[0].height);
   			
	   		if(i==strFps.Length-3){
	   			GUI.Label( rect, numberTextures[10] );
	   		
	   		}else{
	   			GUI.Label( rect, numberTextures[ int.Parse(strFps.Substring(i,1)) ] );
	   		}
    	}
    	
    	Rect rectFpsTexture = new Rect(pos.x+strFps.Length*numberTextures[0].width, pos.y, fpsTexture.width, fpsTexture.height);
    	GUI.Label(rectFpsTexture, fpsTexture );
   	}
   	
    void Update(){
    	// FPS stops updating once the exit button has been pressed.
    	if(!bExiting)UpdateFps();
    	
    	// score counts one per frame while DOING, and the run ends on the first frame animNode's
    	// Animation reports no clip playing.
    	if(benchmarkStatus == BM_STATUS_DOING){
    		score ++;
    		if( animNode.GetComponent<Animation>().isPlaying == false) benchmarkStatus = BM_STATUS_END;
    	}
    	
    	
	    // フルスクリーン切り替え時のスクロールメニューの移動演出
	   	if(fullscreenVelocity != 0){
			// Slide progress is eased by Sqrt, so the strip moves fast at first. With rowSize.y
			// 128 and t 0.09, Sqrt gives 0.3, an offset of 38 when turning on or 89 when turning
			// off. Mathf.Lerp clamps t, so later frames hold the end value.
			float t = (Time.time - fullscreenStartTime) / inertiaDuration;
			if(fullscreenMode == FULLSCREEN_MODE_ON){
				offsetMenuHeight = (int)Mathf.Lerp(  0, rowSize.y   , Mathf.Sqrt(t) );
				
			}else{
				offsetMenuHeight = (int)( -Mathf.Lerp(  0, rowSize.y   , Mathf.Sqrt(t) ) + rowSize.y);
			}
			if (t >= inertiaDuration) fullscreenVelocity = 0;
		
		}
	    
	    
	    
       	 // マウス操作の判定
       	 if( Input.touchCount > 0 ){
	       	 // A touch outside the strip ends Update here and is left to the camera controller;
	       	 // this return also skips the inertia step below.
	       	 if( CheckGUIAreaBy(Input.GetTouch(0).position) == false)return;
	     }
       
       	
   		// With no finger down, or several, a flick's scrollVelocity decays linearly to 0 over
   		// inertiaDuration seconds, counted from timeTouchPhaseEnded.
   		if (Input.touchCount != 1) {
            if (scrollVelocity != 0){
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
				scrollPosition.x -= frameVelocity * Time.deltaTime;
				
				if (t >= inertiaDuration) scrollVelocity = 0;
            }
        }
        else{
            Touch touch = Input.GetTouch(0);
            
            // A new touch stops any inertia; Moved shifts scrollPosition.x opposite to the finger
            // so the content follows it.
            if(touch.phase == TouchPhase.Began) {
                previousDelta = 0;
                scrollVelocity = 0;
            }
            else if(touch.phase == TouchPhase.Ended) previousDelta = 0;
            else if (touch.phase == TouchPhase.Moved) {
                previousDelta = touch.deltaPosition.x;
                scrollPosition.x -= touch.deltaPosition.x;
            }
            else if(touch.phase == TouchPhase.Stationary) {
                // Inertia is armed only in the Stationary phase: if the last move was at least 10
                // pixels, velocity becomes that move divided by the touch's deltaTime. The decay
                // clock restarts on every stationary frame.
                if (Mathf.Abs(previousDelta) >= 10 /*Some custom threshold value to get the view to "inertia scroll"*/)
                        scrollVelocity = previousDelta / touch.deltaTime;
                 timeTouchPhaseEnded = Time.time;
            }
        }
    }
    
    // ベンチマーク終了処理
    public void EndBenchmark(){
    	
    	// フレックドを消す
    	CancelInvoke("ChangeFaceModel_03");
    	
    	// 音楽を止める
    	audioNode.GetComponent<AudioSource>().Stop();
    	
    	// スクロールメニューの向きを戻す
    	offsetMenuHeight = 0;
    	// Returns the benchmark state to the menu: strip and both buttons shown, fullscreen off,
    	// clip running, status PRE.
    	bVisibleFullBtn 				= true;
    	fullscreenMode 				= FULLSCREEN_MODE_OFF;
    	bVisibleSignalBtn 			= true;
    	signalMode = SIGNAL_MODE_WALK;
    	benchmarkStatus 			= BM_STATUS_PRE;
    	
    	// Plays motion1 again, which also restarts the face cycle that ChangeFaceModel_03 cancels.
    	PlayAnimation(1, 1);
    	
    	
    	// バストショットに戻す
    	TouchBehaviour2 targetCamera = GetComponent<TouchBehaviour2>();
    	// The camera goes back to its default pivots and accepts touches again after
    	// StartBenchmark locked them.
    	targetCamera.ResetCamera();
    	targetCamera.SetEnableTouch( true );
    }
    
    
   	/// <summary>
   	/// Runs once per GUI event, so each button both draws and reports its click here; every
   	/// position comes from the screen size, texture sizes and offsetMenuHeight.
   	/// </summary>
   	void OnGUI()
   	{
     Rect tempRect = new Rect();
     
   	GUI.skin = optionsSkin;
   	
   	UpdateFpsGUI();
   	
   	// On the score screen, retry calls StartBenchmark directly and leaves the strip hidden, while
   	// the second button calls EndBenchmark to restore the menu.
   	if(benchmarkStatus == BM_STATUS_END){
   		ShowBenchmarkScore();
   		
   		if( GUI.Button(new Rect( (Screen.width - btnReTry.width)/2, (Screen.height - btnReTry.height) * 2 / 3 - 50, btnReTry.width, btnReTry.height) , btnReTry )){
   			StartBenchmark();
   		}
   		
   		if( GUI.Button(new Rect( (Screen.width - btnTopPage.width)/2, (Screen.height - btnTopPage.height) * 2 / 3 + 50, btnTopPage.width, btnTopPage.height) , btnTopPage )){
   			EndBenchmark();
   		}
   		
   	}
  
  // The background sits directly above the rowSize.y strip and slides down with it by
  // offsetMenuHeight.
  GUILayout.BeginArea(new Rect(0, Screen.height - rowSize.y - backgroundTex.height + offsetMenuHeight, backgroundTex.width  , rowSize.y + backgroundTex.height));
  
  	GUI.DrawTexture( new Rect(0,0, backgroundTex.width , backgroundTex.height), backgroundTex, ScaleMode.StretchToFill, true, 0);
 
  GUILayout.EndArea();
    	
    if(bVisibleFullBtn){
    	GUILayout.BeginArea( new Rect(Screen.width - fullBtnTex[0].width, Screen.height - rowSize.y - fullBtnTex[0].height + offsetMenuHeight, fullBtnTex[0].width, fullBtnTex[0].height));
    		tempRect = new Rect(0, 0, fullBtnTex[0].width, fullBtnTex[0].height);
    		// Shows the texture for the current mode. A press flips the mode, starts the slide in
    		// Update by setting fullscreenVelocity and fullscreenStartTime, and tells the camera
    		// whether to ignore touches in the bottom band.
    		if( GUI.Button(tempRect, string.Empty, GetButtonStyle(fullBtnTex[fullscreenMode], fullBtnTexAct[fullscreenMode])) ){
    			
    			TouchBehaviour2 targetCamera = GetComponent<TouchBehaviour2>();
    			
    			
    			if(fullscreenMode == FULLSCREEN_MODE_OFF){
    				fullscreenMode = FULLSCREEN_MODE_ON;
    				
    				fullscreenVelocity = 1;
    				fullscreenStartTime = Time.time;
    				
    				targetCamera.SetFullscreenMode( true );
    			}else{
    				fullscreenMode = FULLSCREEN_MODE_OFF;
    				
    				fullscreenVelocity = 1;
    				fullscreenStartTime = Time.time;
    				
    				targetCamera.SetFullscreenMode( false );
    			}
    			
    		}
    	GUILayout.EndArea();	
    }
    
    if(bVisibleSignalBtn){
    	GUILayout.BeginArea( new Rect(0, 0, signalBtnTex[0].width, signalBtnTex[0].height) );
    		tempRect = new Rect(0, 0, signalBtnTex[0].width, signalBtnTex[0].height);
    		// Pauses or resumes the current motion by setting its clip speed to 0 or 1;
    		// PlayAnimation resets signalMode to WALK when a new motion starts.
    		if( GUI.Button(tempRect, string.Empty, GetButtonStyle(signalBtnTex[signalMode], signalBtnTexAct[signalMode])) ){
    			if(signalMode == SIGNAL_MODE_WALK){
    				signalMode = SIGNAL_MODE_STOP;
    				animNode.GetComponent<Animation>()[ "motion"+iPlayingAnimId ].speed = 0;
    			}else{
    				signalMode = SIGNAL_MODE_WALK;
    				animNode.GetComponent<Animation>()[ "motion"+iPlayingAnimId ].speed = 1;
    			}
    		}
    	GUILayout.EndArea();	
    }
   
	// windowRect is rebuilt every pass, and Update's CheckGUIAreaBy reads the value from the last
	// pass.
	windowRect = new Rect(0, Screen.height - rowSize.y + offsetMenuHeight	, Screen.width , rowSize.y	);
	GUI.Window (0, windowRect, DoWindow, "");
	
	if( (benchmarkStatus == BM_STATUS_DOING) ){
   		// The cancel button appears only while the benchmark runs, in the top-left corner where
   		// InitBenchmark hid the signal button.
   		if( GUI.Button( new Rect(0,0, cancelBtnTex.width, cancelBtnTex.height), string.Empty,
   			GetButtonStyle(cancelBtnTex, cancelBtnTexAct)) ){
   			
   			EndBenchmark();
   		}
   	}
    
    	
    	// On Android, the Home or Escape key quits, and the return skips drawing the exit button
    	// for that pass.
    	if(Application.platform == RuntimePlatform.Android){
	        if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape)){
	            Application.Quit();
	            return;
	        }
	    }
		
		// 終了ボタンの設置
	   	GUILayout.BeginArea( new Rect(Screen.width - 64, 0, 64, 64) );
	   	// Exit stops FPS sampling and the scheduled face changes and freezes the current clip
	   	// before quitting.
	   	if( GUI.Button( new Rect(0,0, 64, 64), string.Empty, styleExitBtn ) ){	
   			bExiting = true;
   			
   			
   			CancelInvoke("PlayFacialAnimation");
    		CancelInvoke("ChangeFaceModel_03");
    		
    		
    		animNode.GetComponent<Animation>()[ sPlayingAnimName ].speed = 0;
    		
   			Application.Quit();
   		}
   		GUILayout.EndArea();
   }
   
   /// <summary>
   /// Returns a style based on GUIStyle.none whose normal and pressed backgrounds are the given
   /// textures, so buttons appear as plain images.
   /// </summary>
   public GUIStyle GetButtonStyle( Texture2D normal, Texture2D active){
   	GUIStyle style = GUIStyle.none;
   	
   	style.normal.background = normal;
   	style.active.background = active;
   	
   	
   	return style;
   }
   
   public void DoWindow(int windowID)
   {
   	// With a zero listMargin the list fills the whole window strip.
   	Vector2 listSize = new Vector2(windowRect.width - 2 * listMargin.x, 
					  windowRect.height - 2 * listMargin.y);
   	
   	Rect scrollRect 		= new Rect(listMargin.x, listMargin.y, listSize.x, listSize.y);
   	
   	// The content holds one rowSize.x cell per motion, so 20 motions of 128 give 2560 pixels,
   	// scrolled only horizontally.
   	Rect scrollContentRect 	= new Rect(0, btnAreaTopMargin, motionNum*(rowSize.x), rowSize.y);

   	scrollPosition = GUI.BeginScrollView(scrollRect, scrollPosition, scrollContentRect, scrollbarStyle, GUIStyle.none);
    
    Rect r = new Rect(0, 0, rowSize.x, rowSize.y);
		
		for (int i = 0; i < motionNum; i++)
		{
			// Rows wholly left or right of the visible range are neither drawn nor hit-tested, but
			// r.x still advances past them.
			if (r.xMax < scrollPosition.x || r.xMin > scrollPosition.x + scrollRect.width) {}
			else
			{
				// this row is visible
				bool pressed = GUI.Button (r, string.Empty, GetButtonStyle((Texture2D)arrBtnTex[i], (Texture2D)arrBtnTexAct[i]));
				if (pressed)
				{
					// Button 0 starts the benchmark; any other button plays motion i at normal
					// speed.
					if(i==0){
						InitBenchmark();
					}else{
						PlayAnimation(i, 1);
					}
				}
			}
			r.x += rowSize.x;
		}

		GUI.EndScrollView();
   	
   }
   
    /// <summary>
    /// Plays clip "motion"+i at the given speed; animNode's Animation must contain that clip.
    /// Cancelling before InvokeRepeating keeps one face cycle running, which fires at once and then
    /// every 4 seconds.
    /// </summary>
    public void PlayAnimation(int i, float speed){
    	signalMode = SIGNAL_MODE_WALK; 
		
		sPlayingAnimName = "motion" + i;
		
		animNode.GetComponent<Animation>()[ sPlayingAnimName ].speed = speed;
		
		animNode.GetComponent<Animation>().Play( sPlayingAnimName );
		
		iPlayingAnimId = i ;
		
		CancelInvoke("PlayFacialAnimation");
		InvokeRepeating("PlayFacialAnimation", 0, 4);
    }
    
    
    /// <summary>
    /// Picks the face for the current motion: motion 8 holds face 2 and motion 13 holds face 0,
    /// while all others show face 1, then face 4 after 0.1 s, on each cycle. objFaceModels needs at
    /// least six entries.
    /// </summary>
    public void PlayFacialAnimation(){
		
		if(iPlayingAnimId == 8){
			HideFaceModels();
    		objFaceModels[2].GetComponent<Renderer>().enabled = true;
			
		}else if(iPlayingAnimId == 13){
    		HideFaceModels();
    		objFaceModels[0].GetComponent<Renderer>().enabled = true;
    		
		}else{
			Invoke("ChangeFaceModel_01", 0);
			Invoke("ChangeFaceModel_04", 0.1f);
		}
    }
    
    
    /// <summary>
    /// Turns off every face renderer, so each caller then enables only the faces it wants.
    /// </summary>
    public void HideFaceModels(){
    	int i;
    	for(i=0; i < objFaceModels.Length; i++){
    		objFaceModels[i].GetComponent<Renderer>().enabled = false;
    	} 
    }
    
    public void ChangeFaceModel_01(){
    	HideFaceModels();
    	objFaceModels[1].GetComponent<Renderer>().enabled = true;
    	
    	// Motion 12 also shows face 5 together with the base face.
    	if( iPlayingAnimId == 12){
    		objFaceModels[5].GetComponent<Renderer>().enabled = true;
  	
	  	}	
    }
    
    public void ChangeFaceModel_03(){
    	// Ends the repeating cycle, so face 3 stays until PlayAnimation starts a new cycle.
    	CancelInvoke("PlayFacialAnimation");
    	HideFaceModels();
    	objFaceModels[3].GetComponent<Renderer>().enabled = true;
    }
    
    public void ChangeFaceModel_04(){
    	HideFaceModels();
    	objFaceModels[4].GetComponent<Renderer>().enabled = true;
    	
    	
    	if( iPlayingAnimId == 12){
    		objFaceModels[5].GetComponent<Renderer>().enabled = true;
  	
  		}
    }
    
    public void InitBenchmark(){
    	// Hides the strip at once, since rowSize.x equals rowSize.y, the full strip height;
    	// StartBenchmark runs one second later.
    	offsetMenuHeight = (int)rowSize.x;
    	bVisibleFullBtn 	= false;
    	bVisibleSignalBtn = false;
    	
    	Invoke("StartBenchmark", 1);
    }
    
    public void StartBenchmark(){
    	score = 0;
    	
    	// Rewinding motion0 before PlayAnimation makes a retry start the clip from its beginning.
    	animNode.GetComponent<Animation>().Rewind("motion0");
    	benchmarkStatus = BM_STATUS_DOING;
    	// The benchmark clip runs at 1.247 times normal speed, and score counts frames until it
    	// stops.
    	PlayAnimation(0, 1.247f);
    	audioNode.GetComponent<AudioSource>().Play();
    	
    	
    	
    	
    	TouchBehaviour2 targetCamera = GetComponent<TouchBehaviour2>();
    	targetCamera.ResetCamera();
    	// The camera is reset and locked, so touches cannot move the view during the run.
    	targetCamera.SetEnableTouch( false );
    	
		// Face 3 appears 77 seconds into the run and ends the face cycle; EndBenchmark cancels
		// this if the run is left earlier.
		Invoke("ChangeFaceModel_03", 77);
	}
    
    public void ShowBenchmarkScore(){
    	// score is never negative, so its string holds only digits, and each one indexes
    	// numberWhiteTextures[0..9].
    	string strScore = "" + score;
    	// Centers the title plus the digits horizontally; y is (Screen.height + 2 × title height)
    	// / 4, so 800 and 64 give 232.
    	Vector2 pos = new Vector2(
    					(Screen.width - scoreTexture.width - (strScore.Length*numberWhiteTextures[0].width))/2    ,
    					(Screen.height + scoreTexture.height*2 )/4
    				);
    	
    	
    	// 目立つ用ボックス表示
    	GUI.Box(new Rect(pos.x-marginScore, pos.y-marginScore, scoreTexture.width + strScore.Length*numberWhiteTextures[0].width + marginScore*2, scoreTexture.height + marginScore*2), string.Empty);
    	
    	// スコアタイトル表示
    	Rect rectScoreTex = new Rect(pos.x, pos.y, scoreTexture.width, scoreTexture.height);
    	GUI.Label(rectScoreTex, scoreTexture );
    	
    	
    	// 数字
    	int i;
   		Rect rect;

    	
   		for(i=0; i<strScore.Length; i++) {
   			// Digits follow the title image, one numberWhiteTextures[0].width apart.
   			rect = new Rect(pos.x+scoreTexture.width+(i*numberWhiteTextures[0].width), pos.y, numberWhiteTextures[0].width, numberWhiteTextures[0].height);
   			
	   		GUI.Label( rect, numberWhiteTextures[ int.Parse(strScore.Substring(i,1)) ] );
    	}
    }
}
