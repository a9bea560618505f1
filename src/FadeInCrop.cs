/*
 * Fades the attached sprite from transparent to opaque white over about one second. It then
 * removes only this component, so the sprite stays visible.
 */
using UnityEngine;

public class FadeInCrop : MonoBehaviour {

    private float alpha = 0;
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(1, 1, 1, alpha);
    }
    void Update()
    {
        alpha += Time.deltaTime;
        spriteRenderer.color = new Color(1, 1, 1, alpha);
        if (alpha>=1.0f)
        {
            Destroy(this);
        }
    }
}
