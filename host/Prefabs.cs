// Stand-in for the Unity prefab assets under Resources/Prefabs: builds each template the scripts load.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Prefabs
{
    public static void Register()
    {
        // Each registration pairs a Resources path with a builder that fills the GameObject it is
        // given. The board slot gets a collider and a Drag child holding seven layers: names
        // starting with "Tile" get a SpriteRenderer, and the rest get a plain Renderer.
        Engine.RegisterPrefab("Prefabs/BoardSlot", go =>
        {
            go.AddComponent<BoxCollider>();
            foreach (string c in new[] { "Background", "Image", "Overlay", "Tile0", "Tile1", "Tile2", "Tile3" })
                Scenes.Path(go.transform, "Drag/" + c, c.StartsWith("Tile") ? typeof(SpriteRenderer) : typeof(Renderer));
            Scenes.Path(go.transform, "Drag/OverlayDarken");
            Scenes.Path(go.transform, "Drag/Counter", typeof(TextMesh));
            // BoardSlot is added only after all its child objects exist, and its spriteRenderer is
            // taken from the Number child.
            BoardSlot s = go.AddComponent<BoardSlot>();
            s.spriteRenderer = Scenes.Path(go.transform, "Number", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        });
        // These particle paths register empty builders, so loading one gives a bare object.
        foreach (string p in new[] { "Dust", "BombParticle", "FireWorkBlue", "FireWorkGreen", "FireWorkYellow" })
            Engine.RegisterPrefab("Prefabs/" + p, go => { });
        Engine.RegisterPrefab("Prefabs/ExplosionAnimation", go => Engine.AddScript<ExplosionAnimation>(go));
        Engine.RegisterPrefab("Prefabs/MiniFireAnimation", go => Engine.AddScript<MiniFireAnimation>(go));
        // Unset empties the meteor's boardSlot field and deactivates the object that field held.
        Engine.RegisterPrefab("Prefabs/MeteorAnimation", go => Scenes.Unset(Engine.AddScript<MeteorAnimation>(go), "boardSlot"));
        Engine.RegisterPrefab("Prefabs/GodzillaAnimation", go =>
        {
            GodzillaAnimation g = Engine.AddScript<GodzillaAnimation>(go);
            g.Animations = new GameObject[5];
            // Five inactive children, Stage0 to Stage4, are placed under g.root and fill the
            // Animations array in order.
            for (int i = 0; i < 5; i++) { g.Animations[i] = Scenes.Go("Stage" + i, g.root.transform); g.Animations[i].SetActive(false); }
        });
        Engine.RegisterPrefab("Prefabs/FireAnimation", go =>
        {
            FireAnimation f = Engine.AddScript<FireAnimation>(go);
            // Five Animators named Fire0 to Fire4 are created under the script's own object.
            f.fireObjects = new List<Animator>(Scenes.Many<Animator>(f, "Fire", 5));
        });
        Engine.RegisterPrefab("Prefabs/UFOAnimation", go => Engine.AddScript<UFOAnimation>(go));
        Engine.RegisterPrefab("Prefabs/FishEyeImage", go =>
        {
            go.AddComponent<RectTransform>();
            Scenes.Path(go.transform, "Icon", typeof(RectTransform), typeof(Image));
        });
    }
}
