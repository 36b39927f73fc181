namespace CommonCustomControlLib
{
    // The callers spell the same state or style several ways. Each meaning is one enum member;
    // the other spellings are constants of that enum, so every spelling assigns the same value.

    /// <summary>Image-strip buttons: the state is the frame index in a four-frame strip.</summary>
    public static class CustomButton
    {
        public enum State { Normal = 0, Hover = 1, Pressed = 2, Disabled = 3 }

        public static class BUTTON_STATE
        {
            public const State STATE_NORMAL = State.Normal;
        }

        /// <summary>The only look the callers ask for: painted from the caller's BackgroundImageSet.</summary>
        public static class ButtonStyle
        {
            public const CustomButtonStyle X_NORMAL = CustomButtonStyle.CUSTOM_STYLE_IN_INTERFACE;
            public const CustomButtonStyle Normal = CustomButtonStyle.CUSTOM_STYLE_IN_INTERFACE;
        }

        public static class BUTTON_STYLE
        {
            public const CustomButtonStyle TYPE_EXBUTTON_IMAGE = CustomButtonStyle.CUSTOM_STYLE_IN_INTERFACE;
        }
    }

    public enum CustomButtonStyle { CUSTOM_STYLE_IN_INTERFACE = 0 }

    public static class CustomControlStyle
    {
        public const CustomButtonStyle Mode1 = CustomButtonStyle.CUSTOM_STYLE_IN_INTERFACE;
    }

    public static class BUTTON_STYLE
    {
        public const CustomButtonStyle BUTTON_STYLE1 = CustomButtonStyle.CUSTOM_STYLE_IN_INTERFACE;
    }

    public static class COMMON_BUTTON_STATUS
    {
        public const CustomButton.State COMMON_BUTTON_NORMAL = CustomButton.State.Normal;
    }

    /// <summary>Text buttons share the image buttons' states; their one look is a flat text button.</summary>
    public static class CustomTextButton
    {
        public static class State
        {
            public const CustomButton.State Normal = CustomButton.State.Normal;
            public const CustomButton.State Enabled = CustomButton.State.Normal;
        }

        public static class ButtonStates
        {
            public const CustomButton.State Normal = CustomButton.State.Normal;
        }

        public static class BUTTON_STATE
        {
            public const CustomButton.State STATE_NORMAL = CustomButton.State.Normal;
        }

        /// <summary>
        /// The text button's Style is a short (its designers write ((short)(0))): 0 is the flat
        /// text look, -1 keeps whatever the caller set.
        /// </summary>
        public static class ButtonStyle
        {
            public const short Flat = 0;
        }

        public static class ControlStyle
        {
            public const short Default = ButtonStyle.Flat;
        }

        public static class BUTTON_STYLE
        {
            public const short TYPE_SMALLBT = ButtonStyle.Flat;
        }
    }

    public static class CustomComboBox
    {
        /// <summary>Which side of the box the item list opens on.</summary>
        public enum ItemDirection { DOWN = 0, UP = 1 }

        public static class DirectionType
        {
            public const ItemDirection Down = ItemDirection.DOWN;
        }

        /// <summary>The only look the callers ask for: painted from the images they set.</summary>
        public enum COMBO_STYLE { MANUAL = 0 }

        public static class ControlStyle
        {
            public const COMBO_STYLE Default = COMBO_STYLE.MANUAL;
        }
    }

    public static class CustomTextBox
    {
        public enum TextStyle { Default = 0, UserID = 1 }

        public static class enumStyle
        {
            public const TextStyle Default = TextStyle.Default;
        }
    }

    public static class CustomCheckBox
    {
        public enum CheckBoxStyle { CheckBox = 0 }
    }
}

namespace CommonCustomControlLib.CustomDateTimePicker
{
    public static class STYLE
    {
        public const CustomDateTimePicker.PickerStyle TYPE_TIME = CustomDateTimePicker.PickerStyle.Time;
    }
}

namespace CustomControls
{
    // RemoteServerSetForm (003) sets the library's text and IP boxes to this spelling of the
    // default text-box look.
    public static class CustomTextBoxExStyle
    {
        public const CommonCustomControlLib.CustomTextBox.TextStyle Type03 = CommonCustomControlLib.CustomTextBox.TextStyle.Default;
    }
}
