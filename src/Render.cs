/*
 * Scales a sprite once at start so it fills the main orthographic camera's view, stretching width
 * and height independently.
 */
using UnityEngine;

public class Render : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Resize();
    }

    // Update is called once per frame
    void Update()
    {
            
    }

    void Resize()
    {
        var sprite = GetComponent<SpriteRenderer>();

        if (sprite == null) return;

        transform.localScale = new Vector3(1, 1, 1);
        var width = sprite.sprite.bounds.size.x;
        var height = sprite.sprite.bounds.size.y;

        // Orthographic size is half the view height in world units, and the width follows from the
        // screen aspect. For example, size 5 on 1920x1080 gives 10 by about 17.78, so a
        // 4-unit-wide sprite gets an x scale of about 4.44.
        var worldScreenHeight = Camera.main.orthographicSize * 2f;
        var WorldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        var t = transform.localScale;
        t.x = WorldScreenWidth / width;
        transform.localScale = t;


        var worldHeight = transform.localScale;
        worldHeight.y = worldScreenHeight / height;
        transform.localScale = worldHeight;
    }
}
