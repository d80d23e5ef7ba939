/*
 * Drives an on-screen floating joystick from touches on the left half of the screen. A touch that
 * begins in the lower 70% of that half shows both textures and centres the Wheel on it. Every
 * left-half touch then moves Joy within the Wheel and updates the public outputs. Those outputs
 * are position (each axis in -1..1), rotation and offset (the centre distance in pixels). With
 * several left-half touches, the last one in the array sets the outputs. With no touches, both
 * textures are hidden and position returns to zero, but rotation and offset keep their last
 * values.
 */
using System;
using UnityEngine;
[Serializable]
public class FloatingJoystick : MonoBehaviour
{
    /// <summary>
    /// Normalised stick deflection: the pixel gap between the Joy and Wheel centres divided by 80,
    /// so each axis runs from -1 to 1.
    /// </summary>
    public Vector2 position;
    public float offset;
    public Quaternion rotation;
    public GUITexture Wheel;
    public GUITexture Joy;

    public void Update ()
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                Touch touch = touches[i];
                if (touch.phase == TouchPhase.Began && touch.position.x / Screen.width < 0.5f && touch.position.y / Screen.height < 0.7f)
                {
                    Wheel.enabled = true;
                    Joy.enabled = true;
                    Rect wheelInset = Wheel.pixelInset;
                    // The Wheel's centre sits 111 px from its inset corner, so this places that
                    // centre on the touch.
                    wheelInset.x = touch.position.x - 111f;
                    Wheel.pixelInset = wheelInset;
                    wheelInset = Wheel.pixelInset;
                    wheelInset.y = touch.position.y - 111f;
                    Wheel.pixelInset = wheelInset;
                }
                if (touch.position.x / Screen.width < 0.5f)
                {
                    Rect joyInset = Joy.pixelInset;
                    // Joy's centre is clamped to Wheel corner +31..+191, which is the Wheel centre
                    // ±80; then 32 is taken off to get Joy's corner. For example, with the Wheel
                    // corner at x=100 and a touch at x=300, the clamp gives 291 and the corner
                    // 259. The centre gap is then 291-211 = 80, so position.x becomes 1.
                    joyInset.x = Mathf.Clamp(touch.position.x, Wheel.pixelInset.x + 31, Wheel.pixelInset.x + 191) - 32f;
                    Joy.pixelInset = joyInset;
                    joyInset = Joy.pixelInset;
                    joyInset.y = Mathf.Clamp(touch.position.y, Wheel.pixelInset.y + 31, Wheel.pixelInset.y + 191) - 32f;
                    Joy.pixelInset = joyInset;
                    position = new Vector2(Joy.pixelInset.x + 32, Joy.pixelInset.y + 32) - new Vector2(Wheel.pixelInset.x + 111, Wheel.pixelInset.y + 111);
                    position = position / 80f;
                    // Looks from the touch back toward the Wheel centre in the XZ plane, so the
                    // facing points opposite to the drag. It uses the raw touch rather than the
                    // clamped Joy.
                    rotation = Quaternion.LookRotation(new Vector3(Wheel.pixelInset.x + 111, 0, Wheel.pixelInset.y + 111) - new Vector3(touch.position.x, 0, touch.position.y));
                    // The distance between the centres in pixels, up to about 113 (80·√2) when
                    // both axes are at their limit.
                    offset = Vector2.Distance(new Vector2(Wheel.pixelInset.x + 111, Wheel.pixelInset.y + 111), new Vector2(Joy.pixelInset.x + 32, Joy.pixelInset.y + 32));
                }
            }
        }
        if (Input.touchCount == 0)
        {
            Wheel.enabled = false;
            Joy.enabled = false;
            position = new Vector2(0, 0);
        }
    }
    public void Disable ()
    {
        Wheel.enabled = false;
        Joy.enabled = false;
        enabled = false;
    }
}
