/*
 * Plays a scripted dinosaur sequence by switching on each Animations entry in turn. Progress
 * disables the previous stage, enables the next one, restarts a one-second countdown and sets a
 * per-stage speed. Update drains that countdown and calls Progress when it reaches zero, so the
 * stages advance on their own. During stages 0 and 4 the root slides along x and stomp sounds
 * repeat. The R key reloads the scene, and E skips to the next stage.
 */
using UnityEngine;

public class GodzillaAnimation : MonoBehaviour {

    public GameObject root;
    public static GameObject prefab = null;

    public GameObject[] Animations;

    
    private float timeTillStateChange = 0.0f;
    private float dinoDelay = 0.0f;
    public static float Reverse = -1;

    private int animIndex = -1;
    private float delay = -1;
    private float speed = 1;

    public static GodzillaAnimation Spawn()
    {
        //invert left and right

        Reverse = PlayerPrefs.GetFloat("GodzillaAnimation_REVERSED", -1);
        Reverse = Reverse * -1.0f;

        PlayerPrefs.SetFloat("GodzillaAnimation_REVERSED", Reverse);
        // The toggled value is saved for the next call, while this spawn places the prefab with
        // Reverse set to 1.
        Reverse = 1.0f;

        if (prefab == null)
        {
            prefab = Resources.Load<GameObject>("Prefabs/GodzillaAnimation");
        }

        // Position and scale are written onto the loaded prefab itself before cloning, so the
        // clone inherits them; with Reverse 1 it appears at (2, -1, 0) unflipped.
        prefab.transform.position = new Vector3(2.0f * Reverse, -1.0f, 0);
        prefab.transform.localScale = new Vector3(Reverse * 1.0f, 1.0f, 1.0f);
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        return (go.GetComponent<GodzillaAnimation>());
    }
	// Use this for initialization
	void Awake () {
        // The root starts off to the right at x 10 until stage 0 starts moving it.
        root.transform.position = new Vector3(10, 0, 0);
        Progress();
    }
	
	// Update is called once per frame
	void Update () {
        
        if (Input.GetKeyDown(KeyCode.R))
        {
            Application.LoadLevel("AnimationScene");
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            Progress();
        }
        if(delay>0) 
        {
            // The countdown is scaled by speed; for example, stage 0 at 0.42 stretches the
            // one-second delay to about 2.4 seconds.
            delay -= Time.deltaTime * speed;
            if(delay<=0)
            {
                Progress();
            }
        }

        if (animIndex == 0)
        {
            // As delay falls from 1 to 0, the root walks in from local x 6 to 0.
            root.transform.localPosition = new Vector3(delay * 6, 0, 0);
        }
        if (animIndex == 4)
        {
            // Stage 4 walks the root out from x 0 to -11 as delay falls.
            root.transform.localPosition = new Vector3((1-delay) * -11, 0, 0);
        }

        if (animIndex == 0 || animIndex==4)
        {
            dinoDelay -= Time.deltaTime;
            if (dinoDelay <= 0)
            {
                // Stomps repeat every 0.4 seconds of real time, regardless of the stage speed.
                dinoDelay = 0.4f;
                SoundManager.Play(SoundManager.Instance.ClipDinoStomp);
            TSHelper.Play(93);
			}
        }
    }

    void Progress()
    {
        //Try to disable last one!
        int before = animIndex;
        animIndex++;

        // The bounds checks let animIndex run past the last stage without throwing; after that,
        // each countdown just increments animIndex and enables nothing.
        if (before >= 0 && before < Animations.Length)
        {
            Animations[before].SetActive(false);
        }

        //not boundary
        if (animIndex<Animations.Length)
        {
            Animations[animIndex].SetActive(true);
        }

        delay = 1.0f;
        // Zero makes the first stomp of a walking stage play on the next frame.
        dinoDelay = 0.0f;

        if(animIndex==0) speed = 0.42f;
        if (animIndex == 1)
        {
            SoundManager.Play(SoundManager.Instance.ClipDinoFire);
            TSHelper.Play(28);
            speed = 2.0f;
        }
        if (animIndex == 2)
        {
            speed = 0.8f;
            TSHelper.StopAll(); //incase the sound forgot to be stopped
        }
        if (animIndex == 3) speed = 1.5f;
        if (animIndex == 4) speed = 0.23f;
    }
}
