using System;
using System.Runtime.InteropServices;

namespace DxInput
{
	/// <summary>The InputRange class defines an axis range for an input device</summary>
	public class InputRange
	{
		/// <summary>Constructor</summary>
		/// <param name="minimumRange">Minimum value axis can return</param>
		/// <param name="maximumRange">Maximum value axis can return</param>
		public InputRange(int minimumRange, int maximumRange)
		{
			// No check that minimumRange is below maximumRange; a reversed pair is stored as
			// given.
			Min = minimumRange;
			Max = maximumRange;
		}

		/// <summary>The minimum value this axis can assume</summary>
		public int Min;

		/// <summary>The maximum value this axis can assume</summary>
		public int Max;
	}

	/// <summary>Joystick device state structure</summary>
	/// <remarks>Joystick state. Axes may either be position or force axes for any joysticks. Buttons
	/// and pov hats always return the position state.</remarks>
	public class JoystickState
	{
		//
		// Position axes
		//
		public int X;		// X axis position
		public int Y;		// Y axis position
		public int Z;		// Z axis position
		public int Rx;		// X axis rotational position
		public int Ry;		// Y axis rotational position
		public int Rz;		// Z axis rotational postion

		/// <summary>
		/// Slider, Pov and Buttons are never allocated here, so each stays null until a caller
		/// assigns it; GetButtons then returns null.
		/// </summary>
		public Int32[]	Slider;	// Additional onboard slider positions, up to 2
		public Int32[]	Pov;	// POV hat positions, up to 4
		public Byte[]	Buttons;	// Button states, up to 128

		//
		// Velocity axes
		//
		public int VX;		// X axis angular velocity
		public int VY;		// Y axis angular velocity
		public int VZ;		// Z axis angular velocity
		public int VRx;		// X axis rotational angular velocity
		public int VRy;		// Y axis rotational angular velocity
		public int VRz;		// Z axis rotational angular velocity

		/// <summary>
		/// VSlider, ASlider and FSlider are also left null until assigned.
		/// </summary>
		public Int32[]	VSlider;	// Additional onboard slider angular velocity, up to 2

		//
		// Acceleration axes
		//
		public int AX;		// X axis linear acceleration
		public int AY;		// Y axis linear acceleration
		public int AZ;		// Z axis linear acceleration
		public int ARx;		// X axis rotational linear acceleration
		public int ARy;		// Y axis rotational linear acceleration
		public int ARz;		// Z axus rotational linear acceleration

		public Int32[]	ASlider;	// Additional onboard slider linear acceleration

		//
		// Force axes
		//
		public int FX;		// X axis force
		public int FY;		// Y axis force
		public int FZ;		// Z axis force
		public int FRx;		// X axis rotational force
		public int FRy;		// Y axis rotational force
		public int FRz;		// Z axis rotational force

		public Int32[]	FSlider;	// Additional onboard slider forces

		/// <summary>Gets buttons for this joystick</summary>
		public Byte[] GetButtons() 
		{ 
			// The array itself is returned, not a copy, so writes by the caller change this
			// state's buttons.
			return this.Buttons; 
		} // End of Array GetButtons()
	} // End of Class JoystickState

	//---------------------------------------------

	/// <summary>DeviceProperties class is the collection of device properties</summary>
	public class DeviceProperties
	{
		private unsafe IDirectInputDevice8W* m_pDiDevice;

		/// <summary>Constructor</summary>
		/// <param name="pDiDevice">Device object to control</param>
		public unsafe DeviceProperties( IntPtr pDiDevice )
		{
			// Only the raw pointer is kept; this class never adds or releases a reference, so the
			// device must outlive it.
			m_pDiDevice = (IDirectInputDevice8W*)pDiDevice.ToPointer();
		}
	} // End of DeviceProperties
	
	
	//---------------------------------------------
	
	/// <summary>General input subsystem runtime exception</summary>
	/// <remarks>General runtime exception for the DirectInput device model. This class is derived from the
	/// core Exception class and serves no other purpose than to present a specific exception type.<br />
	/// All runtime exception classes in the DirectInput subsystem derive from this class.</remarks>
	[Serializable]
	public class InputException : Exception
	{
		/// <summary>
		/// Lets callers throw the base type with a message when no specific subclass fits.
		/// </summary>
		public InputException( String message )
			: base (message) {}

		/// <summary>
		/// A parameterless constructor lets subclasses such as NotAcquiredException chain to it and
		/// carry the default Exception message.
		/// </summary>
		public InputException() {;}
	} // End of InputException class

	/// <remarks>Device has not been acquired, or has been unacquired, or a device operation has been called
	/// which would not have been valid had the device been acquired. In addition, downloading effects
	/// will throw this exception if the device is not acquired exclusively.</remarks>
	public class NotAcquiredException : InputException
	{
		/// <summary>
		/// Carries no message of its own; callers tell this case apart by catching the type.
		/// </summary>
		public NotAcquiredException() {}
	} // End of NotAcquiredException class

	/// <remarks>Device has been lost due to a user switch and is not in the acquired state</remarks>
	public class InputLostException : InputException
	{
		/// <summary>
		/// Like NotAcquiredException, distinguished only by its type and not by any message.
		/// </summary>
		public InputLostException() {}
	} // Enf of InputLostException
	
	
} // End of DxInput namespace
