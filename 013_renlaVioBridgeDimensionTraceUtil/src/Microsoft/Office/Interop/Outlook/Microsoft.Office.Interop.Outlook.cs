/*
 * Declares the few Outlook COM types the program needs: the mail item and attachment interfaces
 * and three Outlook enums. The interfaces are marked ComImport and TypeIdentifier. The runtime can
 * therefore treat them as equivalent to the Outlook type-library types with the same GUID, and
 * calls go to the live COM object, not to C# bodies.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Each member is reached through its DispId, so a DispId must not be changed.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("00063034-0000-0000-C000-000000000046")]
    public interface _MailItem
    {
        [DispId(0xf815)]
        Microsoft.Office.Interop.Outlook.Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf815)] get; }
        [DispId(0x37)]
        string Subject { [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)] set; [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0xfa49)]
        Microsoft.Office.Interop.Outlook.OlBodyFormat BodyFormat { [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa49)] set; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa49)] get; }

    }
    
    /// <summary>
    /// DefaultMember names Item as the default member. IEnumerable lets a foreach run over the
    /// attachments.
    /// </summary>
    [ComImport, DefaultMember("Item"), TypeIdentifier, Guid("0006303C-0000-0000-C000-000000000046")]
    public interface Attachments : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)]
        Attachment Add([In, MarshalAs(UnmanagedType.Struct)] object Source, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Position, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayName);
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlBodyFormat")]
    public enum OlBodyFormat
    {
        olFormatUnspecified,
        olFormatPlain,
        olFormatHTML,
        olFormatRichText
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAttachmentType")]
    public enum OlAttachmentType
    {
        /// <summary>
        /// Values are explicit, so 2 and 3 are not members.
        /// </summary>
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
    public enum OlItemType
    {
        /// <summary>
        /// Members run 0 to 7 in order, from olMailItem to olDistributionListItem. The two mobile
        /// members then jump to 11 and 12.
        /// </summary>
        olMailItem,
        olAppointmentItem,
        olContactItem,
        olTaskItem,
        olJournalItem,
        olNoteItem,
        olPostItem,
        olDistributionListItem,
        olMobileItemSMS = 11,
        olMobileItemMMS = 12
    }

}
