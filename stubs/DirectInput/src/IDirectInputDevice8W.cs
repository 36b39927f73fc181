// Stand-in for DirectInput 8's native device interface IDirectInputDevice8W (dinput.h).
// DxInput only keeps a pointer to it and never calls through it, so it is an opaque native type here.
public struct IDirectInputDevice8W
{
}
