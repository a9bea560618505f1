/*
 * Shows floating text labels that rise and fade, reusing their objects through a pool. Each spawn
 * method takes a popup from the pool or instantiates the prefab, sets its color, rise speed and
 * decay rate, then places it through Init and adds it to Alive. Update advances every live popup
 * and collects expired ones in Kill. Once the loop ends, it moves them to Pool, so Alive is never
 * modified while it is being enumerated.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextPopupManager : MonoBehaviour
{
    public class TextPopup
    {
        public GameObject go;
        public TextMesh textMesh;
        /// <summary>
        /// Lifespan counts down from 1. A decay rate of 1 gives roughly one second of life, and 0.3
        /// gives roughly 3.3 seconds.
        /// </summary>
        public float lifespan = 1.0f;
        public Vector3 position;
        public float movespeed;
        public Color color;
        public float decayRate;
        public void Init(GameObject pos, string text)
        {
            lifespan = 1;
            // The popup starts at the target's position offset by -0.5 on z, and the stored
            // position is reset for each reuse.
            go.transform.position = position = pos.transform.position + new Vector3(0, 0, -0.5f);
            textMesh.text = text;
            // Applies color and position without advancing time, so a reused popup does not keep
            // its old placement or faded color.
            Update(false);
        }

        public void Update(bool updateTime = true)
        {
            if(updateTime)
            {
                lifespan -= Time.deltaTime * decayRate;
                position.y += movespeed * Time.deltaTime;
            }
            
            // Text stays fully opaque until lifespan drops to 0.5, then fades linearly. For
            // example, lifespan 0.25 gives alpha 0.5.
            color.a = Mathf.Min(1, lifespan * 2);
            textMesh.color = color;
            if (lifespan <= 0)
            {
                // Expired popups are parked far off-screen instead of being deactivated, so
                // reusing them needs no reactivation.
                position = new Vector3(100000, 100000, 10000);
            }
            go.transform.position = position;
        }
    }

    [HideInInspector]
    public static TextPopupManager Instance;
    public GameObject prefab;

    List<TextPopup> Alive = new List<TextPopup>();
    List<TextPopup> Kill = new List<TextPopup>();
    List<TextPopup> Pool = new List<TextPopup>();

    void Awake()
    {
        Instance = this;
    }
    void Update ()
    {
	    foreach(TextPopup popup in Alive)
        {
            popup.Update();
            if (popup.lifespan <= 0)
            {
                Kill.Add(popup);
            }
        }

        if(Kill.Count > 0)
        {
            foreach (TextPopup popup in Kill)
            {
                Alive.Remove(popup);
                Pool.Add(popup);
            }
            Kill.Clear();
        }
    }

    /// <summary>
    /// Pooled popups are reused oldest-first. A new one instantiates the prefab, which must carry a
    /// TextMesh.
    /// </summary>
    public TextPopup GrabFromPool()
    {
        TextPopup ret = null;
        if (Pool.Count > 0)
        {
            ret = Pool[0];
            Pool.RemoveAt(0);
        }
        else
        {
            ret = new TextPopup();
            ret.go = Instantiate(prefab);
            ret.textMesh = ret.go.GetComponent<TextMesh>();
        }
        return ret;
    }

    public void SpawnScore(GameObject pos, string text)
    {
        TextPopup ret = GrabFromPool();
        ret.color = Color.black;
        ret.movespeed = 0.8f;
        ret.decayRate = 1;
        ret.Init(pos, text);
        Alive.Add(ret);
    }

    public void SpawnMoneyCollect(GameObject pos, string text, Color color, float speed = 0.8f)
    {
        TextPopup ret = GrabFromPool();
        ret.color = color;
        ret.movespeed = speed;
        ret.decayRate = 1;
        ret.Init(pos, text);
        Alive.Add(ret);
    }

    /// <summary>
    /// Power-up text rises slowly at 0.1 per second and decays at 0.3. It stays about 3.3 seconds
    /// and rises roughly a third of a unit.
    /// </summary>
    public void SpawnPowerup(GameObject pos, string text)
    {
        TextPopup ret = GrabFromPool();
        ret.color = Color.black;
        ret.movespeed = 0.1f;
        ret.decayRate = 0.3f;
        ret.Init(pos, text);
        Alive.Add(ret);
    }
}
