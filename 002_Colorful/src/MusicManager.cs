/*
 * Plays menu or gameplay tracks through one AudioSource that lasts across scenes. EnableMenuMusic
 * and EnableGamePlayMusic pick a random clip from their set and flag a change. Update then fades
 * the volume to near zero, starts the new clip, and fades up to the settings volume. When a clip
 * ends, Update plays another from the same set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	private bool playingMusic = true;

	public AudioSource source;

	public AudioClip[] menuMusic;
	public AudioClip[] gameplayMusic;

	private AudioClip nextClip;

	private bool playedMenu;
	private bool playedGameplay;

	private int playedClipIndex;

	private bool changeMusic;

	private float maxVolume;

	private void Awake ()
	{
		Instance = gameObject.GetComponent<MusicManager> ();
		DontDestroyOnLoad (gameObject);
    }

	public void EnableMenuMusic ()
	{
		playedClipIndex = Random.Range (0, menuMusic.Length);
		nextClip = menuMusic [playedClipIndex];
		playingMusic = true;
		playedMenu = true;
		playedGameplay = false;
		changeMusic = true;
		Debug.Log ("Enable menu music");
	}

	public void EnableGamePlayMusic ()
	{
		playedClipIndex = Random.Range (0, gameplayMusic.Length);
		nextClip = gameplayMusic [playedClipIndex];
		playingMusic = true;
		playedMenu = false;
		playedGameplay = true;
		changeMusic = true;
		Debug.Log ("Enable gameplay music");
	}

	public void StopPlayingMusic ()
	{
		playingMusic = false;
	}

	private void Start ()
	{
		source.volume = 0;
	}

	private void Update ()
	{
		maxVolume = SettingsManager.Instance.musicVolume;

		// While a change is pending, the volume falls until it is 0.01 or lower. After
		// StopPlayingMusic it keeps falling toward zero every frame. Unscaled time keeps fades
		// running while timeScale is 0.
		if (changeMusic && source.volume > 0.01f || !playingMusic) {
			source.volume = Mathf.Lerp (source.volume, 0, 5 * Time.unscaledDeltaTime);
			return;
		}

		if (changeMusic) {
			source.clip = nextClip;
			source.Play ();
			changeMusic = false;
		}

		else {
			if (!source.isPlaying) {
				int rnd;

				if (playedMenu) {
					rnd = Random.Range (0, menuMusic.Length);

					// Rerolls to avoid repeating the previous clip. With a single clip the repeat
					// is allowed, so the loop ends.
					while (rnd == playedClipIndex && menuMusic.Length > 1) {
						rnd = Random.Range (0, menuMusic.Length);
					}

					playedClipIndex = rnd;
					source.clip = menuMusic [rnd];
				}

				else if (playedGameplay) {
					rnd = Random.Range (0, gameplayMusic.Length);

					while (rnd == playedClipIndex && gameplayMusic.Length > 1) {
						rnd = Random.Range (0, gameplayMusic.Length);
					}

					playedClipIndex = rnd;
					source.clip = gameplayMusic [rnd];
				}

				source.Play ();
			}

		}

		// Each frame closes 5 times unscaled deltaTime of the gap to maxVolume, about 8% at 60
		// fps.
		source.volume = Mathf.Lerp (source.volume, maxVolume, 5 * Time.unscaledDeltaTime);
	}
}
