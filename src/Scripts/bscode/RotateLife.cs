/*
 * Spinning extra-life pickup. A collider tagged "cicada" that enters it earns a life and a sound,
 * and the pickup then removes itself. It also expires after 15 seconds of unhalted play. From 10
 * seconds it toggles the public visible flag every 0.1 seconds.
 */
using UnityEngine;

public class RotateLife : MonoBehaviour
{
    public float speed = 10f;
    float timer;
    float timesnap;
    float seconds = 15;
    float vairance = 0.1f;
    bool flashing;
    public bool visible = true;

    // Use this for initialization
    void Start()
    {
        timesnap = Time.fixedTime;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * speed);
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == "cicada")
        {
            soundFXManager._soundFXManger.playSound(12);
            staticStatus.lives += 1;

            // The shield is applied only when godmode is off.
            if(cicada.godmode == false)
            {
                cicada.shield();
            }
            
            staticStatus.updateLives();
            Destroy(this.gameObject);
        }
    }

    void CallFlash()
    {
        flashing = true;
        // Starts toggling at once and repeats every vairance seconds (0.1).
        InvokeRepeating("FlashMe", 0, vairance);
    }

    void FixedUpdate()
    {
        timer = Time.fixedTime - timesnap;
        if (GameTime.enemiesHalted() == true || TutorialMode.tutorialmode==true)
        {
            // This moves timesnap to the current time, so after a halt or tutorial the 15-second
            // lifetime starts again from zero.
            timesnap += ((Time.fixedTime - timesnap));
        }

        // Flashing starts at 10 seconds (15 - 5), and the flag ensures the repeating toggle is
        // started only once.
        if (timer > seconds-5 && flashing==false)
        {
            CallFlash();
        }

        if (timer > seconds)
        {
            Destroy(this.gameObject);
        }
    }

    void FlashMe()
    {
        if (visible == true)
        {
            visible = false;
        }
        else if (visible == false)
        {
            visible = true;
        }
    }
}
