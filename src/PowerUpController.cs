/*
 * Base class for pickups, and also their spawner. Start finds the scene objects, records the
 * camera's x, and starts two timers: one repeatedly spawns a random power-up prefab, and the other
 * spawns a single egg. Each subclass's Update calls Move and DestroyObject through its instance
 * field. Pickups drift in +x at the scene speed from x = -82 and are removed once past the
 * camera's starting x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpController : MonoBehaviour
{
    public PlayerControllerScript playerInstance;

    public GameSceneContorllerScript gsc;
    private GameStartController gameStartController;
    private RingSpawnScript ringSpawner;
    public ScoreTextController scoreController;

    private float powerUpSpeed;

    public GameObject cameraInstance;
    private float cameraXPos;
    private int powerCount;

    public GameObject[] powerUps;
    public GameObject eggPrefab;
    private float maxZ = 7.0f, maxY = 6.0f, maxX = -82.0f;

    // Start is called before the first frame update
    public void Start()
    {
        playerInstance = FindObjectOfType<PlayerControllerScript>();
        gsc = FindObjectOfType<GameSceneContorllerScript>();
        gameStartController = FindObjectOfType<GameStartController>();
        ringSpawner = FindObjectOfType<RingSpawnScript>();
        scoreController = FindObjectOfType<ScoreTextController>();

        cameraInstance = GameObject.FindGameObjectWithTag("MainCamera");
        // This is read once, so DestroyObject compares against this fixed value and not the
        // camera's later position.
        cameraXPos = cameraInstance.transform.position.x;

        StartCoroutine(WaitAndSpawnPowerUp());
        StartCoroutine(WaitAndSpawnEgg());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Move()
    {
        // Pickups stay still until the tap prompt is hidden.
        if (!gameStartController.tapText.enabled)
        {
            if(playerInstance != null)
            {
                powerUpSpeed = gsc.mainSpeed;

                // mainSpeed is the distance per frame at 60 frames a second; scaled by the frame's
                // time so that pickups keep one speed whatever the frame rate.
                transform.position = new Vector3(transform.position.x + powerUpSpeed * 60 * Time.deltaTime, transform.position.y, transform.position.z);
            }
        }
    }

    public void DestroyObject()
    {
        float currentX = transform.position.x;

        if (currentX > cameraXPos)
        {
            Destroy(gameObject);
        }
    }

    public IEnumerator WaitAndSpawnPowerUp()
    {
        // Integer Range excludes its max, so waits run from 22 to 56 whole seconds.
        int waitingTime = UnityEngine.Random.Range(22, 57);

        
        if (powerCount == 0)
        {
            // The first wait is redrawn until it falls 2 to 3 s after a multiple of ringSpawnTime.
            // With ringSpawnTime 10, 32 or 33 is kept and 35 is redrawn.
            while (waitingTime % ringSpawner.ringSpawnTime < 2 ||
               waitingTime % ringSpawner.ringSpawnTime > 3)
            {
                waitingTime = UnityEngine.Random.Range(22, 57);
            }

            powerCount++;
        } else
        {
            // Later waits must be exact multiples of ringSpawnTime, such as 30, 40 or 50 for a
            // value of 10.
            while(waitingTime % ringSpawner.ringSpawnTime != 0)
            {
                waitingTime = UnityEngine.Random.Range(22, 57);
            }
        }

        yield return new WaitForSeconds(waitingTime);

        SpawnPowerUp();

        // Each cycle starts a new coroutine, and powerCount stays at 1, so every later wait uses
        // the multiple rule.
        StartCoroutine(WaitAndSpawnPowerUp());
    }

    private IEnumerator WaitAndSpawnEgg()
    {
        // Runs once per Start, spawning one egg after 50 to 199 s under the same 2 to 3 s offset
        // rule as the first power-up.
        int waitingTime = UnityEngine.Random.Range(50, 200);
        while (waitingTime % ringSpawner.ringSpawnTime < 2 ||
               waitingTime % ringSpawner.ringSpawnTime > 3)
        {
            waitingTime = UnityEngine.Random.Range(50, 200);
        }

        Debug.Log("Egg Wait : " + waitingTime);

        yield return new WaitForSeconds(waitingTime);

        SpawnEgg();
    }

    private void SpawnPowerUp()
    {
        // z spans ±7, the same band the player is clamped to, and y spans -0.5 to 6.
        float spawnZ = UnityEngine.Random.Range(-maxZ, maxZ);
        float spawnY = UnityEngine.Random.Range(-0.5f, maxY);

        int randomIndex = UnityEngine.Random.Range(0,powerUps.Length);

        GameObject powerUp = Instantiate(powerUps[randomIndex]);

        powerUp.transform.position = new Vector3(maxX, spawnY, spawnZ);
        powerUp.transform.SetParent(transform);
    }

    private void SpawnEgg()
    {
        float spawnZ = UnityEngine.Random.Range(-maxZ, maxZ);
        float spawnY = UnityEngine.Random.Range(-0.5f, maxY);

        int randomIndex = UnityEngine.Random.Range(0, 2);

        GameObject egg = Instantiate(eggPrefab);

        egg.transform.position = new Vector3(maxX, spawnY, spawnZ);
        egg.transform.SetParent(transform);
    }
}
