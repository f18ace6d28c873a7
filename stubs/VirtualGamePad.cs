// Stand-in for a game pad (the device): an SDL2 virtual game controller that the tests press and
// tilt. Attach it after the Game is constructed, so that it joins the SDL that MonoGame loaded;
// MonoGame sees it, and each change, when its event loop runs inside Game.Run().
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;

namespace Orbital_Arena.Tests
{
    public sealed class VirtualGamePad
    {
        /// <summary>
        /// SDL's game controller button numbers.
        /// </summary>
        public enum Button
        {
            A = 0, B = 1, X = 2, Y = 3, Back = 4, Guide = 5, Start = 6,
            DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14,
        }

        [StructLayout(LayoutKind.Sequential)]
        struct SDL_VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        const string SDL = "libSDL2-2.0.so.0";

        [DllImport(SDL)]
        static extern int SDL_JoystickAttachVirtualEx(ref SDL_VirtualJoystickDesc desc);

        [DllImport(SDL)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SDL)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(SDL)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(SDL)]
        static extern IntPtr SDL_GetError();

        [DllImport(SDL)]
        static extern int SDL_NumJoysticks();

        [DllImport(SDL)]
        static extern int SDL_JoystickInstanceID(IntPtr joystick);

        [DllImport(SDL)]
        static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);

        [DllImport(SDL)]
        static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        [DllImport(SDL)]
        static extern void SDL_JoystickClose(IntPtr joystick);

        readonly IntPtr joystick;

        VirtualGamePad(IntPtr joystick)
        {
            this.joystick = joystick;
        }

        /// <summary>
        /// Plugs a new pad in; MonoGame gives it the lowest free PlayerIndex.
        /// </summary>
        public static VirtualGamePad Attach()
        {
            SDL_VirtualJoystickDesc desc = new SDL_VirtualJoystickDesc
            {
                version = 1,
                type = 1, // game controller
                naxes = 6,
                nbuttons = 15,
                button_mask = 0x7fff,
                axis_mask = 0x3f,
            };
            int index = SDL_JoystickAttachVirtualEx(ref desc);
            IntPtr joystick = index < 0 ? IntPtr.Zero : SDL_JoystickOpen(index);
            if (joystick == IntPtr.Zero)
                throw new InvalidOperationException("SDL: " + Marshal.PtrToStringAnsi(SDL_GetError()));
            return new VirtualGamePad(joystick);
        }

        /// <summary>
        /// Unplugs the pad.
        /// </summary>
        public void Detach()
        {
            int id = SDL_JoystickInstanceID(joystick);
            for (int i = 0; i < SDL_NumJoysticks(); i++)
            {
                if (SDL_JoystickGetDeviceInstanceID(i) == id)
                {
                    SDL_JoystickDetachVirtual(i);
                    break;
                }
            }
            SDL_JoystickClose(joystick);
        }

        public void Press(Button button)
        {
            SDL_JoystickSetVirtualButton(joystick, (int)button, 1);
        }

        public void Release(Button button)
        {
            SDL_JoystickSetVirtualButton(joystick, (int)button, 0);
        }

        /// <summary>
        /// Tilts the left or right stick; x and y run from -1 to 1, y up as XNA reads it.
        /// </summary>
        public void SetStick(bool right, Vector2 value)
        {
            int axis = right ? 2 : 0;
            SDL_JoystickSetVirtualAxis(joystick, axis, (short)(value.X * short.MaxValue));
            // SDL's Y axis points down.
            SDL_JoystickSetVirtualAxis(joystick, axis + 1, (short)(-value.Y * short.MaxValue));
        }
    }
}
