/*
 * Spawns and plays a UFO landing-and-leaving sequence built from linked AnimState keyframes. Awake
 * builds an enter chain and an exit chain and starts the enter chain. Other code starts the exit
 * chain by passing the public exit field to SetState. Update advances time, moves to the next
 * keyframe when its transTime is reached, and linearly blends the ufo's position, rotation and
 * scale toward it. Marker states show the number, release the crop, play sounds once, and destroy
 * the object at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class UFOAnimation : MonoBehaviour
{
    public static GameObject prefab;
    public SpriteRenderer crop;
    public SpriteRenderer number;

    public Animator cow;
    public Animator fly;
    public Animator land;
    public Animator getup;
    public Animator stand;

    public GameObject ufo;
    public int numberInt;

    /// <summary>
    /// One keyframe. transTime is how long, counted from the previous state's start, the move into
    /// this state takes. nextState links the chain, and null ends it.
    /// </summary>
    public class AnimState
    {
        public List<Animator> anims = new List<Animator>();
        public float xPos;
        public float yPos;
        public float zRotation;
        public float scale;
        public float transTime;
        public AnimState nextState;

        public AnimState(float x, float y, float a, float s, float t)
        {
            xPos = x;
            yPos = y;
            zRotation = a;
            scale = s;
            transTime = t;
        }
    }

    AnimState enter;
    public AnimState exit;
    AnimState enterEnd;
    AnimState exitSpawnCrop;
    AnimState exitEnd;
    AnimState exitExitSound;
    AnimState exitMoo;
    AnimState currentState;
    float time;
    bool playedMoo;
    bool playedExit;

    /// <summary>
    /// The prefab is loaded once and cached in the static field. Every call instantiates a new
    /// copy.
    /// </summary>
    public static UFOAnimation Spawn()
    {
        if (prefab == null)
        {
            prefab = Resources.Load<GameObject>("Prefabs/UFOAnimation");
        }

        GameObject toCreate = (GameObject)Instantiate(prefab);
        return toCreate.GetComponent<UFOAnimation>();
    }

    /// <summary>
    /// An empty list returns early and leaves the current animators as they are. Otherwise all five
    /// are hidden and only the listed ones are shown and restarted on their "anim" state.
    /// </summary>
    void PlayAnimations(List<Animator> animators)
    {
        if (animators.Count == 0)
        {
            return;
        }

        cow.gameObject.SetActive(false);
        fly.gameObject.SetActive(false);
        land.gameObject.SetActive(false);
        stand.gameObject.SetActive(false);
        getup.gameObject.SetActive(false);

        foreach (Animator animator in animators)
        {
            animator.gameObject.SetActive(true);
            animator.Play("anim");
        }
    }

    /// <summary>
    /// A normalizedTime above 0.999 on layer 0 means the clip has played through once, so the
    /// object is hidden.
    /// </summary>
    void HideDoneAnimation(Animator anim)
    {
        if (anim.gameObject.activeSelf)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.999f)
            {
                anim.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Enter takes about 1.9 s: it swoops in from x 25 at scale 2.5, levels out and drops to the
    /// ground. Exit takes 2.7 s: it rises, tilts, and leaves to x -25 at scale 2.5.
    /// </summary>
    void Awake()
    {
        AnimState enterState0 = new AnimState(25f, 2f, 20f, 2.5f, 0f);
        AnimState enterState1 = new AnimState(0f, 2f, 20f, 1f, 1.1f);
        AnimState enterState2 = new AnimState(0f, 2f, 0f, 1f, 0.3f);
        AnimState enterState3 = new AnimState(0f, 0f, 0f, 1f, 0.5f);
        AnimState enterState4 = new AnimState(0f, 0f, 0f, 1f, 0f);

        enterState0.nextState = enterState1;
        enterState1.nextState = enterState2;
        enterState2.nextState = enterState3;
        enterState3.nextState = enterState4;

        enterState0.anims.Add(fly);
        enterState1.anims.Add(fly);
        enterState2.anims.Add(fly);
        enterState3.anims.Add(land);
        enterState4.anims.Add(stand);

        enter = enterState0;
        enterEnd = enterState4;

        AnimState exitState0 = new AnimState(0, 0, 0, 1f, 0f);
        AnimState exitState1 = new AnimState(0, 2, 0, 1f, 0.5f);
        AnimState exitState2 = new AnimState(0, 2, 0, 1f, 0.9f);
        AnimState exitState3 = new AnimState(0, 2, 20, 1f, 0.3f);
        AnimState exitState4 = new AnimState(-25, 2, 20, 2.5f, 1f);

        exitState0.nextState = exitState1;
        exitState1.nextState = exitState2;
        exitState2.nextState = exitState3;
        exitState3.nextState = exitState4;

        exitState0.anims.Add(getup);
        exitState1.anims.Add(getup);
        exitState2.anims.Add(fly);
        exitState2.anims.Add(cow);
        exitState3.anims.Add(fly);
        exitState4.anims.Add(fly);

        exit = exitState0;
        exitSpawnCrop = exitState3;
        exitEnd = exitState4;
        exitMoo = exitState1;
        exitExitSound = exitState2;

        crop.gameObject.SetActive(false);

        SetState(enter);
    }

    /// <summary>
    /// The timer is reset, so the move toward the following keyframe starts from zero.
    /// </summary>
    public void SetState(AnimState state)
    {
        time = 0;
        currentState = state;
        PlayAnimations(currentState.anims);
    }

    void Update()
    {
        if (currentState != null)
        {
            time += Time.deltaTime;

            AnimState next = currentState.nextState;

            // After switching, the following state's animators are started at once. The visible
            // clip therefore belongs to the state being moved toward. For example, on entering
            // enterState2 the land clip plays during the 0.5 s descent.
            if (next != null && time >= next.transTime)
            {
                SetState(next);

                next = currentState.nextState;

                if (next != null)
                {
                    PlayAnimations(next.anims);
                }
            }

            if (next != null)
            {
                // A next transTime of 0 gives amt 0, and the switch happens on the following frame
                // because time is already at least 0. Example: from enterState0 to enterState1 at
                // time 0.55, amt is 0.5, x is 12.5 and scale is 1.75.
                float amt = next.transTime > 0 ? time / next.transTime : 0f;
                float x = (amt * (next.xPos - currentState.xPos)) + currentState.xPos;
                float y = (amt * (next.yPos - currentState.yPos)) + currentState.yPos;
                float a = (amt * (next.zRotation - currentState.zRotation)) + currentState.zRotation;
                float s = (amt * (next.scale - currentState.scale)) + currentState.scale;

                ufo.transform.localPosition = new Vector3(x, y, -1f);
                ufo.transform.localEulerAngles = new Vector3(0f, 0f, a);
                ufo.transform.localScale = new Vector3(s, s, 1f);
            }
            else
            {
                float x = currentState.xPos;
                float y = currentState.yPos;
                float a = currentState.zRotation;
                float s = currentState.scale;

                ufo.transform.localPosition = new Vector3(x, y, -1f);
                ufo.transform.localEulerAngles = new Vector3(0f, 0f, a);
                ufo.transform.localScale = new Vector3(s, s, 1f);
            }
        }

        // The number is shown only while resting at the end of the enter chain. Its sprite is
        // refreshed every frame from numberInt.
        number.gameObject.SetActive(currentState == enterEnd);
        number.sprite = GameManager.GetNumSprite(TILE_TYPE.com, numberInt);

        if (currentState == exitSpawnCrop && crop != null && !crop.gameObject.activeSelf)
        {
            // The crop is detached from the UFO so it survives the Destroy at exitEnd. The
            // activeSelf check lets this run only once.
            crop.gameObject.transform.SetParent(null);
            crop.gameObject.SetActive(true);
            crop.gameObject.AddComponent<FadeInCrop>();
        }

        // The two flags let each sound play only once per instance, even though the state lasts
        // many frames.
        if (currentState == exitMoo && !playedMoo)
        {
            playedMoo = true;
            SoundManager.Play(SoundManager.Instance.ClipCowMoo);
        }

        if (currentState == exitExitSound && !playedExit)
        {
            playedExit = true;
            SoundManager.Play(SoundManager.Instance.ClipUFO);
        }

        // Destroyed as soon as the last exit keyframe is reached. The visible flight to it already
        // took place while exitState3 was current.
        if (currentState == exitEnd)
        {
            Destroy(gameObject);
            return;
        }

        HideDoneAnimation(cow);
    }
}
