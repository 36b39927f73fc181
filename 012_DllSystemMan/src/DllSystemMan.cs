/*
 * Declares four delegate types: a UInt32-returning getter, two parameterless actions, and a
 * factory from MAN_TYPE to BaseFormMan.
 */
using System;
using System.Windows.Forms;

using CommonLib;
using CommonMessageForms;

namespace DllSystemMan
{
    public delegate UInt32 DeleGetNextMediaID();
    public delegate void Dele_Close();
    public delegate CommonLib.IManager.BaseFormMan Dele_CreateViewMan(CommonLib.MAN_TYPE nManType);
    public delegate void Dele_updateMousetick();
}
