/*
 * Drives the main menu. A loading label stays up until the GBNHZinit load callback fires. The
 * level list opens when param_level is 1, and each level button is marked as locked, next or rated
 * from saved progress. Panels are moved rather than deactivated, and choosing a level saves
 * progress before the game scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
		public RectTransform MainMenu, LevelMenu;
		
		public Sprite blocked;
		public Sprite[] star;
		public GameObject[] lvlButton;
		
		public PlayerData playerInfo;
		
		public GameObject textLoading;
		
		[System.Serializable]
		public struct PlayerData
		{
			public int LevelCurrent,LevelEnded, LevelMax, Score;
			public int GAMEMODE;
		}

		void  Awake (){
		}
		
		void  Start (){
			textLoading.SetActive(true);
			
			GBNHZinit.AddOnLoadListener( AdsLoaded );
			
			HidePanel(LevelMenu);
			
			if (PlayerPrefs.HasKey("param_level") && PlayerPrefs.GetInt("param_level") == 1) {
				ShowPanel(LevelMenu);
				HidePanel(MainMenu);
				
				// Resetting the flag means the level list opens only on the first menu load after
				// the flag was set.
				PlayerPrefs.SetInt("param_level", 0);
			}
			LoadPlayerData();
			UpdateStars(lvlButton.Length);
		}
		public void OnDestroy()
		{
			GBNHZinit.RemoveOnLoadListener( AdsLoaded );
		}
		
		void AdsLoaded( bool ch)
		{
			textLoading.SetActive(false);
		}
		
		/// <summary>
		/// LevelMax is never read from PlayerPrefs, so it keeps the value already held in the
		/// serialized struct.
		/// </summary>
		void  LoadPlayerData (){
			if (PlayerPrefs.HasKey("LevelCurrent")){
				playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
			}
			if (PlayerPrefs.HasKey("LevelEnded")){
				playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
			}
			if (PlayerPrefs.HasKey("Score")){
				playerInfo.Score = PlayerPrefs.GetInt("Score");
			}
			if (PlayerPrefs.HasKey("GAMEMODE")){
				playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
			}
		}
		
		public void  SetGameMode ( int  a  ){
			// Changes memory only; the mode is stored by the next SavePlayerData, which runs when
			// a level or survival mode loads.
			playerInfo.GAMEMODE = a;
		}

		void  SavePlayerData (){
			PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
			PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
			PlayerPrefs.SetInt("Score", playerInfo.Score);
			PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
		}
		
		// method for new panel enabling
		public void  ShowPanel ( RectTransform  panelRect  ){
			panelRect.anchoredPosition  =  Vector2.zero;
		}

		// method for new panel disabling
		public void  HidePanel ( RectTransform  panelRect  ){
			 // Shifting the panel 10000 units on x keeps it active but off-screen.
			 panelRect.anchoredPosition  =  new Vector2(10000,0);
		}

		
		// This method for loading new scene
		public void  LoadLevel ( int  levelID  ){
			// A level opens only if it is at most one past the last finished level and within
			// LevelMax. With LevelEnded 2 and LevelMax 7, IDs up to 3 load; other IDs are ignored.
			if (levelID <= playerInfo.LevelEnded + 1 && levelID <= playerInfo.LevelMax){
				playerInfo.LevelCurrent = levelID;
				SavePlayerData();
				textLoading.SetActive(true);
				Debug.Log("Level " + levelID + " loaded");
				Application.LoadLevel("game");
			}
		}
		
		public void  LoadSurvival (){
			Debug.Log ("SURVIVAL MODE ACTIVATED");
			playerInfo.LevelCurrent = 8;
			SavePlayerData();
			textLoading.SetActive(true);
			Application.LoadLevel("game");
		}
		
		void  UpdateStars ( int  n  ){
			for (int i = 0; i < n; i++){
				// Button i stands for level i+1. With LevelEnded 2, buttons 0 and 1 show saved
				// stars, button 2 shows star[0] as the next level, and higher buttons are locked
				// with star[4], so star needs at least five sprites.
				if (i > playerInfo.LevelEnded || playerInfo.LevelMax <= i){
					lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
					lvlButton[i].transform.FindChild("Text").GetComponent<Text>().enabled = false;
					lvlButton[i].GetComponent<Image>().sprite = blocked;
				}else{
					if (i == playerInfo.LevelEnded){
						lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];
					}else{
						int  starInt = 0;
						var strLevel = "lvl" + (i+1).ToString();
						if ( PlayerPrefs.HasKey( strLevel )){
							starInt = PlayerPrefs.GetInt(strLevel);
						}
						if (starInt >= 0 && starInt < 4)
							lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[starInt];
					}
				}
			}
		}
	
		public void OpenGameURL(string sURL)
		{
			Application.OpenURL(
                                   sURL
                              );
		}
		
	}
