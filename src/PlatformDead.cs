/*
 * Handles the player's first touch of a platform. It plays the bounce animation and sound, and
 * queues an upward force for the next physics step. It also spawns a random platform pack, and
 * after two seconds destroys its own parent pack unless the player has died. In endless mode each
 * touch also raises the time scale.
 */
using System.Collections;
using UnityEngine;

public class PlatformDead : MonoBehaviour
{
    [Header("Script Components")]
    [Space]
    public Animator AnimatorComponent;

    [Header("Script Components")]
    [Space]
    public Animator PlatfromAnimator;
    public Rigidbody PlayerRigidbodyComponent;
    public GameObject Player;
    public Transform SceneTransform;
    public GameObject[] Platforms;
    public AudioSource JumpSound;
    public AudioClip JumpSoundClip;

    [Header("Script Variables")]
    [Space]
    public float timeCount;
    public float JumpSpeed;
    bool JumpCondition;
    /// <summary>
    /// Guards OnTriggerEnter so each platform reacts to the player only once.
    /// </summary>
    public int i = 0;
    /// <summary>
    /// Each instance starts at 3 and the trigger runs once before the increment, so new packs spawn
    /// at world height 3.
    /// </summary>
    int CountPlatform = 3;
    Vector3 Jump = new Vector3(0f, 4f, 0f);
    Quaternion RotationY = Quaternion.AngleAxis(135f, Vector3.up);

    void FixedUpdate()
    {
        if (JumpCondition == true)
        {
            // Jump is (0,4,0), so with JumpSpeed 1 the force is 4000 straight up.
            PlayerRigidbodyComponent.AddForce(Jump * (JumpSpeed * 1000));
            JumpCondition = false;
            CountPlatform++;
        }
    }
    IEnumerator PlatformPackDeadCoroutine()
    {
        yield return new WaitForSeconds(2f);
        // Death is set by the PlayerDead scripts; after a death the pack is left in place.
        if (PlayerPrefs.GetInt("Death", 0) != 1)
            Destroy(transform.parent.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && i == 0)
        {
            if (PlayerPrefs.GetInt("LevelsMode", 0) == 0)
                Time.timeScale += timeCount;
            AnimatorComponent.SetBool("Touch", true);
            JumpSound.PlayOneShot(JumpSoundClip);
            JumpCondition = true;
            Vector3 spawn = new Vector3(0f, CountPlatform, 0f);
            StartCoroutine(PlatformPackDeadCoroutine());
            // Integer Random.Range excludes its upper bound, so only Platforms[1] or Platforms[2]
            // is picked.
            GameObject pack = Instantiate(Platforms[Random.Range(1, 3)], spawn, RotationY);
            pack.transform.SetParent(SceneTransform);
            PlatfromAnimator.SetBool("Dead", true);
            i++;
        }
    }
}
