/*
 * Limits how the scroll bar can be resized on the design surface. With AutoSize on, only the top
 * and bottom grab handles work, so height can change but width cannot. Otherwise all four sides
 * are sizeable.
 */
namespace LannoRia
{
    using System.ComponentModel;
    using System.Security.Permissions;
    using System.Windows.Forms.Design;

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    internal class ScrollBarControlDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this.Component)["AutoSize"];
                SelectionRules rules = base.SelectionRules;
                // Without an AutoSize property, the base designer's rules are returned unchanged.
                if (descriptor != null)
                {
                    if ((bool)descriptor.GetValue(this.Component))
                    {
                        return (SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
                    }
                    rules = SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
                }
                return rules;
            }
        }
    }
 
}
