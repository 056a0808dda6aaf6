/*
 * Runs the same game-over sequence as PlayerDead: Death flag, normal time scale, wind zone
 * removal, death sound, menu, and high score update and display. Unlike PlayerDead, it leaves the
 * player active, enables no particles and does not change the Ads counter.
 */
using TMPro;
using UnityEngine;

public class PlayerDead1 : MonoBehaviour
{
    public AudioClip DeathSound;
    public GameObject UI = null;
    public GameObject Windzone1;
    public GameObject Player;
    public GameObject HiScoreGO;
    public GameObject HiScoreGO2;
    AudioSource DeathSoundSource;
    public Animator GameOverMenu = null;
    public Animator HiScore = null;
    public Animator HiScore2 = null;
    public TextMeshProUGUI text = null;
    public TextMeshProUGUI text2 = null;

    void Start()
    {
        // PlayerDead writes Death = 0 in Start too, so either one clears the flag when the scene
        // starts.
        PlayerPrefs.SetInt("Death", 0);
        DeathSoundSource = GetComponent<AudioSource>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPrefs.SetInt("Death", 1);
            Time.timeScale = 1f;
            Destroy(Windzone1);
            DeathSoundSource.PlayOneShot(DeathSound);
            UI.SetActive(true);
            GameOverMenu.SetBool("GameOver", true);
            // Unset high scores read as 0, so any positive score is saved at the first death.
            if (PlayerPrefs.GetInt("High Score") < Player.GetComponent<PlayerController>().textint)
                PlayerPrefs.SetInt("High Score", Player.GetComponent<PlayerController>().textint);
            if (PlayerPrefs.GetInt("High Score2") < Player.GetComponent<PlayerController>().textint2)
                PlayerPrefs.SetInt("High Score2", Player.GetComponent<PlayerController>().textint2);
            // Only LevelsMode 0 or 1 shows a high-score panel; any other value shows none.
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
        }
    }
}
