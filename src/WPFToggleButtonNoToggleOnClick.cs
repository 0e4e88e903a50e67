/*
 * A toggle button whose click does not change its checked state: OnClick sets LockToggle around
 * the base click, so the OnToggle it triggers is skipped.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
namespace BelsaTra.GarmeRix
{
    public class WPFToggleButtonNoToggleOnClick : WPFToggleButton
    {
        bool LockToggle = false;

        protected override void OnToggle()
        {
                if (!LockToggle)
                    base.OnToggle();
        }
        protected override void OnClick()
        {
                LockToggle = true;
                base.OnClick();

                LockToggle = false;
        }




    }
}
