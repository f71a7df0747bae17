using UnityEngine;

/// <summary>
/// Reads the pointer once a frame (InputsMonoBehaviour and the UI call Update) into two screen
/// inputs: the first touch or the mouse, and the second touch. While disabled nothing is pressed.
/// </summary>
public class InputsManager
{
    public class InputScreen
    {
        public Vector2 Position;
        public Vector2 PressedPosition;
        public bool IsDown;
        /// <summary>Pressed this frame.</summary>
        public bool OnDown;
        /// <summary>Released this frame.</summary>
        public bool OnUp;
        public float PressedTimer;
        public float UnPressedTimer;

        public void Reset()
        {
            IsDown = false;
            OnDown = false;
            OnUp = false;
            PressedTimer = 0f;
            UnPressedTimer = 0f;
        }

        internal void Update(bool down, Vector2 position, float dt)
        {
            OnDown = down && !IsDown;
            OnUp = !down && IsDown;
            IsDown = down;
            if (down)
            {
                Position = position;
                if (OnDown)
                {
                    PressedPosition = position;
                    PressedTimer = 0f;
                }
                PressedTimer += dt;
                UnPressedTimer = 0f;
            }
            else
                UnPressedTimer += dt;
        }
    }

    private static InputsManager s_instance;

    public static InputsManager Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new InputsManager();
            return s_instance;
        }
    }

    public bool enable = true;

    public InputScreen InputScreen0 = new InputScreen();
    public InputScreen InputScreen1 = new InputScreen();

    private int m_lastFrame = -1;

    public void Update()
    {
        // Several callers may update in one frame; only the first one reads the device.
        if (Time.frameCount == m_lastFrame)
            return;
        m_lastFrame = Time.frameCount;

        float dt = Time.deltaTime;
        int touches = enable ? Input.touchCount : 0;
        if (touches > 0)
        {
            InputScreen0.Update(true, Input.GetTouch(0).position, dt);
            InputScreen1.Update(touches > 1, touches > 1 ? Input.GetTouch(1).position : InputScreen1.Position, dt);
        }
        else
        {
            InputScreen0.Update(enable && Input.GetMouseButton(0), Input.mousePosition, dt);
            InputScreen1.Update(false, InputScreen1.Position, dt);
        }
    }

    /// <summary>
    /// The first input was pressed this frame.
    /// </summary>
    public bool GetMouseDown()
    {
        return InputScreen0.OnDown;
    }

    /// <summary>
    /// Number of inputs held down.
    /// </summary>
    public int GetInputCount()
    {
        return (InputScreen0.IsDown ? 1 : 0) + (InputScreen1.IsDown ? 1 : 0);
    }
}
