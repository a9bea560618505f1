// Stand-in for the Diffusion sharing plugin's DiffusionPlatform (the phone's share targets not available here).
public enum DiffusionPlatform
{
    Native
}
