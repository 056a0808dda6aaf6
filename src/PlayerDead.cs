/*
 * Ends a run when the player enters this trigger. It sets the Death flag that PlatformDead checks
 * and enables a particle effect chosen by the stored color name. It then hides the player, resets
 * the time scale, removes the wind zone, plays the death sound and opens the game-over menu.
 * Finally it saves any score that beats its stored high score, shows the high score for the
 * current mode, and writes the death count to the Ads key that AdsController watches.
 */
using TMPro;
using UnityEngine;

public class PlayerDead : MonoBehaviour
{
    public AudioClip DeathSound;
    public GameObject UI = null;
    public GameObject Windzone1;
    public GameObject Player;
    public GameObject HiScoreGO;
    public GameObject HiScoreGO2;
    public GameObject PlayerDead1 = null;
    AudioSource DeathSoundSource;
    public Animator GameOverMenu = null;
    public Animator HiScore = null;
    public Animator HiScore2 = null;
    public TextMeshProUGUI text = null;
    public TextMeshProUGUI text2 = null;
    /// <summary>
    /// Static, so the count survives scene reloads but starts again at 0 when the app starts.
    /// </summary>
    static int Deaths = 0;
    public MeshRenderer PlayerColor;
    public GameObject[] Particles;

    void Start()
    {
        // Clearing Death at scene start lets platform packs be destroyed again in the new run.
        PlayerPrefs.SetInt("Death", 0);
        DeathSoundSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPrefs.SetInt("Death", 1);
            // Each name maps to one Particles slot; a name matching no branch enables nothing.
            if (PlayerPrefs.GetString("Particles") == "White")
                Particles[0].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "Red")
                Particles[1].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "Blue")
                Particles[2].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "Purple")
                Particles[3].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "DarkBlue")
                Particles[4].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "DarkPurple")
                Particles[5].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "Black")
                Particles[6].SetActive(true);

            if (PlayerPrefs.GetString("Particles") == "Orange")
                Particles[7].SetActive(true);
            
            // Undoes the speed-ups from PlatformDead and the level-ups, so the menu runs at normal
            // speed.
            Time.timeScale = 1f;
            other.gameObject.SetActive(false);
            Destroy(Windzone1);
            DeathSoundSource.PlayOneShot(DeathSound);
            UI.SetActive(true);
            GameOverMenu.SetBool("GameOver", true);
            // Both scores are compared whatever the mode; the mode only decides which one is
            // shown.
            if (PlayerPrefs.GetInt("High Score") < Player.GetComponent<PlayerController>().textint)
                PlayerPrefs.SetInt("High Score", Player.GetComponent<PlayerController>().textint);
            if (PlayerPrefs.GetInt("High Score2") < Player.GetComponent<PlayerController>().textint2)
                PlayerPrefs.SetInt("High Score2", Player.GetComponent<PlayerController>().textint2);
            if (PlayerPrefs.GetInt("LevelsMode", 0) == 0)
            {
                text.text = PlayerPrefs.GetInt("High Score").ToString();
                HiScoreGO.SetActive(true);
                HiScore.SetBool("Dead", true);
            }
            if (PlayerPrefs.GetInt("LevelsMode", 0) == 1)
            {
                text2.text = PlayerPrefs.GetInt("High Score2").ToString();
                HiScoreGO2.SetActive(true);
                HiScore2.SetBool("Dead", true);
            }
            Deaths++;
            // Ads gets the running total: the fifth death writes 5, which AdsController acts on.
            PlayerPrefs.SetInt("Ads", Deaths);
        }
    }
}
