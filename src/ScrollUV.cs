/*
 * Scrolls the main texture of this object's material at a constant rate, setting its offset each
 * frame to the time since start multiplied by each axis speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ScrollUV : MonoBehaviour
{
    public float scrollSpeed_X = 0.5f;
    public float scrollSpeed_Y = 0.5f;

    public virtual void Update()
    {
        float offsetX = Time.time * scrollSpeed_X;
        float offsetY = Time.time * scrollSpeed_Y;

        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
