// Stand-in for Xceed.Wpf.Toolkit.DecimalUpDown (Xceed WPF Toolkit): a text box holding a decimal
// kept between Minimum and Maximum; Up/Down keys step it by Increment.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class DecimalUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal?), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public decimal? Value { get { return (decimal?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public decimal? Minimum { get; set; }
        public decimal? Maximum { get; set; }
        public decimal? Increment { get; set; } = 1m;
        public string FormatString { get; set; }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        private bool m_bUpdating;

        private static object CoerceValue(DependencyObject d, object value)
        {
            var ud = (DecimalUpDown)d;
            var v = (decimal?)value;
            if (v == null) return null;
            if (ud.Minimum.HasValue && v < ud.Minimum) v = ud.Minimum;
            if (ud.Maximum.HasValue && v > ud.Maximum) v = ud.Maximum;
            return v;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ud = (DecimalUpDown)d;
            ud.m_bUpdating = true;
            var v = (decimal?)e.NewValue;
            ud.Text = v.HasValue ? v.Value.ToString(ud.FormatString ?? "G", CultureInfo.CurrentCulture) : string.Empty;
            ud.m_bUpdating = false;
            ud.ValueChanged?.Invoke(ud, new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (m_bUpdating) return;
            decimal d;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) Value = d;
            else if (string.IsNullOrEmpty(Text)) Value = null;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                decimal step = Increment ?? 1m;
                Value = (Value ?? Minimum ?? 0m) + (e.Key == Key.Up ? step : -step);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
