// The designers spell the int Style and ButtonState values of this part's own controls several
// ways. Each spelling is a constant of the value it means:
//   CustomButtonEx.Style  0 popup text button (three-part image), 2 login close box, 5 folder button;
//   CustomButton.ButtonState 0 normal (1 hover, 2 pressed, 3 disabled);
//   CustomTextBoxEx.Style 0 common input box, 3 list (in-place edit) input box;
//   CustomLoginTextBoxEx.Style 0 the popup login box.
namespace CustomControls
{
    public partial class CustomButtonEx
    {
        public static class EnumButtonState { public const int Normal = 0; }
        public static class enumButtonState { public const int Normal = 0; }
        public static class EnumStyle { public const int UseBackgroundImage = 2; }
        public static class enumButtonStyle { public const int Default = 0; }
    }

    public static class ButtonState { public const int normal = 0; }
    public static class BUTTON_STATUS { public const int BUTTON_NORMAL = 0; }
    public static class CustomButtonExState { public const int Normal = 0; }

    public static class ButtonStyle
    {
        public const int default1 = 0;
        public const int BUTTON_PATH = 5;
    }
    public static class BUTTON_STYLE { public const int BUTTON_STYLE1 = 0; }
    public static class CustomButtonExStyle { public const int Type03 = 0; }

    public static class TextBoxStyle { public const int TEXTBOX_T_01 = 0; }
}

namespace CommonMessageForms
{
    public partial class CustomTextBoxEx
    {
        public static class TextBoxStyle { public const int QUICK_EDIT = 3; }
    }

    public static class TxtBoxStyle { public const int default1 = 0; }
    public static class GraphicStyle { public const int Popup = 0; }
}
