/*
 * A SplitButton that opens its menu on every click, using its own default style.
 */
using System.Windows;

namespace Sage.Wpf
{
  public class MenuButton : SplitButton
  {
    public MenuButton()
    {
      DefaultStyleKey = typeof(MenuButton);
    }

    protected override void OnClick()
    {
      OpenButtonMenu();
    }
  }
}
