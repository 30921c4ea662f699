/*
 * Shows a loading panel and a status text while two loaders report in. OnEnable subscribes to the
 * GBNHZinit and LANRIDORCloud load events, and OnDisable unsubscribes. Each callback appends a
 * line chosen by its success flag. The ads callback hides the panel directly, but the cloud
 * callback hides it only once the ads flag is also set.
 */
using UnityEngine;

#region Using Statement

using UnityEngine.SceneManagement;
using UnityEngine.UI;

#endregion

public class TestAds : MonoBehaviour
{
	#region Serialized Fields

	[SerializeField]

	private GameObject	loadingPanel;
	[SerializeField]

	private Text		charText;
				

	[SerializeField]

	private string		bookId;

	#endregion
	
	#region Private Fields

	private bool		adsLoaded;
	private bool		balanceLoaded;

	#endregion

	#region Unity Lifecycle

	private void Start()
	{
		charText.text = "Загрузка данных..\n";
	}

	private void OnEnable()
	{
		loadingPanel.SetActive(true);

		GBNHZinit.AddOnLoadListener( OnAdsLoad );
		LANRIDORCloud.AddOnLoadListener( OnLoad );
	}

	private void OnDisable()
	{
		GBNHZinit.RemoveOnLoadListener( OnAdsLoad );
		LANRIDORCloud.RemoveOnLoadListener( OnLoad );
	}
	
	#endregion

	#region Public Methods
	[System.Serializable]
	public class CharInfo
	{
		public string name;
		public int age;
		public float health;
	}
	#endregion
	void OnAdsLoad(bool ok)
	{
		charText.text += !ok ?
			"Не загружены данные по Crosspromo и Youtube\n" :
			"Загружены данные по Crosspromo и Youtube\n" ;
		
		adsLoaded = true;
				
		loadingPanel.SetActive( false );
	}
	
	#region Private Callback Methods

	private void OnLoad( string id, bool succsess )
	{
		// Callbacks for other sheet ids are ignored, so only the load for bookId updates the text.
		if (id == bookId)
		{
			var infos = LANRIDORCloud.ReadSheet<CharInfo>( bookId, "characters" );
						
			// A null result means there are no rows; the success flag then only picks which status
			// line is shown.
			if (infos != null)
			{
				charText.text += !succsess ?
					"<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n" :
					"Облако доступно\nЗагружены данные из <b>облака</b>\n";
				
				for (int i = 0; i < infos.Length; i++)
				{
					var message = charText.text;
					
					// Each row is appended as index - name (age), followed by the health value
					// wrapped in red rich-text tags.
					charText.text = 
						message
						+ i.ToString()
						+ " - "
						+ infos[i].name
						+ " ("
						+ infos[i].age
						+ ") <color=red>"
						+ infos[i].health
						+ "</color>"
						+ "\n";
				}
			}
			else
			{
				charText.text += !succsess ?
					"<color=red>Облако недоступно</color>\nДанных в файле нет\n" :
					"Облако доступно\nДанных нет\n" ;
			}
						
			balanceLoaded = true;
			if (adsLoaded)
			{
				loadingPanel.SetActive( false );
			}
		}

	}



	#endregion
	
	#region Public Methods

	public void Restart()
	{
		loadingPanel.SetActive( true );

		SceneManager.LoadScene( 0 );
	}

	public void Reward()
	{						
		charText.text = "Reward\n";
	}
	
	#endregion
}
