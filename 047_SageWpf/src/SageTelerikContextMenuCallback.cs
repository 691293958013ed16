/*
 * Delegate that turns a clicked object into a list of SageMenuItem entries.
 */
namespace Sage.Wpf;

using System.Collections.Generic;

public delegate IList<SageMenuItem> SageTelerikContextMenuCallback(object clickedItem);
