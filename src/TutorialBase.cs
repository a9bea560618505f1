using UnityEngine;

/// <summary>
/// One tutorial's steps. The step requirements are the walkthrough's own, so InputManager,
/// DeckSlot, UndoButton and PowerUpSlot see what the current step asks for.
/// </summary>
public class TutorialBase : MonoBehaviour
{
    public GameObject[] TutorialSteps;

    protected TutorialWalkthrough walkthrough
    {
        get { return TutorialWalkthrough.Instance; }
    }

    protected int TutorialProgress
    {
        get { return walkthrough.TutorialProgress; }
    }

    protected Point RequiredSpot
    {
        get { return walkthrough.RequiredSpot; }
        set { walkthrough.RequiredSpot = value; }
    }

    protected bool RequiredParking
    {
        get { return walkthrough.RequiredParking; }
        set { walkthrough.RequiredParking = value; }
    }

    protected bool RequiredUndo
    {
        get { return walkthrough.RequiredUndo; }
        set { walkthrough.RequiredUndo = value; }
    }

    protected int ProgressAtTurn
    {
        get { return walkthrough.ProgressAtTurn; }
        set { walkthrough.ProgressAtTurn = value; }
    }

    protected PowerUpSlot RequestPowerUpSlot
    {
        get { return walkthrough.RequestPowerUpSlot; }
        set { walkthrough.RequestPowerUpSlot = value; }
    }

    /// <summary>
    /// Sets up the step the walkthrough has just moved to.
    /// </summary>
    public virtual void Progress()
    {
    }

    /// <summary>
    /// Runs every frame while this tutorial is the current one.
    /// </summary>
    public virtual void ActiveUpdate()
    {
    }
}
