/*
 * Wraps a CustomSlide child control inside a dark 120x26 panel and republishes the child's press,
 * drag and release notifications as this control's own events. The constructor creates and centers
 * the child, hooks its three events to private relay methods, and ties the panel's EnabledChanged
 * to the child's CheckEnable. Each relay reads the matching backing delegate, which the public
 * event accessors update without locks, and invokes it with the sender and value it received from
 * the child.
 */
namespace LannoRia
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class CustomSliderEx : Control
    {
        private OnSliderDown sliderDown;
        private OnSliderMove sliderMove;
        private OnSliderUP sliderUP;
        private CustomSlide customSlide;
        public int MaxValue = 10;
        public int SlideValue;

        public event OnSliderDown SliderDown
        {
            // This add accessor works without a lock. The loop combines the handler into the
            // delegate it last read, then publishes the result only if the field still holds that
            // delegate. If another thread changed the field meanwhile, CompareExchange returns the
            // newer value and the combine is retried on it. Combining onto a null field yields the
            // new handler alone.
            add
            {
                OnSliderDown handler = this.sliderDown;
                OnSliderDown current;
                do
                {
                    current = handler;
                    OnSliderDown updated = (OnSliderDown) Delegate.Combine(current, value);
                    handler = Interlocked.CompareExchange<OnSliderDown>(ref this.sliderDown, updated, current);
                }
                while (handler != current);
            }
            // Removal uses the same retry loop. Delegate.Remove drops the last matching
            // occurrence, and a handler that was never added leaves the list as it was.
            remove
            {
                OnSliderDown handler = this.sliderDown;
                OnSliderDown current;
                do
                {
                    current = handler;
                    OnSliderDown updated = (OnSliderDown) Delegate.Remove(current, value);
                    handler = Interlocked.CompareExchange<OnSliderDown>(ref this.sliderDown, updated, current);
                }
                while (handler != current);
            }
        }

        public event OnSliderMove SliderMove
        {
            add
            {
                OnSliderMove handler = this.sliderMove;
                OnSliderMove current;
                do
                {
                    current = handler;
                    OnSliderMove updated = (OnSliderMove) Delegate.Combine(current, value);
                    handler = Interlocked.CompareExchange<OnSliderMove>(ref this.sliderMove, updated, current);
                }
                while (handler != current);
            }
            remove
            {
                OnSliderMove handler = this.sliderMove;
                OnSliderMove current;
                do
                {
                    current = handler;
                    OnSliderMove updated = (OnSliderMove) Delegate.Remove(current, value);
                    handler = Interlocked.CompareExchange<OnSliderMove>(ref this.sliderMove, updated, current);
                }
                while (handler != current);
            }
        }

        public event OnSliderUP SliderUP
        {
            add
            {
                OnSliderUP handler = this.sliderUP;
                OnSliderUP current;
                do
                {
                    current = handler;
                    OnSliderUP updated = (OnSliderUP) Delegate.Combine(current, value);
                    handler = Interlocked.CompareExchange<OnSliderUP>(ref this.sliderUP, updated, current);
                }
                while (handler != current);
            }
            remove
            {
                OnSliderUP handler = this.sliderUP;
                OnSliderUP current;
                do
                {
                    current = handler;
                    OnSliderUP updated = (OnSliderUP) Delegate.Remove(current, value);
                    handler = Interlocked.CompareExchange<OnSliderUP>(ref this.sliderUP, updated, current);
                }
                while (handler != current);
            }
        }

        public string ToolTipText
        {
            // This property is write-only and passes straight through to the child's ToolTipText,
            // so there is no getter.
            set
            {
                this.customSlide.ToolTipText = value;
            }
        }

        public CustomSliderEx()
        {
            base.Size = new Size(120, 26);
            this.BackColor = Color.FromArgb(0x2d, 0x2d, 0x2d);
            this.customSlide = new CustomSlide(this);
            // The child is centered once, from the 120x26 size set above. For a child 21 pixels
            // wide, the x offset is (120 - 21) / 2 = 49 with integer division. This class does not
            // recompute the position if the control is resized later.
            this.customSlide.Location = new Point((base.Width - this.customSlide.Width) / 2, (base.Height - this.customSlide.Height) / 2);
            base.Controls.Add(this.customSlide);
            // The child exposes its own CustomSlide delegate types, which are distinct from the
            // ones nested here even though the signatures match. That is why its events are bound
            // to relay methods instead of being handed to subscribers directly.
            this.customSlide.SliderDown += new CustomSlide.OnSliderDown(this.customSlide_SliderDown);
            this.customSlide.SliderMove += new CustomSlide.OnSliderMove(this.customSlide_SliderMove);
            this.customSlide.SliderUP += new CustomSlide.OnSliderUP(this.customSlide_SliderUP);
            base.EnabledChanged += new EventHandler(this.CustomSliderEx_EnabledChanged);
        }

        /// <summary>
        /// Keeps the child's enabled state in step with this control each time Enabled changes.
        /// </summary>
        private void CustomSliderEx_EnabledChanged(object sender, EventArgs e)
        {
            this.customSlide.CheckEnable();
        }

        private void customSlide_SliderDown(object Sender, int value)
        {
            // Skipped when there is no SliderDown subscriber.
            OnSliderDown handler = this.sliderDown;
            // The delegate is copied into a local before the test, so a handler removed on another
            // thread between the check and the call cannot leave a null to invoke. Sender is the
            // object the child passed in, not this control.
            if (handler != null)
                handler(Sender, value);
        }

        private void customSlide_SliderMove(object Sender, int value)
        {
            // Same as SliderDown: skipped without a SliderMove subscriber.
            OnSliderMove handler = this.sliderMove;
            if (handler != null)
                handler(Sender, value);
        }

        private void customSlide_SliderUP(object Sender, int value)
        {
            // Same as SliderDown: skipped without a SliderUP subscriber.
            OnSliderUP handler = this.sliderUP;
            if (handler != null)
                handler(Sender, value);
        }

        public delegate void OnSliderDown(object Sender, int value);

        public delegate void OnSliderMove(object Sender, int value);

        public delegate void OnSliderUP(object Sender, int value);
    }
}
