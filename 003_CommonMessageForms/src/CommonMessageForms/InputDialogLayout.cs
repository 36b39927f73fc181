using System.Drawing;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// The layout the small input dialogs share (as PasswordInputForm lays itself out): label and
    /// box pairs stacked under the title bar, the button pair centred 7 px above the bottom edge
    /// under a two-tone separator.
    /// </summary>
    internal static class InputDialogLayout
    {
        public const int RowHeight = 48;

        public static Label AddLabel(Form form, string text, int row)
        {
            Label label = new Label { AutoSize = true, Location = new Point(16, 45 + row * RowHeight), Text = text, Font = new Font(CommUtil.GetDefaultFont(), 9F) };
            form.Controls.Add(label);
            label.BringToFront();
            return label;
        }

        public static CustomTextBoxEx AddTextBox(Form form, int row, bool password, int maxLength)
        {
            CustomTextBoxEx box = new CustomTextBoxEx();
            box.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            box.Location = new Point(18, 65 + row * RowHeight);
            box.Size = new Size(form.ClientSize.Width - 36, 23);
            box.MaxLength = maxLength;
            box.TabIndex = row;
            if (password)
                box.PasswordChar = '*';
            form.Controls.Add(box);
            box.BringToFront();
            return box;
        }

        public static CustomControls.CustomButtonEx AddButton(Form form, string text, int tabIndex, System.EventHandler click)
        {
            CustomControls.CustomButtonEx button = new CustomControls.CustomButtonEx();
            button.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            button.Size = new Size(110, 25);
            button.Text = text;
            button.TabIndex = tabIndex;
            button.Click += click;
            form.Controls.Add(button);
            button.BringToFront();
            return button;
        }

        /// <summary>Sizes the form for `rows` input rows and centres the two buttons at its foot.</summary>
        public static void Finish(Form form, int rows, Control ok, Control cancel)
        {
            form.ClientSize = new Size(292, 65 + rows * RowHeight + 45);
            ok.Location = new Point((form.Width - (ok.Width + cancel.Width + 7)) / 2, form.Height - 25 - 7);
            cancel.Location = new Point(ok.Right + 7, form.Height - 25 - 7);
            form.Paint += (s, e) =>
            {
                using (Pen dark = new Pen(Color.FromArgb(179, 178, 178)))
                using (Pen light = new Pen(Color.FromArgb(220, 220, 220)))
                {
                    e.Graphics.DrawLine(dark, new Point(10, form.Height - 41), new Point(form.Width - 10, form.Height - 41));
                    e.Graphics.DrawLine(light, new Point(10, form.Height - 40), new Point(form.Width - 10, form.Height - 40));
                }
            };
        }
    }
}
