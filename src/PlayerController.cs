/*
 * Moves the player sideways by touch drag once it has landed, and scores each collision with a
 * Platform-tagged object. In endless mode it adds 10 points to textint; in levels mode it adds
 * them to textint2. In levels mode, hitting a multiple of 500 up to 4000 runs a level-up step.
 * That step plays a sound, raises Time.timeScale and swaps the active level object and its
 * animation. It also recolors the camera background, swaps the player and trail materials, and
 * stores a particle color name. PlayerDead reads textint and textint2 for high scores, and
 * "Particles" to pick death effects.
 */
using UnityEngine;
using TMPro;

public class PlayerController : MonoBehaviour
{
    public GameObject Player;
    public GameObject Level1;
    public Animator Level1Anim;
    public GameObject Level2;
    public Animator Level2Anim;
    public GameObject Level3;
    public Animator Level3Anim;
    public GameObject Level4;
    public Animator Level4Anim;
    public GameObject Level5;
    public Animator Level5Anim;
    public GameObject Level6;
    public Animator Level6Anim;
    public GameObject Level7;
    public Animator Level7Anim;
    public AudioSource LevelUp;
    public AudioClip LevelUpAudio;
    
    public float speed;
    /// <summary>
    /// Set by the first platform collision and never cleared here.
    /// </summary>
    bool Landed;
    
    public TextMeshProUGUI text;
    public TextMeshProUGUI text2;
    /// <summary>
    /// Endless-mode score shown in text; PlayerDead reads it on death.
    /// </summary>
    public int textint;
    /// <summary>
    /// Levels-mode score shown in text2; its exact values drive the level-up steps below.
    /// </summary>
    public int textint2;

