/*
 * Builds each grid column's template at run time instead of choosing one from resources.
 * SelectTemplate writes a XAML string for a DataTemplate that wraps one DevExpress GridColumn,
 * then parses it with XamlReader. The header, header tooltip and cell markup depend on the
 * column's EditControl (Text, Checkbox or DropDownList), and Text columns are split again by
 * IsCalculated. Values from ColumnInfo such as Index, Width, MaxLength, KnownFieldType and
 * TextAlignment are pasted into the markup as literal text. Every cell binding therefore points at
 * RowData.Row.VariableAssignmentList at that column's fixed position. Any other item falls back to
 * a DefaultCellTemplate resource looked up from the container.
 */
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Presentation.Controls;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace renlaVio.Bridge.Presentation
{
    /// <summary>
    /// A selector that makes a new template for each call by parsing generated markup. It does not
    /// pick among templates already defined in resources.
    /// </summary>
    public class ColumnTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each call parses a new template for the given item; nothing is cached between calls. If
        /// EditControl is none of the three handled values, xaml stays empty and is still passed to
        /// the parser.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The check compares exact types, so a subclass of ColumnInfo does not match and goes
            // to the default template, the same as a null item.
            if (item != null && item.GetType() == typeof(ColumnInfo))
            {
                // This cast cannot yield null here, because the exact-type check above has already
                // passed.
                ColumnInfo column = item as ColumnInfo;

                // The ParserContext maps the default, x, dxg and dxe prefixes for the parser, so
                // the generated markup can use them without declaring them. The local and
                // converter prefixes are not in the context, so each root DataTemplate string (and
                // some nested ones) declares them as CLR namespaces in assembly raldaVo.
                ParserContext context = new ParserContext();
                context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                context.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
                context.XmlnsDictionary.Add("dxe", "http://schemas.devexpress.com/winfx/2008/xaml/editors");

                // The string is replaced by the chosen branch. It only stays empty when no branch
                // matches.
                string xaml = string.Empty;

                // Text columns use EstItemCustomTextEdit cells. Their DisplayMemberBinding reads
                // VariableDisplayValue, while the Checkbox and DropDownList branches read
                // VariableValue.
                if (column.EditControl == Common.ItemVariableFieldType.Text)
                {
                    // The root declares both local (custom controls) and converter, because the
                    // cell markup below uses elements and converters from both.
                    xaml = "<DataTemplate xmlns:local=\"clr-namespace:renlaVio.Bridge.Presentation.Controls;assembly=raldaVo\"  xmlns:converter=\"clr-namespace:renlaVio.Bridge.Presentation.Converters;assembly=raldaVo\" x:Key=\"Template\">";

                    // The doubled braces survive string.Format as single braces. For Index 3 the
                    // attribute becomes DisplayMemberBinding="{Binding
                    // RowData.Row.VariableAssignmentList[3].VariableDisplayValue,Mode=TwoWay}".
                    // FieldName is HTML-encoded before it goes into the Tag attribute, so quotes
                    // or ampersands in it do not end the attribute. Width is inserted as its
                    // string form.
                    xaml += string.Format("<ContentControl><dxg:GridColumn Tag=\"" + WebUtility.HtmlEncode(column.FieldName) + "\" Width=\"" + column.Width + "\" DisplayMemberBinding=\"{{Binding {0}}}\"",
                                           string.Format(" RowData.Row.VariableAssignmentList[{0}].VariableDisplayValue,Mode=TwoWay", column.Index));
                    // Header and ReadOnly are bindings, not literals, so they resolve against the
                    // column's data context when the template is loaded.
                    xaml += " Header=\"{Binding Title}\" ReadOnly=\"{Binding IsReadOnly}\" >";

                    // HEADER TOOLTIP TEMPLATE
                    xaml += " <dxg:GridColumn.HeaderToolTipTemplate><DataTemplate><Grid>";
                    // The two TextBlocks share one Grid cell, and they use opposite converters on
                    // IsMappedToTakeoffVariable so that only one is visible. An unmapped column
                    // shows HeaderCaption; a mapped one shows MappedToTakeoffVariableText on
                    // yellow. The DataContext.DataContext path goes two data-context levels up
                    // from the GridColumnHeader ancestor.
                    xaml += " <TextBlock Text=\"{Binding TemplatedParent.DataContext.HeaderCaption, RelativeSource={RelativeSource TemplatedParent}}\"  Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToInverseVisibilityConverter}}\" />";
                    xaml += " <TextBlock Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToHiddenVisibilityConverter}}\" ";
                    // The negative margin pulls the yellow block outward by 8 horizontally and 2
                    // vertically, into the tooltip's own padding.
                    xaml += " Padding=\"4\" Margin=\"-8,-2\" Background=\"LightYellow\" Text=\"{Binding Path=DataContext.DataContext.MappedToTakeoffVariableText, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\" />";
                    xaml += " </Grid></DataTemplate></dxg:GridColumn.HeaderToolTipTemplate>";

                    // HEADER TEMPLATE
                    xaml += "  <dxg:GridColumn.HeaderTemplate><DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\"*\"/></Grid.ColumnDefinitions>";
                    // The header puts a small bordered color bar in an Auto-width first column
                    // beside the title. It is shown only when the column is mapped, through
                    // BoolToHiddenVisibilityConverter.
                    xaml += "  <Border Grid.Column=\"0\" BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,4,1\" BorderBrush=\"Gray\" ";
                    xaml += "  Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToHiddenVisibilityConverter}}\" >";
                    xaml += "  <Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\"";
                    // The bar's color comes from MapIndicationColor on the same header data
                    // context that the visibility binding uses.
                    xaml += "  Fill=\"{Binding Path=DataContext.DataContext.MapIndicationColor, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\" >";
                    xaml += "  </Rectangle>";
                    xaml += "  </Border>";
                    // "{Binding}" shows the header content itself, which is the Title bound to
                    // Header above.
                    xaml += "  <TextBlock Grid.Column=\"1\" Text=\"{Binding}\"></TextBlock>";
                    xaml += "  </Grid></DataTemplate></dxg:GridColumn.HeaderTemplate>";

                    // CELL TEMPLATE
                    // SCENARIO 1  (calculated column)
                    if (column.IsCalculated)
                    {
                        // Calculated text cell. The nested DataTemplate declares the converter
                        // prefix again. Its markup is otherwise the same as the scenario below,
                        // except for the two-column layout, the Text binding and the mask type
                        // coming from a converter.
                        xaml += " <dxg:GridColumn.CellTemplate> <DataTemplate xmlns:converter=\"clr-namespace:renlaVio.Bridge.Presentation.Converters;assembly=raldaVo\"> ";
                        // Tooltips wait 2000 ms before first showing and between showings. The
                        // Grid stretches so its Background fills the whole cell.
                        xaml += "<Grid ToolTipService.InitialShowDelay=\"2000\" ToolTipService.BetweenShowDelay=\"2000\" HorizontalAlignment=\"Stretch\" ";
                        xaml += " Background=\"{Binding RowData.Row.LineType, Converter={converter:EstItemDescriptionBackgroundConverter},";
                        xaml += string.Format(" ConverterParameter ='{0}' ", column.KnownFieldType);
                        xaml += " }\" > ";
                        
                        xaml += "<dxg:GridColumn.ToolTip>";
                        // The mapping tooltip reads the assignment at this column's Index. Its
                        // visibility is derived from the same MappedToTakeoffVariableText that it
                        // displays.
                        xaml += " <ToolTip Background=\"LightYellow\" Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText, Converter={converter:ItemVariableTooltipVisibilityConverter}}\">";
                        xaml += " <TextBlock Text=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText}\">";
                        xaml += " </TextBlock>";
                        xaml += " </ToolTip>";
                        xaml += "</dxg:GridColumn.ToolTip>";


                        // The font-style converter is declared as a resource before the editor
                        // element. The StaticResource reference on the editor is resolved during
                        // parsing, so the resource must come first in the markup.
                        xaml += " <Grid.Resources> ";
                        xaml += " <converter:EstItemOverriddenFontStyleConverter x:Key=\"EstItemOverriddenFontStyleConverter\" /> ";
                        xaml += " </Grid.Resources> ";

                        // The cell has two columns: an Auto-width mapping indicator and the
                        // editor, which takes the remaining width.
                        xaml += "<Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\" * \" /> </Grid.ColumnDefinitions>";
                        xaml += "<Border BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,0,1\" BorderBrush=\"Gray\" ";
                        xaml += "Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor, Converter={converter:TransparentToInVisibilityConverter}}\" >";
                        xaml += "<Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\" >";
                        xaml += "<Rectangle.Fill>";
                        xaml += " <Binding Path=\"RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor\" />";
                        xaml += "</Rectangle.Fill>";
                        xaml += "</Rectangle>";
                        xaml += "</Border>";
                        // The editor takes IsEnabled, FontWeight, Foreground, ToolTip and
                        // FontStyle from the VariableAssignmentList entry at Index, and Text from
                        // the cell's Value. DevExpress grids recognize a cell template's editor by
                        // the name PART_Editor.
                        xaml += " <local:EstItemCustomTextEdit Grid.Column=\"1\" IsEnabled=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].IsEditable}\"" +
                                " FontWeight=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].FontWeight}\"" +
                                "  Foreground=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].ActualForeground}\"" +
                                "  ToolTip=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].ErrorOrWarningMessage}\"" +
                                " Name=\"PART_Editor\" HorizontalAlignment=\"Right\" " +
                                "FontStyle=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].IsOverridden , Converter={StaticResource EstItemOverriddenFontStyleConverter}}\" " +
                                "Text=\"{Binding Value}\" ";

                        // MaxLength is written as the literal value of column.MaxLength.
                        xaml += string.Format(" MaxLength=\"{0}\" ", column.MaxLength);

                        // Only Double variables get a display mask; other types show the text as
                        // edited.
                        if (column.Type == Domain.RVar.VarType.Double)
                        {
                            // N2 is the fallback. A null, empty or whitespace-only
                            // DisplayFormatString keeps "N2", while a value such as "N4" replaces
                            // it.
                            string displayFormat = "N2";

                            if (!string.IsNullOrWhiteSpace(column.DisplayFormatString))
                            {
                                displayFormat = column.DisplayFormatString;
                            }

                            // In calculated cells the MaskType comes from a converter on the row's
                            // LineType, with KnownFieldType as its parameter. The non-calculated
                            // branch fixes it to Numeric instead. MaskUseAsDisplayFormat makes the
                            // mask format the displayed text as well.
                            xaml += " MaskUseAsDisplayFormat=\"True\" MaskType=\"{Binding RowData.Row.LineType, Converter={converter:EstItemQuantityDisplayFormatConverter} ,";
                            xaml += string.Format(" ConverterParameter ='{0}' ", column.KnownFieldType);
                            xaml += "}\" ";

                            xaml += string.Format(" Mask=\"{0}\" ", displayFormat);
                        }

                        // The alignment is the string form of column.TextAlignment. The editor tag
                        // is self-closed here, while the other branch closes it with an end tag.
                        xaml += string.Format(" HorizontalContentAlignment=\"{0}\" />", column.TextAlignment);
                        xaml += " </Grid> ";
                        xaml += "</DataTemplate></dxg:GridColumn.CellTemplate>";
                    }
                    // SCENARIO 2  
                    else
                    {
                        // Non-calculated text cell. It differs from the calculated one by an extra
                        // polygon indicator, a three-column layout, no Text binding,
                        // ShowTooltipForTrimmedText off, and a fixed Numeric mask type.
                        xaml += " <dxg:GridColumn.CellTemplate> <DataTemplate xmlns:converter=\"clr-namespace:renlaVio.Bridge.Presentation.Converters;assembly=raldaVo\"> ";
                        xaml += "<Grid ToolTipService.InitialShowDelay=\"2000\" ToolTipService.BetweenShowDelay=\"2000\" HorizontalAlignment=\"Stretch\" ";
                        xaml += " Background=\"{Binding RowData.Row.LineType, Converter={converter:EstItemDescriptionBackgroundConverter},";
                        xaml += string.Format(" ConverterParameter ='{0}' ", column.KnownFieldType);
                        xaml += " }\" > ";

                        xaml += "<dxg:GridColumn.ToolTip>";
                        xaml += " <ToolTip Background=\"LightYellow\" Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText, Converter={converter:ItemVariableTooltipVisibilityConverter}}\">";
                        xaml += " <TextBlock Text=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText}\">";
                        xaml += " </TextBlock>";
                        xaml += " </ToolTip>";
                        xaml += "</dxg:GridColumn.ToolTip>";


                        // The columns hold, in order: the polygon (column 0 by default), the
                        // color-bar border (column 1) and the editor (column 2).
                        xaml += "<Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\" * \" /> </Grid.ColumnDefinitions>";
                        // A small dark blue polygon is shown only when
                        // DisplaySecondaryMeasurementMappingIndicator is true for the assignment
                        // at this Index.
                        xaml += "<Polygon Points=\"0,4 4,0,0,0\" Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].DisplaySecondaryMeasurementMappingIndicator, Converter={converter:BoolToHiddenVisibilityConverter}}\" Stroke=\"DarkBlue\" Fill=\"DarkBlue\" />";
                        xaml += "<Border Grid.Column=\"1\" BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,0,1\" BorderBrush=\"Gray\" ";
                        xaml += "Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor, Converter={converter:TransparentToInVisibilityConverter}}\" >";
                        xaml += "<Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\" >";
                        xaml += "<Rectangle.Fill>";
                        xaml += " <Binding Path=\"RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor\" />";
                        xaml += "</Rectangle.Fill>";
                        xaml += "</Rectangle>";
                        xaml += "</Border>";
                        // Turning off the trimmed-text tooltip leaves ErrorOrWarningMessage as the
                        // editor's only ToolTip source.
                        xaml += " <local:EstItemCustomTextEdit " +
                            "FontWeight=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].FontWeight}\"" +
                            " ShowTooltipForTrimmedText=\"False\"" +
                            " ToolTip=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].ErrorOrWarningMessage}\"" +
                            " Foreground=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].ActualForeground}\"" +
                            " Grid.Column=\"2\" Name=\"PART_Editor\" IsEnabled=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].IsEditable}\" ";

                        xaml += string.Format(" MaxLength=\"{0}\" ", column.MaxLength);

                        if (column.Type == Domain.RVar.VarType.Double)
                        {
                            string displayFormat = "N2";

                            // The same fallback rule as the calculated branch applies: blank
                            // DisplayFormatString gives "N2".
                            if (!string.IsNullOrWhiteSpace(column.DisplayFormatString))
                            {
                                displayFormat = column.DisplayFormatString;
                            }

                            // The mask type is a fixed Numeric here, and the chosen format becomes
                            // both the mask and the display format.
                            xaml += string.Format(" MaskUseAsDisplayFormat=\"True\" MaskType=\"Numeric\" Mask=\"{0}\" ", displayFormat);
                        }

                        // This closes the editor's start tag with ">"; the matching end tag
                        // follows on the next line.
                        xaml += string.Format(" HorizontalContentAlignment=\"{0}\" >", column.TextAlignment);
                        xaml += " </local:EstItemCustomTextEdit> ";
                        xaml += " </Grid> ";
                        xaml += " </DataTemplate> </dxg:GridColumn.CellTemplate>";
                    }

                    // Closes the GridColumn, the ContentControl and the root DataTemplate, for
                    // both text scenarios.
                    xaml += " </dxg:GridColumn></ContentControl></DataTemplate>";
                }
                else if (column.EditControl == Common.ItemVariableFieldType.Checkbox)
                {
                    // Declares only the converter prefix, which the header and cell markup below
                    // use.
                    xaml = "<DataTemplate xmlns:converter=\"clr-namespace:renlaVio.Bridge.Presentation.Converters;assembly=raldaVo\" x:Key=\"Template\">";

                    // Checkbox columns bind DisplayMemberBinding to VariableValue rather than
                    // VariableDisplayValue, and they share the index-based path form shown for
                    // text columns.
                    xaml += string.Format("<ContentControl><dxg:GridColumn Tag=\"" + WebUtility.HtmlEncode(column.FieldName) + "\" Width=\"" + column.Width + "\" DisplayMemberBinding=\"{{Binding {0}}}\"",
                                           string.Format(" RowData.Row.VariableAssignmentList[{0}].VariableValue,Mode=TwoWay", column.Index));

                    // Header and ReadOnly are bound in the same way as in the text branch.
                    xaml += " Header=\"{Binding Title}\" ReadOnly=\"{Binding IsReadOnly}\" >";

                    // HEADER TOOLTIP TEMPLATE
                    xaml += " <dxg:GridColumn.HeaderToolTipTemplate><DataTemplate><Grid>";
                    // The header tooltip pair is the same as in the text branch: the caption when
                    // unmapped, the yellow mapping text when mapped.
                    xaml += " <TextBlock Text=\"{Binding TemplatedParent.DataContext.HeaderCaption, RelativeSource={RelativeSource TemplatedParent}}\"  Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToInverseVisibilityConverter}}\" />";
                    xaml += " <TextBlock Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToHiddenVisibilityConverter}}\" ";
                    xaml += " Padding=\"4\" Margin=\"-8,-2\" Background=\"LightYellow\" Text=\"{Binding Path=DataContext.DataContext.MappedToTakeoffVariableText, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\" />";
                    xaml += " </Grid></DataTemplate></dxg:GridColumn.HeaderToolTipTemplate>";

                    // HEADER TEMPLATE
                    xaml += "  <dxg:GridColumn.HeaderTemplate><DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\"*\"/></Grid.ColumnDefinitions>";
                    // The header color bar is the same as in the text branch, shown only for
                    // mapped columns.
                    xaml += "  <Border Grid.Column=\"0\" BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,4,1\" BorderBrush=\"Gray\" ";
                    xaml += "  Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToHiddenVisibilityConverter}}\" >";
                    xaml += "<Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\"";
                    xaml += "  Fill=\"{Binding Path=DataContext.DataContext.MapIndicationColor, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\" >";
                    xaml += "</Rectangle>";
                    xaml += "  </Border>";
                    xaml += "  <TextBlock Grid.Column=\"1\" Text=\"{Binding}\"></TextBlock>";
                    xaml += "  </Grid></DataTemplate></dxg:GridColumn.HeaderTemplate>";

                    // CELL TEMPLATE
                    xaml += " <dxg:GridColumn.CellTemplate> <DataTemplate> ";

                    // The cell keeps the same 2000 ms tooltip delays and the LineType-driven
                    // background as the other branches.
                    xaml += "<Grid ToolTipService.InitialShowDelay=\"2000\" ToolTipService.BetweenShowDelay=\"2000\" HorizontalAlignment=\"Stretch\" ";
                    xaml += " Background=\"{Binding RowData.Row.LineType, Converter={converter:EstItemDescriptionBackgroundConverter},";
                    xaml += string.Format(" ConverterParameter ='{0}' ", column.KnownFieldType);
                    xaml += " }\" > ";
                    xaml += "<dxg:GridColumn.ToolTip>";
                    // Mapping tooltip for the assignment at Index, the same as in the text cells.
                    xaml += " <ToolTip Background=\"LightYellow\" Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText, Converter={converter:ItemVariableTooltipVisibilityConverter}}\">";
                    xaml += " <TextBlock Text=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText}\">";
                    xaml += " </TextBlock>";
                    xaml += " </ToolTip>";
                    xaml += "</dxg:GridColumn.ToolTip>";

                    // Two columns, and only the Auto column is filled, by the indicator border
                    // below.
                    xaml += "<Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\" * \" /> </Grid.ColumnDefinitions>";
                    xaml += "<Border BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,0,1\" BorderBrush=\"Gray\" ";
                    // The border's visibility follows MapIndicationColor through
                    // TransparentToInVisibilityConverter, as in the other cells.
                    xaml += "Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor, Converter={converter:TransparentToInVisibilityConverter}}\" >";
                    xaml += "<Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\" >";
                    xaml += "<Rectangle.Fill>";
                    xaml += " <Binding Path=\"RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor\" />";
                    xaml += "</Rectangle.Fill>";
                    xaml += "</Rectangle>";
                    xaml += "</Border>";
                    // Closes the cell Grid; the cell contains the background, the tooltip and the
                    // mapping indicator.
                    xaml += "</Grid>";

                    // Closes the column, the ContentControl and the root template for checkbox
                    // columns.
                    xaml += " </dxg:GridColumn></ContentControl> </DataTemplate>";
                }
                else if (column.EditControl == Common.ItemVariableFieldType.DropDownList)
                {
                    // The root declares both local and converter, because the cell uses the custom
                    // combo box controls and several converters.
                    xaml = "<DataTemplate  xmlns:local=\"clr-namespace:renlaVio.Bridge.Presentation.Controls;assembly=raldaVo\"  xmlns:converter=\"clr-namespace:renlaVio.Bridge.Presentation.Converters;assembly=raldaVo\"  x:Key=\"Template\">";

                    // Drop-down columns bind DisplayMemberBinding to VariableValue at the column's
                    // Index, with Mode=TwoWay.
                    xaml += string.Format("<ContentControl><dxg:GridColumn Tag=\"" + WebUtility.HtmlEncode(column.FieldName) + "\" Width=\"" + column.Width + "\" DisplayMemberBinding=\"{{Binding {0}}}\"",
                                           string.Format(" RowData.Row.VariableAssignmentList[{0}].VariableValue,Mode=TwoWay", column.Index));

                    xaml += " Header=\"{Binding Title}\" ReadOnly=\"{Binding IsReadOnly}\" >";

                    // HEADER TOOLTIP TEMPLATE
                    xaml += " <dxg:GridColumn.HeaderToolTipTemplate><DataTemplate><Grid>";
                    // Header tooltip switching on IsMappedToTakeoffVariable, the same as in the
                    // other branches.
                    xaml += " <TextBlock Text=\"{Binding TemplatedParent.DataContext.HeaderCaption, RelativeSource={RelativeSource TemplatedParent}}\"  Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToInverseVisibilityConverter}}\" />";
                    xaml += " <TextBlock Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToHiddenVisibilityConverter}}\" ";
                    xaml += " Padding=\"4\" Margin=\"-8,-2\" Background=\"LightYellow\" Text=\"{Binding Path=DataContext.DataContext.MappedToTakeoffVariableText, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\" />";
                    xaml += " </Grid></DataTemplate></dxg:GridColumn.HeaderToolTipTemplate>";

                    // HEADER TEMPLATE
                    xaml += "  <dxg:GridColumn.HeaderTemplate><DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\"*\"/></Grid.ColumnDefinitions>";
                    // The header color bar is the same as in the other branches.
                    xaml += "  <Border Grid.Column=\"0\" BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,4,1\" BorderBrush=\"Gray\" ";
                    xaml += "  Visibility=\"{Binding Path=DataContext.DataContext.IsMappedToTakeoffVariable, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}, Converter={converter:BoolToHiddenVisibilityConverter}}\" >";
                    xaml += "<Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\"";
                    xaml += "  Fill=\"{Binding Path=DataContext.DataContext.MapIndicationColor, RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\" >";
                    xaml += "</Rectangle>";
                    xaml += "  </Border>";
                    xaml += "  <TextBlock Grid.Column=\"1\" Text=\"{Binding}\"></TextBlock>";
                    xaml += "  </Grid></DataTemplate></dxg:GridColumn.HeaderTemplate>";

                    // CELL TEMPLATE
                    xaml += " <dxg:GridColumn.CellTemplate> <DataTemplate> ";

                    // Cell background and tooltip delays match the other branches; KnownFieldType
                    // is passed as the converter parameter.
                    xaml += "<Grid ToolTipService.InitialShowDelay=\"2000\" ToolTipService.BetweenShowDelay=\"2000\"  HorizontalAlignment=\"Stretch\" ";
                    xaml += " Background=\"{Binding RowData.Row.LineType, Converter={converter:EstItemDescriptionBackgroundConverter},";
                    xaml += string.Format(" ConverterParameter ='{0}' ", column.KnownFieldType);
                    xaml += " }\" > ";

                    xaml += "<dxg:GridColumn.ToolTip>";
                    // The mapping tooltip reads MappedToTakeoffVariableText for this column's
                    // Index.
                    xaml += " <ToolTip Background=\"LightYellow\" Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText, Converter={converter:ItemVariableTooltipVisibilityConverter}}\">";
                    xaml += " <TextBlock Text=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MappedToTakeoffVariableText}\">";
                    xaml += " </TextBlock>";
                    xaml += " </ToolTip>";
                    xaml += "</dxg:GridColumn.ToolTip>";

                    // The description converter is declared before the combo box, so that the
                    // StaticResource in its ItemTemplate resolves when the markup is parsed.
                    xaml += " <Grid.Resources> ";
                    xaml += " <converter:WbsComboboxDescriptionConverter x:Key=\"WbsComboboxDescriptionConverter\" /> ";
                    xaml += " </Grid.Resources> ";

                    // The three-column layout is the same as in the non-calculated text cell:
                    // polygon, color bar, then editor.
                    xaml += "<Grid.ColumnDefinitions><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\"Auto\" /><ColumnDefinition Width=\" * \" /> </Grid.ColumnDefinitions>";
                    // The polygon marks a secondary measurement mapping for this assignment and is
                    // hidden otherwise.
                    xaml += "<Polygon Points=\"0,4 4,0,0,0\" Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].DisplaySecondaryMeasurementMappingIndicator, Converter={converter:BoolToHiddenVisibilityConverter}}\" Stroke=\"DarkBlue\" Fill=\"DarkBlue\" />";
                    xaml += "<Border Grid.Column=\"1\" BorderThickness=\"1\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" Margin=\"3,1,0,1\" BorderBrush=\"Gray\" ";
                    xaml += "Visibility=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor, Converter={converter:TransparentToInVisibilityConverter}}\" >";
                    xaml += "<Rectangle Height=\"8\" Width=\"3\" VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\" >";
                    xaml += "<Rectangle.Fill>";
                    xaml += " <Binding Path=\"RowData.Row.VariableAssignmentList[" + column.Index + "].MapIndicationColor\" />";
                    xaml += "</Rectangle.Fill>";
                    xaml += "</Rectangle>";
                    xaml += "</Border>";
                    // The in-cell combo box reaches the list through Column.DataContext, which
                    // means from the cell up to its column's data context. It stores Id as the
                    // value and shows Name. ValidateOnTextInput is off, so typed text is not
                    // validated on each keystroke.
                    xaml += " <local:EstItemCustomComboBoxEdit " +
                        "FontWeight=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].FontWeight}\"" +
                        " ShowTooltipForTrimmedText=\"False\"" +
                        " ToolTip=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].ErrorOrWarningMessage}\"" +
                        " Foreground=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].ActualForeground}\"" +
                        " Grid.Column=\"2\" Name=\"PART_Editor\"  IsEnabled=\"{Binding RowData.Row.VariableAssignmentList[" + column.Index + "].IsEditable}\"" +
                        " ItemsSource=\"{Binding Path=Column.DataContext.ColumnDropDownItemCollection, Mode=TwoWay}\" ValueMember=\"Id\"" +
                        " DisplayMember=\"Name\" ValidateOnTextInput=\"False\"  ";
                    // This ends the start tag with ">", because an ItemTemplate child follows.
                    xaml += string.Format(" MaxLength=\"{0}\" > ", column.MaxLength);

                    // Each list entry shows Name, followed by Description2 in italics after a
                    // 4-unit gap, passed through the converter declared above.
                    xaml += "  <local:EstItemCustomComboBoxEdit.ItemTemplate><DataTemplate>";
                    xaml += "  <StackPanel Orientation=\"Horizontal\">";
                    xaml += "  <TextBlock Text=\"{ Binding Name}\"/>";
                    xaml += "  <TextBlock FontStyle=\"Italic\" Margin=\"4,0,0,0\" Text=\"{Binding Description2, Converter = {StaticResource WbsComboboxDescriptionConverter }}\"/>";
                    xaml += "  </StackPanel></DataTemplate></local:EstItemCustomComboBoxEdit.ItemTemplate>";
                    xaml += " </local:EstItemCustomComboBoxEdit> </Grid>";
                    xaml += "</DataTemplate></dxg:GridColumn.CellTemplate>";

                    // The column's EditSettings also use EstItemComboBoxEditor. Its ItemsSource
                    // path is ColumnDropDownItemCollection directly, because it resolves against
                    // the column's own data context rather than a cell's.
                    xaml += " <dxg:GridColumn.EditSettings> ";
                    xaml += " <local:EstItemComboBoxEditor ValidateOnTextInput=\"False\"  ItemsSource=\"{Binding Path=ColumnDropDownItemCollection, Mode=TwoWay}\" ValueMember=\"Id\"";
                    xaml += " DisplayMember=\"Name\"  ";
                    xaml += string.Format(" MaxLength=\"{0}\" > ", column.MaxLength);
                    xaml += " </local:EstItemComboBoxEditor> ";
                    xaml += " </dxg:GridColumn.EditSettings> ";
                    // Closes the column, the ContentControl and the root template for drop-down
                    // columns.
                    xaml += " </dxg:GridColumn></ContentControl></DataTemplate>";
                }

                // The markup is encoded as ASCII bytes, so any character outside ASCII, such as in
                // a FieldName, becomes '?' before parsing. The context supplies the prefixes that
                // are not declared in the string.
                return (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.ASCII.GetBytes(xaml)), context);
            }

            // The fallback for null items and any item that is not exactly a ColumnInfo. It needs
            // the container to be a Control, and FindResource searches that control's resources
            // and the ones above it for DefaultCellTemplate.
            return (DataTemplate)((Control)container).FindResource("DefaultCellTemplate");
        }
    }
}
