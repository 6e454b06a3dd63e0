/*
 * Holds gameplay state shared across scenes: the mode, the chosen car, and flags for jump, race
 * end, crash and pause. Gameplay code calls UseJump, EndRace, Crash and Restart, which update the
 * flags and raise matching static events. ExitGameplay clears those events, the flags and the
 * quality delegate when play ends. The instance is created on first access and kept across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public enum GameMode { Freeride, Police, Checkpoints, TimeRace, Hunter, Mission, DailyBonus, Bot }
	private static GameManager instance;

	public GameMode currentGameMode;
	public CarManager.PlayerCar currentPlayerCar;
	[SerializeField] public GameObject homelessRagdoll;

	private RCC_CarControllerV3 _player;

    public bool firstView;

	public bool useJump;

	public float timeUsingJump = 5f;

    public bool endRace;

    public bool crash;

    public bool pause;

    public delegate void OnUseJump();
	public static event OnUseJump onUseJump;
	/// <summary>
	/// When at least one nitro remains, spends one through GamePurchaseManager, raises onUseJump
	/// and returns true. With zero nitro it clears useJump and returns false.
	/// </summary>
	public bool UseJump () {
		if (GamePurchaseManager.Instance.GetNitro() > 0) {
			GamePurchaseManager.Instance.UseNitro();
			onUseJump();
			return true;
		} else {
			useJump = false;
			return false;
		}
	}

    public delegate void OnEndRace();
    public static event OnEndRace onEndRace;
    public void EndRace()
    {
        endRace = true;
        if(onEndRace != null)
        onEndRace();
        Debug.Log("End Race gamemanager");
    }


    public delegate void OnCrash();
    public static event OnCrash onCrash;
    /// <summary>
    /// A crash also sets endRace, so endRace is true after either call. Restart clears both flags.
    /// </summary>
    public void Crash()
    {
        endRace = true;
        crash = true;
        if (onCrash != null)
            onCrash();
        Debug.Log("Crash gamemanager");
    }

    public delegate void OnRestart();
    public static event OnRestart onRestart;
    public void Restart()
    {
        onRestart();
        endRace = false;
        crash = false;
        Debug.Log("SecondChanse gamemanager");
    }

    public void ExitGameplay()
    {
        pause = false;
        onUseJump = null;
        onCrash = null;
        onEndRace = null;
        onRestart = null;
        endRace = false;
        crash = false;
        useJump = false;
        QualityManager.Instance.NullDelegate();
        Debug.Log("Exit gameplay gamemanager");
    }
	// Singleton
	public static GameManager Instance {
		// On first access, creates a GameObject carrying this component and keeps it across scene
		// loads. Later accesses return the same instance.
		get {
			if (instance == null) {
				GameObject GM_Object = new GameObject ("GameManager");
				instance = GM_Object.AddComponent<GameManager> ();
				DontDestroyOnLoad (GM_Object);
			}

			return instance;
		}
	}
    
    public GameManager()
    {
        // The first constructed instance becomes the singleton; later ones leave it unchanged.
        if (instance != null) return;
        instance = this;
    }

    public RCC_CarControllerV3 player
    {
        get {
			// Unity's null check also catches a destroyed car. The car is then looked up again
			// from the object holding SetPlayerOnTraffic, and the result is cached.
			if (!_player)
            {
                SetPlayerOnTraffic playerCar = (SetPlayerOnTraffic)FindObjectOfType(typeof(SetPlayerOnTraffic));
                _player = playerCar.GetComponent<RCC_CarControllerV3>();
            }
			return _player;
		}
		set {
			_player = value;
		}
    }
}
