/// <summary>
/// Adds nothing to TutorialBase, so Progress and ActiveUpdate stay empty.
/// </summary>
public class Tutorial4b1 : TutorialBase
{
}
