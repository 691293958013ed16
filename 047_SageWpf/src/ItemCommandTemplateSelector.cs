/*
 * Picks a data template for each item by calling the container's FindResource method through
 * reflection: ComboCommand items get "CommandTemplate", Separator items get "SeparatorTemplate",
 * and every other item gets "ItemTemplate".
 */
namespace Sage.Wpf
{
  using System.Windows;
  using System.Windows.Controls;

  internal class ItemCommandTemplateSelector : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      DataTemplate result = null;

      // If the container's type has no public FindResource method, the result stays null.
      var methodInfo = container.GetType().GetMethod("FindResource");
      if(methodInfo != null)
      { 
        if (item is ComboCommand)
        {
          result = methodInfo.Invoke(container, new object[] { "CommandTemplate" }) as DataTemplate;
        }
        else if (item is Separator)
        {
          result = methodInfo.Invoke(container, new object[] { "SeparatorTemplate" }) as DataTemplate;
        }
        else
        {
          result = methodInfo.Invoke(container, new object[] { "ItemTemplate" }) as DataTemplate;
        }
      }

      return result;
    }
  }
}
