/*
 * Runs one race scene's flow. Start resets the static input and end-state flags, chooses the touch
 * control buttons and master volume from saved preferences, and shows only the gameplay panel.
 * Each frame, Update turns the static GameComplete and Gameover flags, which are raised outside
 * this class, into the complete or game-over screens, saves the best score and refreshes the score
 * labels from PlayerPrefs. Button handlers pause, resume, restart or leave the scene, and set
 * Time.timeScale back to 1 before every scene load, since loading a scene does not reset it.
 * Completing a level stores an unlock key for the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Globalization;

public class GameMenu : MonoBehaviour
{
    public GameObject GamePlay, PausePanel, CompletePanel, OverPanel, controlbtns;
    public float        Timer;
    public int          Score;
    public bool         CheckPause;
    public bool         CheckTime;
    public static bool  Gameover;
    public static bool  GameComplete;
    /// <summary>
    /// Flags set by the on-screen buttons below; steerstop is true while no steering button is
    /// held.
    /// </summary>
    public static bool pressrace, rightpress, leftpress, steerstop;
	public Text ShowBestScore;
	
    public Text           Showcore;
    public Text           GOscore;
    public string         currentLevel;
    public int            worldIndex;
    public int            levelIndex;
    public GameObject bike;
    public static bool checkpoints;
    // Use this for initialization
    void Start ()
    {
    	print (Application.loadedLevel);
    	checkpoints = true;
    	bike.gameObject.GetComponent<AudioSource>().enabled = true;
    
        MotorCamera.Switch = 0;
        
         // A saved Control of 0, or no saved value, hides the touch buttons; any other value shows
         // them.
         if(PlayerPrefs.GetInt("Control") == 0 ){
        	
        	controlbtns.SetActive(false);
        }
        else{
        	controlbtns.SetActive(true);
        }
    	
    	pressrace = false;
    	rightpress = false;
    	steerstop = true;
    	leftpress = false;
	    GamePlay.SetActive(true);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
		OverPanel.SetActive(false);
		
		CheckPause = true;
        CheckTime = true;
        
       	Gameover = false;
       	GameComplete = false;
	    currentLevel = SceneManager.GetActiveScene().name;
	    
	    
	    
	    // A chup of 0 or unset gives full volume and any other value mutes all audio; the same
	    // check is repeated wherever audio is restored.
	    if(PlayerPrefs.GetInt("chup")==0){
	    	AudioListener.volume =1;
	    }else{
	    	AudioListener.volume=0;
	    }
	    
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
    	Screen.sleepTimeout = SleepTimeout.NeverSleep;
    	
        // Escape pauses only while CheckPause is true, so it cannot pause twice or open over the
        // complete or game-over screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        if (CheckPause == true)
        OnClickPause();
        
        
        if(GameComplete)
        {
        	// The flag is cleared before the screen opens, so the complete screen is shown once
        	// each time the flag is raised.
        	GameComplete = false;
        	OnClickComplete();
        }
        
        
        // Gameover is cleared below, so this block runs once per game over. BestScore is raised
        // only when Score is higher. TotalScore already gained each checkpoint's points.
        if (Gameover)
        {
        	checkpoints = false;
        	// Stores in preferences that the last run ended in a game over.
        	PlayerPrefs.SetString("GameOver", "true");
            PlayerPrefs.Save();
	        if (PlayerPrefs.GetInt("BestScore", 0) < PlayerPrefs.GetInt("Score", 0))
	        {
	            PlayerPrefs.SetInt("BestScore", PlayerPrefs.GetInt("Score", 0));
	            PlayerPrefs.Save();
	        }
            
            
            
            
        	Gameover = false;
            GamePlay.SetActive(false);
            MotorCamera.Switch = 0;
            
            StartCoroutine(OnGameOver());
    	    
        }
        
        
        // The labels read the saved Score and BestScore every frame, so they always show the
        // values last stored under those keys.
        PlayerPrefs.Save();
        Showcore.text = "" + PlayerPrefs.GetInt("Score", 0);
        GOscore.text = "" + PlayerPrefs.GetInt("Score", 0);
        
        
         ShowBestScore.text = "" + PlayerPrefs.GetInt("BestScore", 0);
        
        
    }
    
    public void OnClickPause()
	{
		// A time scale of 0 stops physics and time-scaled motion until OnClickResume sets it back
		// to 1; CheckPause turns false so Escape has no effect while paused.
		Time.timeScale = 0;
	
		GamePlay.SetActive(false);
        PausePanel.SetActive(true);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        CheckPause = false;
        
        AudioListener.volume = 0;
        bike.gameObject.GetComponent<AudioSource>().enabled = false;
        ShowAds.ShowInterstitial();

    }
    
    public void OnClickResume()
    {
        Time.timeScale = 1;  
      		
      	GamePlay.SetActive(true);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        CheckPause = true;
        
       // Brings back the volume chosen in preferences, because pausing muted it.
       if(PlayerPrefs.GetInt("chup")==0){
	    	AudioListener.volume =1;
	    }else{
	    	AudioListener.volume=0;
	    }
        bike.gameObject.GetComponent<AudioSource>().enabled = true;
      	
    }
    
    public void OnClickRestart()
    {
    	 Time.timeScale = 1; 
    	 if(PlayerPrefs.GetInt("chup")==0){
	    	AudioListener.volume =1;
	    }else{
	    	AudioListener.volume=0;
	    }
    	 // Reloads the active level by its build index, and Start then resets the static flags.
    	 SceneManager.LoadScene(Application.loadedLevel);
         

    }
    
    public void OnClickHome()
    {
    	 Time.timeScale = 1; 
    	SceneManager.LoadScene("Main Menu");
    	if(PlayerPrefs.GetInt("chup")==0){
	    	AudioListener.volume =1;
	    }else{
	    	AudioListener.volume=0;
	    }
	    ShowAds.ShowInterstitial();

    }
    
    public void OnClickLevels()
    {
    	Time.timeScale = 1; 
		SceneManager.LoadScene("World1");

    }
    
    public void OnNextClick()
    {
    	Time.timeScale = 1; 
    	
    	// PlayLevel holds a world.level number as text, read with the invariant culture so the dot
    	// parses in any locale; for example a stored "1.1" becomes "1.2" and scene "Level1.2"
    	// loads.
    	string str = PlayerPrefs.GetString("PlayLevel");
    	float current = float.Parse(str, CultureInfo.InvariantCulture);
    	float total = current + 0.1f;
    	string sum = total.ToString(CultureInfo.InvariantCulture);
    	
    	PlayerPrefs.SetString("PlayLevel", sum);	
    	print(PlayerPrefs.GetString("PlayLevel"));
    	SceneManager.LoadScene("Level" + sum);
    	
    	
    }
    
    public IEnumerator OnGameOver()
    {

        // When timecoll.timestart or fuelgenerate.fuelcheck is set, or build index 3 is loaded,
        // the over screen appears after a 2 second wait; otherwise it appears at once. Both paths
        // end with time frozen and the bike sound off.
        if (timecoll.timestart || fuelgenerate.fuelcheck ||  Application.loadedLevel == 3)
        {
            yield return new WaitForSeconds(2f);
            Gameover = false;
            GamePlay.SetActive(false);
            PausePanel.SetActive(false);
            CompletePanel.SetActive(false);
            OverPanel.SetActive(true);
            CheckPause = false;
            CheckTime = false;
            
	        bike.gameObject.GetComponent<AudioSource>().enabled = false;
            if (Time.timeScale != 0)
            {
                print("crashed");
                Time.timeScale = 0;
            }
        }
        else
        {
            Gameover = false;
            GamePlay.SetActive(false);
            PausePanel.SetActive(false);
            CompletePanel.SetActive(false);
            OverPanel.SetActive(true);
            CheckPause = false;
            CheckTime = false;
            
	        bike.gameObject.GetComponent<AudioSource>().enabled = false;
            
            if (Time.timeScale != 0)
            {
                print("crashed");
                Time.timeScale = 0;
            }
        }
        
        
        // Mutes all audio once the over screen is up, whatever the chup setting.
        AudioListener.volume = 0;

    }
    
	public void OnClickComplete()
	{
		GameComplete = false;
		// Freezes the game under the complete panel; the next button handler restores the time
		// scale.
		Time.timeScale = 0;
	
		GamePlay.SetActive(false);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(true);
        OverPanel.SetActive(false);
        CheckPause = false;
        CheckTime = false;
        
        
        UnlockLevels();

    }
    
    
    public void UnlockLevels()
    {
    
    	// Looks for the world and level that form the current scene name. For "Level1.3", i is 0
    	// and j is 3, so worldIndex becomes 1 and levelIndex becomes 4. Only j from 1 to
    	// LockLevel.levels minus one is tried.
    	for (int i = 0; i < LockLevel.worlds; i++)
        {
            for (int j = 1; j < LockLevel.levels; j++)
            {
                if (currentLevel == "Level" + (i + 1).ToString() + "." + j.ToString())
                {
                    worldIndex = i + 1;
                    levelIndex = j + 1;
                    // The unlock key uses a colon, for example "Level1:4", while scene names use a
                    // dot.
                    PlayerPrefs.SetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
                }
            }
        }
        
    }
	
	 public void OnPressRace()
    {
    	pressrace = true;

    }
    
    public void OnReleaseRace()
    {
	  	pressrace = false;
    }
    
    public void OnRightPress()     
    {
	  rightpress = true;
	  // Pressing one direction clears the other, so at most one steering flag is true.
	  leftpress = false;
	  steerstop = false;
    }
    
	public void Onbtnrelease()
	{
	   steerstop = true;
	}
	
    public void OnLeftPress()     
    {
	  rightpress = false;
	  leftpress = true;
	  steerstop = false;
    }
    

    
    
    public void OnShareClick()
    {
    	// The shared message includes the saved best score, which is 0 if none has been stored
    	// yet.
    	SocialNetworks.ShareURL("My Best Score Is \' " + PlayerPrefs.GetInt("BestScore") + " \' Whats's Your?",
                "https://play.google.com/store/apps/details?id=com.example.boatracer");
    
    }
    
    public IEnumerator soundonok()
    {
    	// WaitForSeconds counts scaled time, so this delay passes only while Time.timeScale is
    	// above zero.
    	yield return new WaitForSeconds(1f);
    		bike.gameObject.GetComponent<AudioSource>().enabled = true;
    }
    
    }
