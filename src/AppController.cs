using System.Collections.Generic;
using GooglePlayGames;
using Zenvitia.Cinquillo;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Single app-wide controller; other scripts reach it through GetInstance, which creates it on
/// first use and keeps it alive across scenes.
/// </summary>
public class AppController : MonoBehaviour
{

    #region Atributtes
	public const string gameObjectId = "AppController"; //Nombre de la entidad
	public const string nameFileUserPersistence = "User"; //Archivo para guardar datos de usuario
	public const string settingsFilePersistence = "Settings"; //Archivo para guardar datos de configuraciones
    public bool loadData = false; //Si pudo cargar datos. Puede que el archivo no exista
	
	private static AppController gameController = null; //Instancia de la entidad

	#endregion

    #region Properties

	public User user { get; set; } //Usuario del juego

    public SoundController soundController { get; private set; }
	
	public PublicityController publicityController { get; private set; }

    public LeaderboardController leaderboardController { get; private set; }
    
	public TranslatorController translatorController { get; private set; }

    public int cardDistribute { get; set; }

    public int maxPlayer { get; set; }

    public List<string> nameList {get; set;}

	#endregion

    #region Methods

	/// <summary>
	/// Lazily creates the controller on a new GameObject, so callers never get null; Awake runs
	/// during AddComponent, before this returns.
	/// </summary>
	public static AppController GetInstance()
	{
		//Retorna la instancia del controlador de juego
		
		if(gameController == null) //Si no existe se crea
		{
			GameObject controlador = new GameObject(gameObjectId);
			gameController = controlador.AddComponent<AppController>();
		}
		
		return gameController;
	}

	#endregion

	#region Monobehaviour

	/// <summary>
	/// Sub-controllers are added before LoadGame so they exist on this object before any of them
	/// can be used.
	/// </summary>
	void Awake()
    {
        soundController = gameObject.AddComponent<SoundController>();
		publicityController = gameObject.AddComponent<PublicityController>();
		leaderboardController = gameObject.AddComponent<LeaderboardController>();	
		translatorController = gameObject.AddComponent<TranslatorController>();

		LoadGame();  //Carga el usuario
		
		// Activates Play Games as the Social platform; LeaderboardController casts Social.Active
		// to PlayGamesPlatform and relies on this.
		PlayGamesPlatform.Activate();
    
        LoadListName();

        // Without this the controller and its sub-controllers would be destroyed on each scene
        // load and GetInstance would build a fresh one.
        DontDestroyOnLoad(gameObject); //La entidad no se elimina al cargar las escenas
        
    }

    private void LoadListName()
    {
        nameList = new List<string>();
        nameList.Add("James");
        nameList.Add("John");
        nameList.Add("Robert");
        nameList.Add("Michael");
        nameList.Add("Mary");
        nameList.Add("David");
        nameList.Add("Linda");
        nameList.Add("Patricia");
        nameList.Add("Lisa");
        nameList.Add("Susan");
        nameList.Add("Blanca");
        nameList.Add("Alfonso");
        nameList.Add("Felipe");
        nameList.Add("Marina");
        nameList.Add("Luna");
        nameList.Add("Daida");
        nameList.Add("Stefanie");
        nameList.Add("Vicente");
        nameList.Add("Emerick");
        nameList.Add("Emily");
        nameList.Add("Walter");
        nameList.Add("Pedro");
    }

    void Start()
    {
		// A stored code of 0 means no notification was ever scheduled, so there is nothing to
		// cancel.
		if(CurrentCodeNotification() != 0)
			LocalNotificationAndroid.CancelNotification(CurrentCodeNotification());

		// The value 2 is written only after a successful sign-in, so silent sign-in is tried only
		// for players who signed in before.
		if(PlayerPrefs.GetInt("Authenticate") == 2)
			AuthenticateGoogle(); //Autenticar para guardar puntuación Alta
        
    }

	/// <summary>
	/// Leaves loadData true whenever a user exists on disk or a new one was saved.
	/// </summary>
	private void LoadGame()
	{
		//Carga el usuario
		
		User userLoad = (User)Persistence.LoadFromDisk(nameFileUserPersistence); //Se obtiene el usuario de un archivo externo

		if(userLoad != null) //Si el archivo existe y se cargo correcto
		{
			user = userLoad; //Datos del juego ralacionados al usuario
			loadData = true;
		}
		else //Si no se pudo cargar crea un nuevo usuario
		{			
			//Datos del juego ralacionados al usuario
			user = new User();
			
			//Guarda al usuario
			if(SaveData())
				loadData = true;
		}
	}

	/// <summary>
	/// Tries the write up to three times; returns false if saving keeps failing.
	/// </summary>
	public bool SaveData()
	{
		//Guardar datos del usuario

		bool guardado = false;
		int intentos = 0;
		while(!guardado && intentos++ < 3)
		{
            //Guardado en Archivo
			guardado = Persistence.SaveToDisk(user, nameFileUserPersistence);
		}
		return guardado;
	}

	public void AuthenticateGoogle(bool leaderboar = false,bool achievements = false)
	{
		//Autenticar con la cuenta de Google
			
		PlayGamesPlatform.Activate();	
		// Result arrives asynchronously; the leaderboard is shown only from inside this callback,
		// after sign-in succeeded.
		Social.localUser.Authenticate((bool success) =>
        {
			if (success)
			{
				if(PlayerPrefs.GetInt("Authenticate") != 2)
				   PlayerPrefs.SetInt("Authenticate",2); //Indica que se autentico una vez

				if(leaderboar)
					PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
			}
			
		});		
	}

	/// <summary>
	/// Each call hands out a new code, one above the last stored value; with no stored key it
	/// starts at 1.
	/// </summary>
	private int CreateCodeNotification()
    {
        int codeNotification = PlayerPrefs.GetInt("codeNotification");  
        codeNotification++;

        PlayerPrefs.SetInt("codeNotification", codeNotification);

        return codeNotification;
    }

    /// <summary>
    /// Returns the code of the most recently scheduled notification, or 0 if none was ever created.
    /// </summary>
    private int CurrentCodeNotification()
    {
        return PlayerPrefs.GetInt("codeNotification");
    }


    /// <summary>
    /// Seconds in one day: 60 * 60 * 24 = 86400, used as both the first delay and the repeat
    /// interval.
    /// </summary>
    int timeNotification = 60 * 60 * 24;

    void OnApplicationQuit()
    {
		// A reminder scheduled on going to the background is replaced, so only one repeats.
		if(CurrentCodeNotification() != 0)
			LocalNotificationAndroid.CancelNotification(CurrentCodeNotification());
		LocalNotificationAndroid.SendRepeatingNotification(CreateCodeNotification(), 
        timeNotification, timeNotification, "EL Cinquillo", translatorController.currentLanguage["NotificacionMsg"], new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
    }
	
	/// <summary>
	/// Going to background schedules a new daily reminder; coming back cancels only the latest one
	/// by its stored code.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {

    if (pauseStatus) // launch the notification
        {
			LocalNotificationAndroid.SendRepeatingNotification(CreateCodeNotification(), 
			timeNotification, timeNotification, "EL Cinquillo", translatorController.currentLanguage["NotificacionMsg"], new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
        }      
        else
        {
			//cancel notification when the player is back to app
            LocalNotificationAndroid.CancelNotification(CurrentCodeNotification());
        }
    }

	#endregion
}
