using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAndProgressTests
{
	static readonly Vector2 Hidden = new Vector2(10000, 0);

	static MenuManager Menu { get { return World.Get<MenuManager>("MenuManager"); } }

	static int SceneIndex { get { return SceneManager.GetActiveScene().buildIndex; } }

	const string AdsLine = "Загрузка данных..\nНе загружены данные по Crosspromo и Youtube\n<color=red>Облако недоступно</color>\n";

	[Fact]
	public void MenuHidesLoadingTextWhenAdsReportAndOpensLevelPanelOnceAfterLoadMenulLevel()
	{
		World.Load("menu");
		Host.Step();
		GameObject loading = World.Find("TextLoading");
		Assert.True(loading.activeSelf);
		Host.Step();
		Assert.False(loading.activeSelf);

		World.Load("game");
		World.Ui(() => World.GM.LoadMenulLevel());
		Host.Step();
		Assert.Equal(0, SceneIndex);
		Assert.Equal(Vector2.zero, Menu.LevelMenu.anchoredPosition);
		Assert.Equal(Hidden, Menu.MainMenu.anchoredPosition);
		Assert.Equal(0, PlayerPrefs.GetInt("param_level"));

		Host.LoadScene("menu");
		Host.Step();
		Assert.Equal(Hidden, Menu.LevelMenu.anchoredPosition);
		Assert.Equal(Vector2.zero, Menu.MainMenu.anchoredPosition);
	}

	[Fact]
	public void LeavingTheMenuBeforeTheAdsReportSendsNoCallbackToTheDestroyedMenu()
	{
		World.Load("menu");
		Host.Step();
		GameObject loading = World.Find("TextLoading");
		World.Ui(() => Menu.LoadLevel(1));
		Host.Step();
		Assert.Equal(1, SceneIndex);
		Assert.True(loading.activeSelf);
	}

	[Fact]
	public void LevelButtonsShowStarsForWonLevelsAndLocksPastTheNextOne()
	{
		World.Load("menu", ("LevelEnded", 1), ("lvl1", 3));
		Host.Step();
		MenuManager menu = Menu;
		Func<int, string, Transform> child = (i, name) => menu.lvlButton[i].transform.FindChild(name);
		Assert.Same(menu.star[3], child(0, "Image").GetComponent<Image>().sprite);
		Assert.Same(menu.star[0], child(1, "Image").GetComponent<Image>().sprite);
		for (int i = 0; i < 2; i++) {
			Assert.True(child(i, "Text").GetComponent<Text>().enabled);
			Assert.Equal("button", menu.lvlButton[i].GetComponent<Image>().sprite.name);
		}
		for (int i = 2; i < 7; i++) {
			Assert.Same(menu.star[4], child(i, "Image").GetComponent<Image>().sprite);
			Assert.False(child(i, "Text").GetComponent<Text>().enabled);
			Assert.Same(menu.blocked, menu.lvlButton[i].GetComponent<Image>().sprite);
		}
	}

	[Fact]
	public void LoadLevelStartsTheGameAtAnUnlockedLevelAndIgnoresLockedOnes()
	{
		World.Load("menu", ("LevelEnded", 1));
		Host.Step();
		World.Ui(() => Menu.LoadLevel(3));
		Assert.Equal(0, SceneIndex);
		Assert.False(PlayerPrefs.HasKey("LevelCurrent"));
		World.Ui(() => Menu.LoadLevel(2));
		Assert.Equal(1, SceneIndex);
		Assert.Equal(2, World.GM.playerInfo.LevelCurrent);

		// LevelMax is 7: past it a level stays locked whatever was finished.
		World.Load("menu", ("LevelEnded", 7));
		Host.Step();
		World.Ui(() => Menu.LoadLevel(8));
		Assert.Equal(0, SceneIndex);
		World.Ui(() => Menu.LoadLevel(7));
		Assert.Equal(7, World.GM.playerInfo.LevelCurrent);
	}

	[Fact]
	public void LoadSurvivalSavesLevelEightAndLoadsTheGame()
	{
		World.Load("menu");
		Host.Step(2);
		GameObject loading = World.Find("TextLoading");
		World.Ui(() => Menu.LoadSurvival());
		Assert.True(loading.activeSelf);
		Assert.Equal(1, SceneIndex);
		Assert.Equal(8, PlayerPrefs.GetInt("LevelCurrent"));
		Assert.Equal(8, World.GM.playerInfo.LevelCurrent);
	}

	[Fact]
	public void PanelHandlersMovePanelsGameModeIsSavedOnNextSaveAndUrlsAreOpened()
	{
		World.Load("menu");
		Host.Step();
		MenuManager menu = Menu;
		World.Ui(() => menu.HidePanel(menu.MainMenu));
		Assert.Equal(Hidden, menu.MainMenu.anchoredPosition);
		Assert.True(menu.MainMenu.gameObject.activeSelf);
		World.Ui(() => menu.ShowPanel(menu.MainMenu));
		Assert.Equal(Vector2.zero, menu.MainMenu.anchoredPosition);

		World.Ui(() => menu.SetGameMode(2));
		Assert.False(PlayerPrefs.HasKey("GAMEMODE"));
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			World.Ui(() => menu.OpenGameURL("https://example.com/menu"));
			World.Ui(() => menu.LoadLevel(1));
			World.Ui(() => World.GM.OpenGameURL(World.GM.gameURL));
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Equal(2, PlayerPrefs.GetInt("GAMEMODE"));
		Assert.Contains("OpenURL https://example.com/menu", output.ToString());
		Assert.Contains("OpenURL https://example.com/game", output.ToString());
	}

	[Fact]
	public void ChangeStateFreezesTimeForPauseWinAndLoseAndIgnoresUnknownStates()
	{
		World.Load("game");
		World.Run(0.1f);
		GameManager gm = World.GM;
		foreach ((string name, GameManager.GameState state) in new[] { ("Pause", GameManager.GameState.Pause),
			("Win", GameManager.GameState.Win), ("Lose", GameManager.GameState.Lose) }) {
			World.Ui(() => gm.ChangeState("Play"));
			Assert.Equal(GameManager.GameState.Play, gm.gameState);
			Assert.Equal(1, Time.timeScale);
			World.Ui(() => gm.ChangeState(name));
			Assert.Equal(state, gm.gameState);
			Assert.Equal(0, Time.timeScale);
		}
		World.Ui(() => gm.ChangeState("Stop"));
		Assert.Equal(GameManager.GameState.Lose, gm.gameState);
		Assert.Equal(0, Time.timeScale);

		World.Ui(() => gm.ChangeState("Pause"));
		World.Ui(() => gm.SetJoy(new Vector2(0, 1)));
		float z = World.Player.position.z;
		World.Run(0.5f);
		Assert.Equal(z, World.Player.position.z);
		World.Ui(() => gm.ChangeState("Play"));
		World.Run(0.5f);
		Assert.True(World.Player.position.z > z + 1);
	}

	[Fact]
	public void LevelRestartLevelNextAndLoadMenuLoadTheirScenesWithTimeRunning()
	{
		World.Load("game", ("LevelCurrent", 1), ("param_level", 1));
		World.Ui(() => World.GM.ChangeState("Pause"));
		World.Ui(() => World.GM.LevelRestart());
		Assert.Equal(1, SceneIndex);
		Assert.Equal(1, World.GM.playerInfo.LevelCurrent);

		World.Ui(() => World.GM.ChangeState("Win"));
		World.Ui(() => World.GM.LevelNext());
		Assert.Equal(1, SceneIndex);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelCurrent"));
		Assert.Equal(2, World.GM.playerInfo.LevelCurrent);

		World.Ui(() => World.GM.ChangeState("Lose"));
		World.Ui(() => World.GM.LoadMenu());
		Assert.Equal(0, SceneIndex);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
		Host.Step();
		Assert.Equal(Hidden, Menu.LevelMenu.anchoredPosition);
	}

	[Fact]
	public void TestAdsListsTheShippedBookThenRewardAndRestartWork()
	{
		World.Load("testads");
		World.Run(1);
		Text text = World.Get<Text>("CharText");
		Assert.Equal(AdsLine + "Загружены данные из <b>файла</b>\n"
			+ "0 - Red Dragon (120) <color=red>250.5</color>\n"
			+ "1 - Forest Troll (45) <color=red>80</color>\n"
			+ "2 - Old Wizard (300) <color=red>30.25</color>\n", text.text);
		Assert.False(World.Find("LoadingPanel").activeSelf);

		TestAds ads = World.Get<TestAds>("TestAds");
		World.Ui(() => ads.Reward());
		Assert.Equal("Reward\n", text.text);
		World.Ui(() => ads.Restart());
		Assert.Equal(0, SceneIndex);
	}

	[Fact]
	public void TestAdsReportsNoDataForABookWithoutTheSheetAndIgnoresOtherBooks()
	{
		World.Load("testads");
		string books = Path.Combine(Path.GetTempPath(), "books-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(books, "demo"));
		Directory.CreateDirectory(Path.Combine(books, "other"));
		File.Copy(Path.Combine(LANRIDORCloud.BooksFolder, "demo", "characters.csv"), Path.Combine(books, "other", "characters.csv"));
		LANRIDORCloud.BooksFolder = books;
		World.Run(1);
		Assert.Equal(AdsLine + "Данных в файле нет\n", World.Get<Text>("CharText").text);
		Assert.False(World.Find("LoadingPanel").activeSelf);
	}

	[Fact]
	public void ProgressSurvivesANewStartFromTheFileWithTheSaveFloors()
	{
		World.Load("game", ("money", 1000), ("PLEVEL", 3));
		World.Run(0.1f);
		// No healthMax is saved yet: a first start is full, not as after a death.
		Assert.Equal(3, World.GM.playerInfo.PLEVEL);
		Assert.Equal(new[] { 100, 100, 40 }, new[] { World.PLC.healthCurrent, World.PLC.energyCurrent, World.PLC.foodCurrent });
		// The evolve screen, where the upgrades are bought, is opened by a button.
		World.Ui(() => World.Find("EvolveScreen").SetActive(true));
		World.Ui(() => World.PLC.BuyXP("health"));
		World.Ui(() => World.GM.LevelRestart());
		string path = PlayerPrefs.FilePath;
		Host.Quit();
		PlayerPrefs.FilePath = path;
		Host.LoadScene("game");

		GameManager.PlayerData info = World.GM.playerInfo;
		Assert.Equal(500, info.XP);
		Assert.Equal(500, PlayerPrefs.GetInt("XP"));
		Assert.Equal(3, info.PLEVEL);
		Assert.Equal(50, info.PHEALTH);
		Assert.Equal(80, info.PENERGY);
		Assert.Equal(50, info.PFOOD);
		Assert.Equal(105, World.PLC.healthMax);
		Assert.Equal(105, World.PLC.healthCurrent);
		Assert.Equal(50, World.PLC.foodCurrent);
	}
}
