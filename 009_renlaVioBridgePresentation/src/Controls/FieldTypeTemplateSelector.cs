/*
 * Picks a cell template for a DevExpress grid based on the row object's FieldType property. The
 * properties are read through TypeDescriptor, so any row type with the right property names works.
 * Text and DropDownList field types get a DataTemplate built as a XAML string and parsed with
 * XamlReader on every call. It holds a TextEdit or ComboBoxEdit named PART_Editor, styled from the
 * row's TextAlignment and Foreground, and for text also from Type and DisplayFormatString. When
 * DisplaySecondaryMeasurementMappingIndicator is true, the editor is wrapped in a two-column Grid
 * with a small marker in the first column. Any other non-empty field type is looked up as a
 * resource key from the container.
 */
using renlaVio.Bridge.Common;
using static renlaVio.Domain.RVar;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class FieldTypeTemplateSelector : DataTemplateSelector
    {
        //https://www.devexpress.com/Support/Center/Example/Details/E4171/how-to-use-xamlreader-to-dynamically-assign-different-item-editor-types-for-specific-data-row-values
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item is cast to GridCellData; its Data is the row object whose properties drive
            // every choice below.
            GridCellData gridCell = (GridCellData)item;
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(gridCell.Data);
            // Rows without a FieldType property get null, which leaves the grid's default cell
            // template in place.
            if (properties["FieldType"] == null)
            {
                return null;
            }
            object fieldType = properties["FieldType"].GetValue(gridCell.Data);
            // These five properties are read for every row that has FieldType, before the field
            // type is checked, so such rows must expose all of them.
            object textAlignment = properties["TextAlignment"].GetValue(gridCell.Data);
            object format = properties["DisplayFormatString"].GetValue(gridCell.Data);
            object varType = properties["Type"].GetValue(gridCell.Data);
            object foreground = properties["Foreground"].GetValue(gridCell.Data);
            object showRateChangeIndicator = properties["DisplaySecondaryMeasurementMappingIndicator"].GetValue(gridCell.Data);

            if (fieldType != null)
            {
                string fieldTypeAsString = fieldType.ToString();
                // Field types are compared by their ResourceVariableFieldType names, so FieldType
                // may hold either the enum value or its string form.
                if (fieldTypeAsString == ResourceVariableFieldType.Text.ToString())
                {
                    // The prefixes registered here resolve the element names in the template
                    // string: the default WPF namespace, x, dxg for the DevExpress grid and dxe
                    // for the DevExpress editors.
                    var parserContext = new ParserContext();
                    parserContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                    parserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    parserContext.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
                    parserContext.XmlnsDictionary.Add("dxe", "http://schemas.devexpress.com/winfx/2008/xaml/editors");
                    string template = string.Empty;

                    // Only Right and Center change the alignment; any other Justification, or a
                    // TextAlignment that is not a Justification at all, leaves Left.
                    HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
                    if (textAlignment is Justification)
                    {
                        Justification alignment = (Justification)textAlignment;
                        if (alignment == Justification.Right)
                            horizontalAlignment = HorizontalAlignment.Right;
                        else if (alignment == Justification.Center)
                            horizontalAlignment = HorizontalAlignment.Center;
                    }

                    // A Type that is not a VarType counts as Null, so no numeric mask is added
                    // further down.
                    VarType variableType = renlaVio.Domain.RVar.VarType.Null;
                    if (varType != null && varType is VarType)
                    {
                        variableType = (VarType)varType;
                    }

                    // A missing or empty Foreground falls back to Black; the value is written into
                    // the XAML as text, so it must be something XAML can turn into a brush.
                    if (foreground == null || string.IsNullOrEmpty(foreground.ToString()))
                    {
                        foreground = "Black";
                    }

                    template =
                        "<DataTemplate>";

                    // With the indicator, the Auto column holds the marker polygon and the editor
                    // sits in column 1, so the Grid must be closed after the editor element.
                    if ((bool)showRateChangeIndicator)
                    {
                        template += "<Grid>";
                        template += "<Grid.ColumnDefinitions>";
                        template += "<ColumnDefinition Width=\"Auto\"/>";
                        template += "<ColumnDefinition Width=\"*\"/>";
                        template += "</Grid.ColumnDefinitions>";
                        template += "<Polygon Points=\"0,4 4,0,0,0\" Stroke=\"DarkBlue\" Fill=\"DarkBlue\" />";
                        template += "  <dxe:TextEdit Grid.Column=\"1\" Name=\"PART_Editor\" ";
                    }
                    else
                    {
                        template +=
                        "  <dxe:TextEdit Name=\"PART_Editor\" ";
                    }

                    template += string.Format(" Foreground=\"{0}\" ", foreground);
                    // Any colour other than black, compared case-insensitively, also makes the
                    // text bold; for example "Red" yields Foreground="Red" FontWeight="Bold".
                    if (foreground.ToString().ToLowerInvariant() != "black")
                    {
                        template += " FontWeight=\"Bold\" ";
                    }

                    // Double variables get a numeric mask that also serves as the display format;
                    // a non-null DisplayFormatString replaces the N2 default, so a format of "N4"
                    // gives Mask="N4".
                    if (variableType == renlaVio.Domain.RVar.VarType.Double)
                    {
                        string mask = "N2";
                        if (format != null)
                        {
                            mask = format.ToString();
                        }
                        template += string.Format(" MaskUseAsDisplayFormat=\"True\" ValidateOnTextInput=\"False\" MaskType=\"Numeric\" Mask=\"{0}\" ", mask);
                    }
                
                    // This attribute closes the editor element, so every editor attribute has to
                    // be appended before it.
                    template += string.Format(" HorizontalContentAlignment=\"{0}\" />", horizontalAlignment);

                    if ((bool)showRateChangeIndicator)
                    {
                        template += "</Grid>";
                    }

                    template += "</DataTemplate>";

                    // The string is ASCII-encoded and parsed into a new DataTemplate on each call,
                    // so no template instance is shared between cells.
                    DataTemplate ddt = (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.ASCII.GetBytes(template)), parserContext);
                    return ddt;
                }
                else if (fieldTypeAsString == ResourceVariableFieldType.DropDownList.ToString())
                {
                    var parserContext = new ParserContext();
                    parserContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                    parserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    parserContext.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
                    parserContext.XmlnsDictionary.Add("dxe", "http://schemas.devexpress.com/winfx/2008/xaml/editors");
                    string template = string.Empty;

                    HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
                    if (textAlignment is Justification)
                    {
                        Justification alignment = (Justification)textAlignment;
                        if (alignment == Justification.Right)
                            horizontalAlignment = HorizontalAlignment.Right;
                        else if (alignment == Justification.Center)
                            horizontalAlignment = HorizontalAlignment.Center;
                    }

                    if (foreground == null || string.IsNullOrEmpty(foreground.ToString()))
                    {
                        foreground = "Black";
                    }

                    template =
                        "<DataTemplate>";

                    // Same wrapping rule as the text branch: the marker goes in the Auto column
                    // and the combo box moves to column 1.
                    if ((bool)showRateChangeIndicator)
                    {
                        template += "<Grid>";
                        template += "<Grid.ColumnDefinitions>";
                        template += "<ColumnDefinition Width=\"Auto\"/>";
                        template += "<ColumnDefinition Width=\"*\"/>";
                        template += "</Grid.ColumnDefinitions>";
                        template += "<Polygon Points=\"0,4 4,0,0,0\" Stroke=\"DarkBlue\" Fill=\"DarkBlue\" />";
                        template += "  <dxe:ComboBoxEdit Grid.Column=\"1\" Name=\"PART_Editor\" ";
                    }
                    else
                    {
                        template +=
                        "  <dxe:ComboBoxEdit Name=\"PART_Editor\" ";
                    }
                    // The combo box binds to the row through RowData.Row: SelectedItem is two-way
                    // and pushed on every change, items come from ComboboxItemCollection, Name is
                    // shown and Id is the value.
                    template += " SelectedItem=\"{Binding RowData.Row.SelectedItem, Mode=TwoWay, UpdateSourceTrigger=PropertyChanged}\"";
                    template += " ItemsSource=\"{Binding Path=RowData.Row.ComboboxItemCollection}\"";
                    template += " DisplayMember=\"Name\" ValueMember=\"Id\" AutoComplete=\"True\" ImmediatePopup=\"True\"";
                    template += string.Format(" Foreground=\"{0}\" ", foreground );

                    if (foreground.ToString().ToLowerInvariant() != "black")
                    {
                        template += " FontWeight=\"Bold\" ";
                    }

                    template +=
                        string.Format(" HorizontalContentAlignment=\"{0}\" />", horizontalAlignment);



                    if ((bool)showRateChangeIndicator)
                    {
                        template += "</Grid>";
                    }

                    template +=
                    "</DataTemplate>";

                    DataTemplate ddt = (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.ASCII.GetBytes(template)), parserContext);
                    return ddt;
                }
                else
                {
                    // For other field types, the string itself is the resource key, searched from
                    // the container upward; FindResource throws when no resource has that key.
                    if (!string.IsNullOrEmpty(fieldTypeAsString))
                    {
                        return (DataTemplate)((FrameworkElement)container).FindResource(fieldTypeAsString);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }
    }
}
