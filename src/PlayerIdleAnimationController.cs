/*
 * Loops the chicken idle animation. ChickenStand plays for maxStandTime (4 s), then ChickenComic
 * for maxFlyTime (15 s), then it switches back. Each state has its own timer that counts up and is
 * reset when the state ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerIdleAnimationController : MonoBehaviour
{
    private Animator anim;

    private bool isStanding, isFlying;

    private float standTime, flyTime;
    private float playTime = 5;

    private float animationDuration = 7.4f;
    private float maxStandTime = 4;
    private float maxFlyTime = 15;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // The timers advance by scaled Time.deltaTime, so the time scale is reset to 1 here; at 0,
        // neither state would ever end.
        Time.timeScale = 1;

        isFlying = false;
        isStanding = true;

        anim.Play("ChickenStand");
        standTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(isStanding)
        {
            if(standTime < maxStandTime)
            {
                standTime += Time.deltaTime;
            }
        }

        if(standTime >= maxStandTime)
        {
            isStanding = false;
            anim.Play("ChickenComic");
            isFlying = true;
            standTime = 0;
        }

        if(isFlying)
        {
            if(flyTime < maxFlyTime)
            {
                flyTime += Time.deltaTime;
            }
        }

        if (flyTime >= maxFlyTime)
        {
            isFlying = false;
            anim.Play("ChickenStand");
            isStanding = true;
            flyTime = 0;
        }
    }
}
