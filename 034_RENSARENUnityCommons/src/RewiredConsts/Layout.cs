/*
 * Rewired layout ids for each controller type. Each nested class holds only a Default of 0, so the
 * same number appears in all four and the enclosing class tells them apart.
 */
#pragma warning disable 1591 // ignore XML comment warnings for constants
namespace RewiredConsts {
    public static class Layout {
        public static class CustomController {
            public const int Default = 0;
        }
        public static class Joystick {
            public const int Default = 0;
        }
        public static class Keyboard {
            public const int Default = 0;
        }
        public static class Mouse {
            public const int Default = 0;
        }
    }
}
