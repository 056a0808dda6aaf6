using UnityEngine;

public class PlatformRotateController : MonoBehaviour
{
    public GameObject Scene;
    public GameObject Windzone;
    bool Landed;
    public float MoveSpeed;
    Vector3 RotationY = new Vector3(0f, -45f, 0f);
    Vector3 TranslateY = new Vector3(0f, -1f, 0f);

    void Update()
    {
        if (Landed == true)
        {
            Windzone.SetActive(true);
            Scene.transform.Rotate(RotationY * (Time.deltaTime * MoveSpeed));
            Scene.transform.Translate(TranslateY * (Time.deltaTime * MoveSpeed));
        }
    }
    /// <summary>
    /// Any collision starts the spin and descent for good; nothing here resets Landed.
    /// </summary>
    void OnCollisionEnter(Collision Player)
    {
        Landed = true;
    }
}
