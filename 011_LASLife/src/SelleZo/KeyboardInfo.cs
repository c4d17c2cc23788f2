/*
 * Reads one key's state through the Win32 GetKeyState call and wraps it in an immutable
 * KeyStateInfo; the editor uses it to test whether either Shift key is down.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelleZo
{
  public class KeyboardInfo
  {
    [DllImport("user32")]
    private static extern short GetKeyState(int vKey);

    private KeyboardInfo() { }

    public static KeyStateInfo GetKeyState(Keys key)
    {
      short keyState = GetKeyState((int)key);

      int loByte = Low(keyState);
      int hiByte = High(keyState);

      // Low keeps the lower 16 bits, so isPressed is true when bit 0 of those bits is set.
      bool isPressed = (loByte & 1) == 1 ? true : false; ;
      bool isToggled = hiByte == 1 ? true : false;

      // Arguments go by position: isToggled, taken from the sign bit, fills the constructor's
      // pressed slot, and isPressed fills the toggled slot.
      return new KeyStateInfo(key, isToggled,  isPressed);
    }

    /// <summary>
    /// The short is sign-extended, so a negative state (sign bit set, the Win32 key-down bit) gives
    /// -1 after &gt;&gt; 16 and 1 after &amp; 1; zero or positive states give 0.
    /// </summary>
    private static int High(int keyState)
    {
      if (keyState > 0)
      {
        return keyState >> 16;
      }
      else
      {
        keyState = keyState >> 16;
        keyState = keyState & 1;

        return keyState;
      }
    }

    private static int Low(int keyState)
    {
      return keyState & 0xFFFF;
    }
}

  public struct KeyStateInfo
  {

    private Keys _key;
    private bool _isPressed;
    private bool _isToggled;

    public KeyStateInfo(Keys key, bool ispressed, bool istoggled)
    {
      _key = key;
      _isPressed = ispressed;
      _isToggled = istoggled;
    }

    public static KeyStateInfo Default
    {
      get { return new KeyStateInfo(Keys.None, false, false); }
    }

    public Keys Key
    {
      get { return _key; }
    }

    public bool IsPressed
    {
      get { return _isPressed; }
    }

    public bool IsToggled
    {
      get { return _isToggled; }
    } 
  } 
}
