/*
 * Drives a meteor from its start local position to this object's origin over 1.2 seconds,
 * shrinking it from 3x to 1x scale. On impact it stops the trails, swaps the meteor for the
 * explosion and schedules its own destruction one second later. If a boardSlot is set, after a
 * further 0.2 seconds the slot becomes an empty tile with a ruin texture for its former level.
 */
using UnityEngine;

public class MeteorAnimation : MonoBehaviour
{

    public GameObject meteor;
    public ParticleSystem trail;
    public ParticleSystem trailFire;
    public GameObject explode;

    public BoardSlot boardSlot;

    public static GameObject prefab = null;

    private Vector3 meteorStartPosition;
    private float animationTime = 0.0f;
    private float endAnimationTime = 1.2f;

    private float destroyDelay = (0.2f);
    public static MeteorAnimation Spawn()
    {
        if (prefab == null)
        {
            prefab = Resources.Load<GameObject>("Prefabs/MeteorAnimation");
        }
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        return (go.GetComponent<MeteorAnimation>());
    }

    void Start()
    {
        meteorStartPosition = meteor.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (animationTime < endAnimationTime)
        {
            // Clamping makes alpha reach exactly 1, so the impact branch runs on the same frame;
            // for example, 1.15 plus 0.1 becomes 1.2.
            animationTime = Mathf.Min(animationTime + Time.deltaTime, endAnimationTime);
            float alpha = animationTime / endAnimationTime;
            meteor.transform.localPosition = Vector3.Lerp(meteorStartPosition, new Vector3(0, 0, meteorStartPosition.z), alpha); ;
            meteor.transform.localScale = Vector3.one * Mathf.Lerp(3.0f, 1.0f, alpha);

            if (animationTime >= endAnimationTime)
            {
                TSHelper.Play(93);
			    trail.gameObject.transform.SetParent(this.gameObject.transform);
                trail.Stop();
                trailFire.gameObject.transform.SetParent(this.gameObject.transform);
                trailFire.Stop();
                meteor.gameObject.SetActive(false);
                explode.gameObject.SetActive(true);
                explode.gameObject.AddComponent<DestroyOnAnimatorDone>();
                // The one-second destroy delay outlasts the 0.2-second destroyDelay, so the slot
                // update below can run before this object is removed.
                GameObject.Destroy(this.gameObject, 1.0f);

                //could be null
                if (SoundManager.Instance != null)
                {
                    SoundManager.Play(SoundManager.Instance.ClipMeteorStrike);
                }
            }
        }
        else if (boardSlot != null)
        {
            if ((destroyDelay -= Time.deltaTime) <= 0)
            {
                // The level is read before TileLevel is reset to 0, so SetRuinTexture receives the
                // slot's former level.
                int level = boardSlot.TileLevel;
                boardSlot.TrueTileType = boardSlot.TileType = TILE_TYPE.empty;
                boardSlot.TileLevel = 0;
                boardSlot.SetRuinTexture(level);
                // Clearing boardSlot makes this branch run only once.
                boardSlot = null;
            }
        }
    }
}
