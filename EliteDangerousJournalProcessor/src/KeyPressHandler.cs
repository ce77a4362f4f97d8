using System.Runtime.InteropServices;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// One hotkey of Config.KeyPresses. The low 32 bits of the code are a Windows virtual-key
    /// code, the high bits the modifiers that must be held with it: Shift 1, Ctrl 2, Alt 4 (so
    /// 8589934813 = 2 &lt;&lt; 32 | 0xDD is Ctrl+]). The key state is the global one, polled each
    /// heartbeat.
    /// </summary>
    public class KeyPressHandler
    {
        private const int VK_SHIFT = 0x10;
        private const int VK_CONTROL = 0x11;
        private const int VK_MENU = 0x12;
        private const int MOD_SHIFT = 1;
        private const int MOD_CTRL = 2;
        private const int MOD_ALT = 4;

        private readonly int _virtualKey;
        private readonly int _modifiers;
        private bool _wasDown;

        [DllImport("user32.dll")]
        static extern short GetAsyncKeyState(int vKey);

        public KeyPressHandler(long theKeyCode)
        {
            _virtualKey = (int)(theKeyCode & 0xFFFFFFFF);
            _modifiers = (int)(theKeyCode >> 32);
            _wasDown = false;
            ActivateOnRelease = false;
        }

        /// <summary>
        /// Set by the caller when the action is to run once the modifiers are released.
        /// </summary>
        public bool ActivateOnRelease { get; set; }

        /// <summary>
        /// True while any of Shift, Ctrl or Alt is held.
        /// </summary>
        public bool HasModifier
        {
            get { return HeldModifiers() != 0; }
        }

        /// <summary>
        /// True while Shift is held (forms then open at their default position).
        /// </summary>
        public static bool ShiftPressed
        {
            get { return IsDown(VK_SHIFT); }
        }

        /// <summary>
        /// True once per press: on the first poll that sees the key down with exactly its
        /// modifiers held. Holding the keys gives no repeat.
        /// </summary>
        public bool JustPressed()
        {
            bool isDown = IsDown(_virtualKey) && HeldModifiers() == _modifiers;
            bool pressed = isDown && !_wasDown;
            _wasDown = isDown;
            return pressed;
        }

        private static int HeldModifiers()
        {
            return (IsDown(VK_SHIFT) ? MOD_SHIFT : 0) | (IsDown(VK_CONTROL) ? MOD_CTRL : 0) | (IsDown(VK_MENU) ? MOD_ALT : 0);
        }

        private static bool IsDown(int theVirtualKey)
        {
            // The high bit of the result is set while the key is down.
            return (GetAsyncKeyState(theVirtualKey) & 0x8000) != 0;
        }
    }
}
