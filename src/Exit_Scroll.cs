/*
 * While the bottom offset is above checkPos, each frame adds speed to both vertical offsets and
 * zeroes the horizontal ones, unscaled by time.
 */
using UnityEngine;

public class Exit_Scroll : MonoBehaviour
{
    public float checkPos;
    public float speed = 5;

    private RectTransform rec;

    void Start()
    {
        rec = GetComponent<RectTransform>();
    }

    void Update()
    {
        if (rec.offsetMin.y > checkPos)
        {
            rec.offsetMin += new Vector2(-rec.offsetMin.x, speed);
            rec.offsetMax += new Vector2(-rec.offsetMax.x, speed);

        }
    }
}
