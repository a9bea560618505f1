/*
 * Holds nine overlay covers, found by child name in Awake. Each static Show method moves one cover
 * to a target's x and y, keeps the cover's own depth, and activates it. CoverEverything goes to a
 * fixed position instead. HideAll deactivates all nine, and TutorialWalkthrough.Progress calls it
 * on every step.
 */
using UnityEngine;

public class TutorialMisc : MonoBehaviour
{
    private GameObject CoverCross;
    private GameObject CoverFull;
    private GameObject CoverUndo;
    private GameObject CoverMatch3;
    private GameObject CoverMatch5;
    private GameObject CoverStarMatch;
    private GameObject CoverEverything;
    private GameObject CoverParking;
    private GameObject CoverPowerup;
    [HideInInspector]
    public static TutorialMisc Instance;
    void Awake()
    {
        Instance = this;

        // Transform.FindChild returns null for a missing child, so if any cover is absent, reading
        // .gameObject throws here in Awake.
        CoverCross = transform.FindChild("CoverCross").gameObject;
        CoverFull = transform.FindChild("CoverFull").gameObject;
        CoverUndo = transform.FindChild("CoverUndo").gameObject;
        CoverMatch3 = transform.FindChild("CoverMatch3").gameObject;
        CoverMatch5 = transform.FindChild("CoverMatch5").gameObject;
        CoverStarMatch = transform.FindChild("CoverStarMatch").gameObject;
        CoverEverything = transform.FindChild("CoverEverything").gameObject;
        CoverParking = transform.FindChild("CoverParking").gameObject;
        CoverPowerup = transform.FindChild("CoverPowerup").gameObject;
    }

    public static void ShowCoverFull(GameObject atGameObject)
    {
        SetPosition(Instance.CoverFull, atGameObject);
    }
    public static void ShowCoverEverything()
    {
        // Uses a fixed world position at z -0.5 instead of following a target.
        Instance.CoverEverything.transform.position = new Vector3(0, 0, -0.5f);
        Instance.CoverEverything.SetActive(true);
    }
    public static void ShowCoverUndo(GameObject atGameObject)
    {
        SetPosition(Instance.CoverUndo, atGameObject);
    }
    public static void ShowCoverCross(GameObject atGameObject)
    {
        SetPosition(Instance.CoverCross, atGameObject);
    }
    public static void ShowCoverMatch3(GameObject atGameObject)
    {
        SetPosition(Instance.CoverMatch3, atGameObject);
    }
    public static void ShowCoverMatch5(GameObject atGameObject)
    {
        SetPosition(Instance.CoverMatch5, atGameObject);
    }
    public static void ShowCoverStarMatch(GameObject atGameObject)
    {
        SetPosition(Instance.CoverStarMatch, atGameObject);
    }
    public static void ShowCoverParking(GameObject atGameObject)
    {
        SetPosition(Instance.CoverParking, atGameObject);
    }
    public static void ShowCoverPowerup(GameObject atGameObject)
    {
        SetPosition(Instance.CoverPowerup, atGameObject);
    }

    /// <summary>
    /// The cover keeps its own z. For example, a target at (2, 3, 0) and a cover at z -1 place the
    /// cover at (2, 3, -1).
    /// </summary>
    private static void SetPosition(GameObject cover, GameObject target)
    {
        Vector3 pos = target.transform.position;
        pos.z = cover.transform.position.z;
        cover.transform.position = pos;
        cover.SetActive(true);
    }

    /// <summary>
    /// The Show methods never hide other covers, so several can stay active until this runs.
    /// </summary>
    public static void HideAll()
    {
        Instance.CoverFull.SetActive(false);
        Instance.CoverCross.SetActive(false);
        Instance.CoverUndo.SetActive(false);
        Instance.CoverMatch3.SetActive(false);
        Instance.CoverMatch5.SetActive(false);
        Instance.CoverStarMatch.SetActive(false);
        Instance.CoverEverything.SetActive(false);
        Instance.CoverParking.SetActive(false);
        Instance.CoverPowerup.SetActive(false);
    }
}