    public MeshRenderer PlayerMaterial;
    public TrailRenderer PlayerTrail;
    /// <summary>
    /// Slots 0 to 7 are body materials and 8 to 15 are trail materials, paired by level: level n
    /// uses n-1 and n+7.
    /// </summary>
    public Material[] Materials;
    /// <summary>
    /// Touch steering works only after the first platform hit sets Landed.
    /// </summary>
    void FixedUpdate()
    {
        if (Landed == true)
        {
            if (Input.touchCount > 0)
            {
                // Horizontal movement of the first touch since the last frame, in pixels; it is
                // negated before translating in the player's local space.
                float moveSpeed = Input.GetTouch(0).deltaPosition.x;
                // Distance scales with drag, speed and the fixed step: a 20 pixel drag with speed
                // 1 and step 0.02 moves 0.4 units.
                Player.transform.Translate(new Vector2(-moveSpeed, 0f) * speed * Time.fixedDeltaTime);
                // Keeps world x between 2.451 and 8.534, leaving y and z unchanged.
                Player.transform.position = new Vector3(Mathf.Clamp(Player.transform.position.x, 2.451f, 8.534f), Player.transform.position.y, Player.transform.position.z);
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Only Platform-tagged objects score, and each new collision, including a repeat bounce on
        // the same platform, adds 10.
        if (collision.gameObject.tag == "Platform")
        {
            Landed = true;
            if (PlayerPrefs.GetInt("LevelsMode", 0) == 0)
            {
                textint += 10;
                text.text = textint.ToString();
            }
            // These are two separate checks, so a LevelsMode value other than 0 or 1 scores
            // nothing.
            if (PlayerPrefs.GetInt("LevelsMode", 0) == 1)
            {
                textint2 += 10;
                text2.text = textint2.ToString();
                // Thresholds are tested for equality; stepping by 10 from 0 lands on each one
                // exactly once.
                if (textint2 == 500)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    // The time scale rises by 0.5 per level, from 2 at 500 to 5.5 at 4000; a death
                    // resets it to 1.
                    Time.timeScale = 2f;
                    Level1.SetActive(true);
                    Level1Anim.SetBool("level", true);
                    // The Blue, Yellow and Green background flags stay set in PlayerPrefs after
                    // the run; later levels set no such flag.
                    PlayerPrefs.SetInt("BlueBackground", 1);
                    Camera.main.backgroundColor = new Color32(104, 156, 195, 255);
                    PlayerMaterial.material = Materials[0];
                    PlayerTrail.material = Materials[8];
                    // PlayerDead compares this name to enable the matching particle object on
                    // death.
                    PlayerPrefs.SetString("Particles", "White");
                }
                if (textint2 == 1000)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 2.5f;
                    Level1.SetActive(false);
                    Level2.SetActive(true);
                    Level2Anim.SetBool("level", true);
                    PlayerPrefs.SetInt("YellowBackground", 1);
                    Camera.main.backgroundColor = new Color32(234, 190, 68, 255);
                    PlayerMaterial.material = Materials[1];
                    PlayerTrail.material = Materials[9];
                    PlayerPrefs.SetString("Particles", "Purple");
                }
                if (textint2 == 1500)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 3f;
                    Level2.SetActive(false);
                    Level3.SetActive(true);
                    Level3Anim.SetBool("level", true);
                    PlayerPrefs.SetInt("GreenBackground", 1);
                    Camera.main.backgroundColor = new Color32(173, 200, 99, 255);
                    PlayerMaterial.material = Materials[2];
                    PlayerTrail.material = Materials[10];
                    PlayerPrefs.SetString("Particles", "Blue");
                }
                if (textint2 == 2000)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 3.5f;
                    Level3.SetActive(false);
                    Level4.SetActive(true);
                    Level4Anim.SetBool("level", true);
                    Camera.main.backgroundColor = new Color32(200, 40, 40, 255);
                    PlayerMaterial.material = Materials[3];
                    PlayerTrail.material = Materials[11];
                    PlayerPrefs.SetString("Particles", "Black");
                }
                if (textint2 == 2500)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 4f;
                    Level4.SetActive(false);
                    Level5.SetActive(true);
                    Level5Anim.SetBool("level", true);
                    Camera.main.backgroundColor = new Color32(124, 72, 135, 255);
                    PlayerMaterial.material = Materials[4];
                    PlayerTrail.material = Materials[12];
                    PlayerPrefs.SetString("Particles", "Orange");
                }
                // At 3000 the same Level4, Level5 and Level5Anim calls as at 2500 run; only the
                // speed, colors, materials and particle name differ.
                if (textint2 == 3000)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 4.5f;
                    Level4.SetActive(false);
                    Level5.SetActive(true);
                    Level5Anim.SetBool("level", true);
                    Camera.main.backgroundColor = new Color32(88, 108, 125, 255);
                    PlayerMaterial.material = Materials[5];
                    PlayerTrail.material = Materials[13];
                    PlayerPrefs.SetString("Particles", "DarkBlue");
                }
                if (textint2 == 3500)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 5f;
                    Level5.SetActive(false);
                    Level6.SetActive(true);
                    Level6Anim.SetBool("level", true);
                    Camera.main.backgroundColor = new Color32(95, 191, 195, 255);
                    PlayerMaterial.material = Materials[6];
                    PlayerTrail.material = Materials[14];
                    PlayerPrefs.SetString("Particles", "DarkPurple");
                }
                // 4000 is the last threshold; the score keeps counting past it with no further
                // change.
                if (textint2 == 4000)
                {
                    LevelUp.PlayOneShot(LevelUpAudio);
                    Time.timeScale = 5.5f;
                    Level6.SetActive(false);
                    Level7.SetActive(true);
                    Level7Anim.SetBool("level", true);
                    Camera.main.backgroundColor = new Color32(255, 125, 93, 255);
                    PlayerMaterial.material = Materials[7];
                    PlayerTrail.material = Materials[15];
                    PlayerPrefs.SetString("Particles", "Red");
                }
            }
        }
    }
}
