/*
 * Controls the flying player. A downward force stands in for gravity, taps or keys make it jump,
 * tilt or arrow keys push it sideways along z within ±7, and a dash raises the shared scene speed
 * while a particle effect follows the player. distanceTravelled actually counts seconds, and no
 * control responds until it reaches noActionTime. Power-up scripts set the collectedPowerUp flags:
 * the speed flag suspends gravity, jumps and dashes, and the 2x and magnet flags trigger a pickup
 * sound. A dash ends only when StopDash is called.
 */
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour
{
    public Rigidbody rb;
    public Animator _animator;

    public GameStartController gameStartController;
    private GameSceneContorllerScript gsc;
    public Camera mainCamera;

    public bool collectedPowerUp_Speed, collectedPowerUp_1Up, collectedPowerUp_2x, collectedPowerUp_Magnet;
    public bool isDead, isDashing;
    public GameObject dashParticleObject, dashParticleInstance;

    public bool isHit;
    private float hitTime;
    /// <summary>
    /// Grows by Time.deltaTime each frame, so it counts seconds since start; with noActionTime at
    /// 3.7, controls wake up after 3.7 s.
    /// </summary>
    public float distanceTravelled;

    private Canvas pausePanel;
    private float featherEmitTimer;

    public GameObject featherInstance;

    private AudioSource audioSrc;
    public AudioClip dashSound, powerPickupSound;
    public bool isPowerupSoundPlayed;

    public float jumpStrength = 200.0f, moveStrengthPC = 15.0f, moveStrengthAndroid = 30.0f;
    private float dashSpeed = 5.0f, maxZValue = 7.0f;
    public float gravityAmount = 1.2f, noActionTime = 3.7f;
    private float maxFeatherEmitTime = 2.0f;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        _animator = GetComponent<Animator>();
        // One source for all the player's sounds; PlayOneShot lets them overlap.
        audioSrc = gameObject.AddComponent<AudioSource>();

        gsc = FindObjectOfType<GameSceneContorllerScript>();

        pausePanel = FindObjectOfType<PausePanelController>().GetComponent<Canvas>();

        _animator.Play("TakeOff");

        distanceTravelled = 0;

        collectedPowerUp_Speed = false;
        collectedPowerUp_1Up = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(collectedPowerUp_2x || collectedPowerUp_Magnet)
        {
            // The guard plays the sound once rather than on every frame the flag stays set; it is
            // not cleared here.
            if(!isPowerupSoundPlayed)
            {
                PlayPowerPickupSound();
                isPowerupSoundPlayed = true;
            }
        }

        if (distanceTravelled >= noActionTime)
        {
            // Once controls are live, a feather is spawned at the player every maxFeatherEmitTime
            // (2) seconds.
            featherEmitTimer += Time.deltaTime;
            if (featherEmitTimer >= maxFeatherEmitTime)
            {
                GameObject feather = Instantiate(featherInstance);
                feather.transform.position = transform.position;
                featherEmitTimer = 0;
            }

            MovePlayer();

            if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    PlayerJump();
                }
            }
        }
        // This is read on every frame the key is held, but StartDash's isDashing guard keeps a
        // running dash from restarting.
        if (Input.GetKey(KeyCode.RightControl))
        {
            StartDash();
        }

        KeepPlayerWithinScreen();

        distanceTravelled += Time.deltaTime;

        if(isDashing)
        {
            Animation animComponent = GetComponent<Animation>();
            if(!animComponent.isPlaying)
            {
                _animator.Play("DashAnimation");
            }
            // Keeps the particle one unit back in x and one unit up, the same offset StartDash
            // created it at.
            dashParticleObject.transform.position = new Vector3(transform.position.x - 1, transform.position.y + 1, transform.position.z);
        } else
        {
            if(dashParticleObject != null)
            {
                Destroy(dashParticleObject);
            }
        }

        if(isHit)
        {
            // The shake lasts 0.2 s from the hit. Each frame adds a new random offset of up to 0.5
            // on every axis to the camera's current position.
            hitTime += Time.deltaTime;

            if(hitTime >= 0.2f)
            {
                isHit = false;
                hitTime = 0;
            }

            mainCamera.transform.position = new Vector3(mainCamera.transform.position.x + Random.Range(-0.5f, 0.5f), 
                                                                     mainCamera.transform.position.y + Random.Range(-0.5f, 0.5f), 
                                                                     mainCamera.transform.position.z + Random.Range(-0.5f, 0.5f));
        }
    }

    private void FixedUpdate()
    {
        // The custom gravity applies only in normal flight. During a speed boost, a dash, a hit or
        // the start delay, vertical velocity is zeroed instead, so the player holds its height.
        if(!collectedPowerUp_Speed && distanceTravelled > noActionTime && !isDashing && !isHit)
        {
            rb.AddForce(Vector3.down * gravityAmount);
        } else
        {
            rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
        }
    }

    public void PlayerJump()
    {
        if(!gameStartController.tapText.enabled && distanceTravelled >= noActionTime)
        {
            if(!isDead && !collectedPowerUp_Speed && !isDashing)
            {
                // Only z velocity is kept, so each flap gives the same lift however fast the
                // player was falling.
                float tempZ = rb.velocity.z;
                rb.velocity = new Vector3(0, 0, tempZ);
                rb.AddForce(new Vector3(0, jumpStrength, 0), ForceMode.Impulse);
                _animator.Play("Flapping");
            }
        }
    }

    private void MovePlayer()
    {
        if(!isDead && !isDashing)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    rb.AddForce(new Vector3(0, 0, -moveStrengthPC));
                }

                if (Input.GetKey(KeyCode.RightArrow))
                {
                    rb.AddForce(new Vector3(0, 0, moveStrengthPC));
                }
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                Vector3 dir = Vector3.zero;

                // Tilt maps sideways device acceleration onto z. A reading of 0.5 gives a force of
                // 0.5 × 30 = 15, the same as one arrow key on Windows.
                dir.z = Input.acceleration.x;

                rb.AddForce(dir * moveStrengthAndroid);
            }
        }
    }

    private void KeepPlayerWithinScreen()
    {
        float currentZ = transform.position.z;

        // Clamping the position alone would leave velocity pushing outward, so z velocity is
        // zeroed at the edge as well.
        if (currentZ >= maxZValue)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, maxZValue);
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, 0);
        }

        if (currentZ <= -maxZValue)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -maxZValue);
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, 0);
        }
    }

    public void StartDash()
    {
        if(!gameStartController.tapText.enabled && distanceTravelled >= noActionTime)
        {
            if(!collectedPowerUp_Speed && !isDashing && !isDead && !pausePanel.enabled)
            {
                isDashing = true;

            float tempSpeed;

            // Doubles the scene speed unless double would pass GlobalVars.maxPlayerSpeed, in which
            // case it uses 1.2x. With a limit of 0.5, a speed of 0.2 becomes 0.4, but 0.3 becomes
            // 0.36.
            if (gsc.mainSpeed * 2 > GlobalVars.maxPlayerSpeed)
                {
                    tempSpeed = gsc.mainSpeed * 1.2f;
                } else
                {
                    tempSpeed = gsc.mainSpeed * 2;
                }
                gsc.SetMainSpeed(tempSpeed);

                _animator.Play("DashAnimation");
                PlayDashSound();

                dashParticleObject = Instantiate(dashParticleInstance, 
                                                    new Vector3(transform.position.x - 1, 
                                                                transform.position.y + 1, 
                                                                transform.position.z), 
                                                    Quaternion.Euler(0,90,-90));
            }
        }
    }

    public void StopDash()
    {
        // Puts gsc.currentMainSpeed back as the scene speed and clears the dash state that
        // gravity, jumping and movement check.
        gsc.mainSpeed = gsc.currentMainSpeed; isDashing = false;
        Destroy(dashParticleObject);

        _animator.Play("Idle");
    }

    private void PlayDashSound()
    {
        audioSrc.PlayOneShot(dashSound);
    }

    public void PlayPowerPickupSound()
    {
        audioSrc.PlayOneShot(powerPickupSound);
    }
}
