/*
 * Runs one level's game state and keeps progress in PlayerPrefs. Awake loads saved data and enters
 * Play. Win and Lose freeze time and swap UI screens. The restart, next-level and menu methods
 * save first, restore the time scale, then load a scene. Star ratings are kept per level under
 * keys built from the level number, and MenuManager reads the same keys and the param_level flag.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
		
		public GameObject screenGame, screenPause, screenWin, screenLose;
		public GameState gameState ;
		public GameObject PL;
		public string gameURL;
		public enum GameState
		{
			Play,
			Pause,
			Win,
			Lose
		};
		
		[System.Serializable]
		public struct PlayerData
		{
			public int LevelCurrent, LevelEnded, LevelMax, Score, Star, money;
			/// <summary>
			/// XP is backed by the money key: every get rereads that key into money, and every set
			/// writes it and saves at once.
			/// </summary>
			public int XP
			{
				get{
					money = PlayerPrefs.GetInt("money", 0);
					return money;
				}
				set{
					money = value;
					PlayerPrefs.SetInt("money", money);
					PlayerPrefs.Save();
				}
			}
		
			public int PLEVEL;
			public int PHEALTH;
			public int PENERGY;
			public int PFOOD;
			public int GAMEMODE;
		}
		
		public Vector2 JoyPos;
		public PlayerController PLC;
		public PlayerData playerInfo;
		
		public Sprite[] star;
		
		void  Awake (){

			LoadPlayerData();
			playerInfo.Star = 0;
			// Entering Play sets the global Time.timeScale back to 1, undoing the freeze left by
			// an earlier pause, win or loss.
			ChangeState("Play");
			LANRIDORFlurry.Instance.pSetEventStr("Start   level");
		}
		
		public void  SetJoy ( Vector2  v  ){
			JoyPos = v;
		}
		
		public void  JoyUpdate (){
			switch (gameState)
			{ 
			case GameState.Play:
				
				break;
				
			}
		}
		public void  ChangeState ( string  state  ){
			Debug.Log("Switch game state to " + state);
			switch (state) {
			case "Play":
				gameState = GameState.Play;
				Time.timeScale = 1;
				break;
			case "Pause":
				gameState = GameState.Pause;
				Time.timeScale = 0;
				break;
			case "Win":
				gameState = GameState.Win;
				Time.timeScale = 0;
				break;
			case "Lose":
				gameState = GameState.Lose;
				Time.timeScale = 0;
				break;
			// An unknown name only logs a warning; the state and time scale stay as they were.
			default:
				Debug.LogWarning("STATE NOT FOUND!");
				break;
			}
		}
		
		public void  LevelRestart (){
			SavePlayerData();
			Time.timeScale = 1;
			Application.LoadLevel("game");
			LANRIDORFlurry.Instance.pSetEventStr("Replay  level");
		}
		
		public void  LevelNext (){
			SavePlayerData();
			playerInfo.LevelCurrent++;
			// The second save stores the incremented LevelCurrent; the first stores the values
			// from before the increment.
			SavePlayerData();
			Time.timeScale = 1;
			Application.LoadLevel("game");
		}
		
		public void  LoadMenu (){
			// param_level tells the menu scene which panel to open: 0 opens the main menu, 1 opens
			// the level list.
			PlayerPrefs.SetInt("param_level", 0);
			SavePlayerData();
			Time.timeScale = 1;
			Application.LoadLevel("menu");
		}
		
		public void  LoadMenulLevel (){
			PlayerPrefs.SetInt("param_level", 1);
			SavePlayerData();
			Time.timeScale = 1;
			Application.LoadLevel("menu");
		}
		
		public void  Lose (){
			LANRIDORFlurry.Instance.pSetEventStr("Lose  level");
			gameState = GameManager.GameState.Lose;
			Time.timeScale = 0;
			Debug.Log("Lose");
			screenGame.SetActive (false);
			screenLose.SetActive (true);
		}
		
		public void  Win (){
			playerInfo.Star  = 3;
			LANRIDORFlurry.Instance.pSetEventStr("Win   level");
			gameState = GameManager.GameState.Win;
			Time.timeScale = 0;
			Debug.Log("Win " +  playerInfo.Star.ToString()  + " stars");
			screenGame.SetActive (false);
			screenWin.SetActive (true);
			// Star is always 3 at this point, so the clamp leaves it unchanged; SetLevelStar keeps
			// it only if it beats the saved count.
			playerInfo.Star = Mathf.Clamp(playerInfo.Star, 0, 3);
			SetLevelStar(playerInfo.Star);
			// LevelEnded rises in memory only; it reaches PlayerPrefs on the next SavePlayerData
			// call from a restart, next-level or menu method.
			if (playerInfo.LevelCurrent > playerInfo.LevelEnded){
				playerInfo.LevelEnded = playerInfo.LevelCurrent;
			}
		}
		
		public void  LoadPlayerData (){
			if (PlayerPrefs.HasKey("LevelCurrent")){
				playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
			}
			if (PlayerPrefs.HasKey("LevelEnded")){
				playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
			}
			if (PlayerPrefs.HasKey("Score")){
				playerInfo.Score = PlayerPrefs.GetInt("Score");
			}
			
			
			// Level fields keep their current values when a key is missing, but the player stats
			// fall back to defaults: level 1, health 40, energy 80 and food 40.
			if (PlayerPrefs.HasKey("PLEVEL")) {
				playerInfo.PLEVEL  =  PlayerPrefs.GetInt("PLEVEL");
			} else {
				playerInfo.PLEVEL = 1;
			}
			if (PlayerPrefs.HasKey("PHEALTH")) {
				playerInfo.PHEALTH  =  PlayerPrefs.GetInt("PHEALTH");
			} else {
				playerInfo.PHEALTH = 40;
			}
			if (PlayerPrefs.HasKey("PENERGY")) {
				playerInfo.PENERGY  =  PlayerPrefs.GetInt("PENERGY");
			} else {
				playerInfo.PENERGY = 80;
			}
			if (PlayerPrefs.HasKey("PFOOD")) {
				playerInfo.PFOOD  =  PlayerPrefs.GetInt("PFOOD");
			} else {
				playerInfo.PFOOD = 40;
			}
			
		}
		void  SavePlayerData (){
			PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
			PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
			PlayerPrefs.SetInt("Score", playerInfo.Score);
			
			// Each stat is raised to a floor before saving, and the in-memory value changes too: a
			// default health of 40 is stored as 50.
			if (playerInfo.PHEALTH < 50) { playerInfo.PHEALTH = 50; }
			PlayerPrefs.SetInt("PHEALTH", playerInfo.PHEALTH);
			if (playerInfo.PENERGY < 75) { playerInfo.PENERGY = 75; }
			PlayerPrefs.SetInt("PENERGY", playerInfo.PENERGY);
			if (playerInfo.PFOOD < 50) { playerInfo.PFOOD = 50; }
			PlayerPrefs.SetInt("PFOOD", playerInfo.PFOOD);
			// Writes the value read from the money key under a separate XP key.
			PlayerPrefs.SetInt("XP", playerInfo.XP);
			PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
			
			Debug.Log ("L"+ playerInfo.PLEVEL  + " XP" +  playerInfo.XP + "  H" + playerInfo.PHEALTH + " E" + playerInfo.PENERGY + " F" + playerInfo.PFOOD);
		}
		int  GetLevelStar (){			
			int  stars = 0;
			// For LevelCurrent 2 the key is lvl2; a level with no saved key reports 0 stars.
			var strLevel = "lvl" + playerInfo.LevelCurrent.ToString();
			if ( PlayerPrefs.HasKey( strLevel )){
				stars = PlayerPrefs.GetInt(strLevel);
			}
			return stars;
		}
		void  SetLevelStar (int  stars){
			int  prev = 0;
			var strLevel = "lvl" + playerInfo.LevelCurrent.ToString();
			// Keeps the best rating: an existing value is overwritten only by a higher count, and
			// a missing key is always written.
			if ( PlayerPrefs.HasKey( strLevel )){
				prev = PlayerPrefs.GetInt(strLevel);
				if (prev < stars){
					PlayerPrefs.SetInt(strLevel, stars);
					Debug.Log("saved stars: ");
					Debug.Log(stars);
				}
			}
			else{
				PlayerPrefs.SetInt(strLevel, stars);
				Debug.Log("saved stars: ");
				Debug.Log(stars);			}
		}

		public void OpenGameURL(string sURL)
		{
			Application.OpenURL(
                                    sURL
                              );
		}
	}
