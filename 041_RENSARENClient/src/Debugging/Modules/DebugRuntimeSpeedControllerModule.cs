/*
 * Controls game speed through Time.timeScale, with keypad shortcuts read in Update and a slider
 * drawn in OnWindowGui. Update records which of keypad 0, 1, 2 and plus are held, using KeyDown
 * and KeyUp events. It then picks one action, checking key combinations before single keys and
 * single keys before the plus and minus steps. Holding keypad 0 drops the scale to minSpeed and
 * remembers the previous scale in Speed; keypad 0 with plus restores that scale. Keypad 1 sets
 * normal speed and keypad 2 sets maxSpeed.
 */
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    public class DebugRuntimeSpeedControllerModule : IDebugMenuModule
    {
        /// <summary>
        /// Bounds used by the pause key and the shift steps; maxSpeed is also the slider's upper
        /// end.
        /// </summary>
        private readonly float minSpeed = 0.005f;
        private readonly float maxSpeed = 4;

        /// <summary>
        /// Scale to return to after a pause; each plus or minus step also updates it.
        /// </summary>
        private float Speed;

        bool Keypad0;
        bool Keypad1;
        bool Keypad2;
        bool KeypadPlus;

        /// <summary>
        /// True while not paused. Only the first pass of a keypad-0 hold, while this is still true,
        /// saves the scale into Speed, so holding 0 does not overwrite Speed with minSpeed.
        /// </summary>
        bool play = true;

        public void Start()
        {
        }

        public void Update()
        {
            // Nothing to read when no GUI event is being processed.
            if (Event.current == null)
            {
                return;
            }

            if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Keypad0)
            {
                Keypad0 = true;
            }
            else if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Keypad0)
            {
                Keypad0 = false;
            }

            if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Keypad1)
            {
                Keypad1 = true;
            }
            else if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Keypad1)
            {
                Keypad1 = false;
            }

            if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Keypad2)
            {
                Keypad2 = true;
            }
            else if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Keypad2)
            {
                Keypad2 = false;
            }

            if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.KeypadPlus)
            {
                KeypadPlus = true;
            }
            else if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.KeypadPlus)
            {
                KeypadPlus = false;
            }

            // slow down -> pause -> speed up from the last speed
            if (Keypad0 && KeypadPlus)
            {
                // For example, at scale 1.5, holding 0 saves Speed = 1.5 and sets 0.005; pressing
                // plus while 0 is still held sets 1.5 again.
                Time.timeScale = Speed;
                this.play = true;
            }
            else if (Keypad0 && Keypad2)
            {
                Time.timeScale = maxSpeed;
                this.play = true;
            }
            else if (Keypad0 && Keypad1)
            {
                Time.timeScale = 1;
                this.play = true;
            }
            else if (Keypad0)
            {
                if (this.play)
                {
                    Speed = Time.timeScale;
                    this.play = false;
                }

                Time.timeScale = minSpeed;
            }
            else if (Keypad1)
            {
                Time.timeScale = 1;
                this.play = true;
            }
            else if (Keypad2)
            {
                Time.timeScale = maxSpeed;
                this.play = true;
            }
            else if (Event.current.shift && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.KeypadPlus)
            {
                // if shift pressed, change in 0.25s
                Time.timeScale = Mathf.Min(Time.timeScale + 0.25f, maxSpeed);
                // The clamped result becomes the new resume speed; for example, from 3.9,
                // shift+plus gives min(4.15, 4) = 4.
                Speed = Time.timeScale;
                // Using the event stops other GUI controls from also receiving this key press.
                Event.current.Use();
                this.play = true;
            }
            else if (Event.current.shift && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.KeypadMinus)
            {
                // Stepping down stops at minSpeed; for example, 0.2 minus 0.25 gives 0.005.
                Time.timeScale = Mathf.Max(Time.timeScale - 0.25f, minSpeed);
                Speed = Time.timeScale;
                Event.current.Use();
                this.play = true;
            }
            else if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.KeypadPlus)
            {
                //if not, change in 0.01s
                Time.timeScale += 0.01f;
                Speed = Time.timeScale;
                Event.current.Use();
                this.play = true;
            }
            else if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.KeypadMinus)
            {
                Time.timeScale -= 0.01f;
                Speed = Time.timeScale;
                Event.current.Use();
                this.play = true;
            }
        }

        public void OnWindowGui()
        {
            GUILayout.BeginHorizontal();
            // Shows the scale as a whole percentage, so 0.75 shows "75 %".
            GUILayout.Label(Mathf.Round(Time.timeScale*100) + " %");

            // The slider writes straight to Time.timeScale, anywhere from 0 to maxSpeed, and
            // leaves Speed unchanged.
            Time.timeScale = GUILayout.HorizontalSlider(Time.timeScale, 0, maxSpeed);
            GUILayout.EndHorizontal();
        }

        public void OnOpen()
        {
        }
    }
}
