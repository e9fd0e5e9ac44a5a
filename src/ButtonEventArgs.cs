/*
 * Event data for one pointer interaction: ray, touch id, screen position, a cancel flag and an
 * arbitrary pocket payload.
 */
using UnityEngine;
    public class ButtonEventArgs : System.EventArgs
    {
        public Ray ray;
        public int touchId;
        public object pocket;
        public bool touchCancel;
        public Vector2 screenPos;
        public ButtonEventArgs(Ray ray, int touchId, Vector2 screenPos)
        {
            touchCancel = false;
            this.touchId = touchId;
            this.ray = ray;
            this.screenPos = screenPos;
        }
        public ButtonEventArgs copyWithPocket(object pocket)
        {
            // The copy keeps the ray, id and position, resets touchCancel to false and attaches
            // the given pocket.
            return new ButtonEventArgs(ray, touchId,screenPos) { pocket = pocket };
        }
    }
