using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;

//-----------------------------------------------------------
//-----------------------------------------------------------
public class Loader : MonoBehaviour
{
	public GameObject globals;
	public GameObject audioManager;
	public GameObject localizedTextManager;
	public GameObject saveData;
	public GameObject transitions;
	public GameObject nationData;
	public GameObject trackData;
	public GameObject aiPlayers;
	public GameObject cupData;
	public GameObject skiJumperData;
	public GameObject itemData;

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	private bool firstUpdate = false;
	private static Loader s_instance = null;
	const int SAMPLE_SIZE = 30;
	// Awake
	private void Awake()
	{
		Application.targetFrameRate = SAMPLE_SIZE;
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;

		{
			// ensure that the resoluton is the required for the first update
			QualitySettings.SetQualityLevel(2, true);

			// start the dynamic quality
			IntiailiseDynamicSupport();
		}

		if( s_instance )
		{
			GameObject canvas = GameObject.Find( "Canvas" );
			if( canvas )
			{
				TransitionManager.Instance().canvasObject = canvas;
			}
		
			Destroy(gameObject);
			return;
		}

		s_instance = this;
		DontDestroyOnLoad(this);		

		
		Instantiate(saveData, this.transform);

		Instantiate( globals, this.transform );

		Instantiate( nationData, this.transform );		


		Instantiate( audioManager, this.transform );
		Instantiate( localizedTextManager, this.transform );

		Instantiate( transitions, this.transform );


		// managers
		Instantiate( trackData, this.transform );
		Instantiate( cupData, this.transform );
		Instantiate( aiPlayers, this.transform );
		Instantiate( skiJumperData, this.transform );
		Instantiate( itemData, this.transform );


		GameObject canvasObject = GameObject.Find( "Canvas" );
		if( canvasObject )
		{
			TransitionManager.Instance().canvasObject = canvasObject;
		}

		if(SceneManager.GetActiveScene().buildIndex==(int)Globals.Scene.BOOT_LOADER)
		{
			LoadFrontend();	
		}
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	void Start()
	{
		AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID ("YOUR_APP_ID");
		AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	private bool m_isFrontendAvailable = false;
	void Update()
	{
		if(!firstUpdate)
		{
			firstUpdate = true;

			Globals.Instance().myScreenSize.x = Screen.width;
			Globals.Instance().myScreenSize.y = Screen.height;

			if( Camera.main )
			{
				Globals.Instance().myScreenWorldSize = Camera.main.ScreenToWorldPoint( Globals.Instance().myScreenSize );
			}
		}

		if(!m_isFrontendAvailable)
		{
			LoadFrontend();
		}

		// update the resolution
		DynamicResizeUpdate();
	}


	//-----------------------------------------------------------
	//-----------------------------------------------------------
	void LoadFrontend()
	{
#if UNITY_ANDROID
		if( !AndroidHasDownloadedOBB() )
		{
			return;
		}
#endif

		m_isFrontendAvailable = true;

		SceneManager.LoadScene( (int)Globals.Scene.FE );
	}

	private bool AndroidHasDownloadedOBB()
	{
#if UNITY_ANDROID
		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		
		if (expPath != null) 
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			if (mainPath == null)
			{
				string LICENSE_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
				GooglePlayDownloader.FetchOBB(LICENSE_KEY);
				return false;
			}  
		} 
#endif

		return true;

	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	IEnumerator LoadSceneAsync(int aSceneIndex)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync( aSceneIndex );

		while (!operation.isDone)
		{
			yield return null;
		}
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	public static void LoadNewScene( int aSceneIndex )
	{
		SceneManager.LoadScene( aSceneIndex );
	}
	
	// Dynamic Resolution Helpers	
	///////////////////////////////////////////////////////
	public enum Quality
	{
		FULL,
		DECENT,
		POOR,
		SHOCKING,
		UNKOWN
	};

	// new resolution
	static private int s_originalWidth = 0;
	static private int s_originalHeight = 0;

	// scale in units of 1/1024
	static private void SetNewRenderSize( int aScale )
	{
		if( s_originalWidth == 0 )
		{
			s_originalWidth = Screen.width;
			s_originalHeight = Screen.height;
		}
		
		int width = ( s_originalWidth * aScale ) >> 10;
		int heigh = ( s_originalHeight * aScale ) >> 10;
		
		if( ( width != Screen.width ) || ( heigh != Screen.height ) )
		{
			Screen.SetResolution( width, heigh, true );
		}
	}

	// dynamic quality control	
	static private bool		s_dynamicQualityEnabled = false;
	static private Quality	s_targetQuality = Quality.FULL;
	static private Quality	s_currentQuality = Quality.UNKOWN;
	
	// 'public'
	static public void EnableDynamicQuality( bool aSetting )
	{
		s_dynamicQualityEnabled = aSetting;
	}
	
	// get current setting
	static public Quality getDynamicQuality()
	{
		return s_currentQuality;
	}
	
	const string QUALITY_KEY_NAME = "RenderQuality";
	static private void IntiailiseDynamicSupport()
	{
		if( s_currentQuality == Quality.UNKOWN )
		{
			s_currentQuality = Quality.FULL;

			s_targetQuality = (Quality)PlayerPrefs.GetInt( QUALITY_KEY_NAME, (int)s_targetQuality );
			EnableDynamicQuality( true );
		}
		
		// initially set resoltion
		DynamicResizeApply();
	}

	// history
	static float[] s_sampleList = null;
	static float 	s_sampleTotal = 0.0f;
	static int 		s_sampleIndex = 0;
	static bool		s_sampleWrapped = false;
	
	static private void DynamicResizeUpdate()
	{
		if( s_dynamicQualityEnabled )
		{
			if( s_sampleList == null )
			{
				s_sampleList = new float[SAMPLE_SIZE];
				s_sampleTotal = 0.0f;
				s_sampleIndex = 0;
				s_sampleWrapped = false;
			}
			
			// quality check
			float total = s_sampleTotal;
			
			if( s_sampleWrapped )
			{
				total -= s_sampleList[s_sampleIndex];
			}
			
			// can be NaN
			float deltaTime = Time.deltaTime;
			
			if( deltaTime < 0.005f )
				deltaTime = 0.005f;
			else
			if (deltaTime > 0.1f)
				deltaTime = 0.1f;
			
			total += deltaTime;
						
			// ok now re-add and increment index
			s_sampleList[s_sampleIndex] = deltaTime;
			s_sampleTotal = total;
			s_sampleIndex++;
			
			if( s_sampleIndex == SAMPLE_SIZE )
			{
				s_sampleIndex = 0;
				s_sampleWrapped = true;
			}
			
			// update the step
			if( s_sampleWrapped )
			{
				Quality currentQuality = s_currentQuality;

				total /= (float)SAMPLE_SIZE;
				
				// anything more than 0.05s and we will downgrade
				if( ( currentQuality != Quality.SHOCKING ) && ( total > 0.05f ) )
				{
					currentQuality = (Quality)((int)currentQuality+1);
				}

				if( currentQuality > s_targetQuality )
				{
					s_targetQuality = currentQuality;
				}
				
				// perform the resize
				DynamicResizeApply();
			}
		}
	}
	
	// perform the resize
	static public void DynamicResizeApply()
	{
		if( s_dynamicQualityEnabled )
		{
			if( s_currentQuality != s_targetQuality )
			{
				s_currentQuality = s_targetQuality;

				PlayerPrefs.SetInt( QUALITY_KEY_NAME, (int)s_currentQuality );

				int nativeScale = 1024;
				
				// perform the transition
				switch( s_currentQuality )
				{
					case Quality.FULL:
					{
						nativeScale = 1024;
						break;
					}
					case Quality.DECENT:
					{
						nativeScale = 800;
						break;
					}
					case Quality.POOR:
					{
						nativeScale = 640;
						break;
					}
					case Quality.SHOCKING:
					{
						nativeScale = 512;
						break;
					}
				}
				
				SetNewRenderSize( nativeScale );
			}
		}		
	}
    
}
