/*
 * Bit flags describing what a company folder needs; any new member must take a distinct power of
 * two so members can be combined.
 */
using System;

using Sage.Configuration;
using DorriVia.Common;
using DorriVia.Configuration;

namespace DorriVia.IO
{
    [Flags]
    public enum CompanyFolderOptions
    {
        None = 0,
        RequiresAddressBookData = 1
    }
}
