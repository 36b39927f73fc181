using System;
using System.Windows.Forms;
using CommonCustomControlLib;
using Xunit;

namespace Tests.CommonCustomControlLibTests
{
    public class ButtonTests
    {
        private class ClickableButton : CustomButtonEx
        {
            public void DoClick() { OnClick(EventArgs.Empty); }
        }

        private class ClickableTextButton : CustomTextButtonEx
        {
            public void DoClick() { OnClick(EventArgs.Empty); }
        }

        [Fact]
        public void ToggleButtonFlipsOnEachClickAndPlainButtonDoesNot()
        {
            var toggle = new ClickableButton { ISToggle = true };
            toggle.DoClick();
            Assert.True(toggle.ButtonToggled);
            Assert.True(toggle.ToggleON);
            toggle.DoClick();
            Assert.False(toggle.ButtonToggled);

            var plain = new ClickableButton();
            plain.DoClick();
            Assert.False(plain.ButtonToggled);
        }

        [Fact]
        public void DisablingShowsTheDisabledStateUnlessTheCallerDrivesIt()
        {
            var auto = new CustomButtonEx();
            auto.Enabled = false;
            Assert.Equal(CustomButton.State.Disabled, auto.ButtonState);
            auto.Enabled = true;
            Assert.Equal(CommonCustomControlLib.CustomTextButton.State.Normal, auto.ButtonState);

            var manual = new CustomButtonEx { ManualStateChange = true, ButtonState = CustomButton.State.Pressed };
            manual.Enabled = false;
            Assert.Equal(CustomButton.State.Pressed, manual.ButtonState);
        }

        [Fact]
        public void TextButtonRaisesBtnClickOnClick()
        {
            var button = new ClickableTextButton();
            int clicks = 0;
            button.BtnClick += (s, e) => clicks++;
            button.DoClick();
            Assert.Equal(1, clicks);
        }
    }

    public class ComboBoxTests
    {
        [Fact]
        public void SelectedItemTextFollowsTheSelection()
        {
            var combo = new CustomComboBoxEx();
            Assert.Equal("", combo.GetSelectedItemText());
            for (int year = 2020; year <= 2022; year++) combo.Add(year.ToString());
            combo.SelectedIndex = 1;
            Assert.Equal("2021", combo.GetSelectedItemText());
            Assert.Equal("2021", combo.lblText.Text);
            Assert.Equal("2022", combo.GetItemText(2));
            Assert.Equal("", combo.GetItemText(3));
        }

        [Fact]
        public void SelectionChangedFiresOnlyForARealChangeAndBadIndexesAreIgnored()
        {
            var combo = new CustomComboBoxEx();
            combo.Add("a"); combo.Add("b");
            int changes = 0;
            combo.SelectionChanged += (s, e) => changes++;
            combo.SelectedIndex = 0;
            combo.SelectedIndex = 0;
            combo.SelectedIndex = 5;
            Assert.Equal(1, changes);
            Assert.Equal(0, combo.SelectedIndex);
        }

        [Fact]
        public void InsertBeforeTheSelectionKeepsTheSelectedItemAndClearEmptiesIt()
        {
            var combo = new CustomComboBoxEx();
            combo.Add("b");
            combo.SelectedIndex = 0;
            combo.Insert(0, "a");
            Assert.Equal("b", combo.GetSelectedItemText());
            Assert.Equal(2, combo.Count);
            combo.Clear();
            Assert.Equal(0, combo.Count);
            Assert.Equal(-1, combo.SelectedIndex);
            Assert.Equal("", combo.GetSelectedItemText());
        }
    }

    public class DataListViewTests
    {
        private static DataListViewEx NewAddressList()
        {
            var list = new DataListViewEx();
            list.InsertTextBoxColumn("Address", 130, true);
            list.InsertTextBoxColumn("Port", 40, true);
            list.InsertTextBoxColumn("MAC", 120, true);
            list.EndInsertColumn();
            return list;
        }

        [Fact]
        public void InsertedRowsKeepTheirValuesAsTagsWhenNoTagsAreGiven()
        {
            var list = NewAddressList();
            list.Insert(new object[] { "127.0.0.1", "9999", "00-11" }, null, true);
            list.Insert(new object[] { "127.0.0.2", "9998", "00-12" }, null, true);
            list.Insert(new object[] { "127.0.0.3", "9997", "00-13" }, null, false);
            Assert.Equal(3, list.RowCount);
            Assert.Equal("127.0.0.3", list.GetRowByIndex(0).Cells[0].Value);
            Assert.Equal("9998", list.GetRowByIndex(2).Cells[1].Tag);
            Assert.Null(list.GetRowByIndex(3).Cells[0].Tag);
            list.Clear();
            Assert.Equal(0, list.RowCount);
        }

        [Fact]
        public void SelectRowSelectsOneRowAndMinusOneClearsIt()
        {
            var list = NewAddressList();
            list.Insert(new object[] { "127.0.0.1", "9999", "a" }, null, true);
            list.Insert(new object[] { "127.0.0.2", "9998", "b" }, null, true);
            list.SelectRow(1);
            Assert.Single(list.SelectedRows);
            Assert.Equal(1, list.SelectedRows[0].Index);
            list.SelectRow(-1);
            Assert.Empty(list.SelectedRows);
            list.IsAbleSelect = false;
            list.SelectRow(0);
            Assert.Empty(list.SelectedRows);
        }
    }

    public class IPInputTests
    {
        [Fact]
        public void TextIsFourOctetsJoinedByDots()
        {
            var box = new CustomIPInputBoxEx();
            Assert.Equal("...", box.Text);
            box.Text = "192.168.0.1";
            Assert.Equal("192.168.0.1", box.Text);
            box.Text = "";
            Assert.Equal("...", box.Text);
        }

        [Fact]
        public void OctetsKeepOnlyDigitsAndAreCappedAt255()
        {
            var box = new CustomIPInputBoxEx();
            box.Text = "300.1a.x.7";
            Assert.Equal("255.1..7", box.Text);
            box.Text = "10.2";
            Assert.Equal("10.2..", box.Text);
        }
    }

    public class TextBoxTests
    {
        private static bool Typed(Control box, ref char key)
        {
            var e = new KeyPressEventArgs(key);
            typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { e });
            key = e.KeyChar;
            return !e.Handled;
        }

        [Fact]
        public void CharacterSetRefusesOtherKeysAndUpperCaseOnlyRaisesLetters()
        {
            var port = new CustomTextBoxEx { CharacterSet = "0123456789" };
            char digit = '7', letter = 'a', back = '\b';
            Assert.True(Typed(port.TextBox, ref digit));
            Assert.False(Typed(port.TextBox, ref letter));
            Assert.True(Typed(port.TextBox, ref back));

            var id = new CustomTextBoxEx { UpperCaseOnly = true };
            char lower = 'q';
            Assert.True(Typed(id.TextBox, ref lower));
            Assert.Equal('Q', lower);
        }
    }

    public class ScrollBarTests
    {
        [Fact]
        public void ValueStaysInTheScrollableRangeAndReportsOnlyChanges()
        {
            var bar = new CustomVScrollBar { Minimum = 0, Maximum = 99, LargeChange = 10, SmallChange = 3 };
            int changes = 0;
            bar.ValueChanged += (s, e) => changes++;
            bar.Value = 500;
            Assert.Equal(90, bar.Value);
            bar.Value = 90;
            bar.CustomVScrollBar_MouseWheel(bar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal(90, bar.Value);
            bar.CustomVScrollBar_MouseWheel(bar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(87, bar.Value);
            Assert.Equal(2, changes);
        }
    }
}
