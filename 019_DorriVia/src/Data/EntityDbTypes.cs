/*
 * Bit flags for database kinds. All combines AddressBook, StandardDB and Estimate, but not
 * EstimateDB.
 */
using System;

namespace DorriVia.Data
{
  [Flags]
  internal enum EntityDBTypes
  {
    None         = 0x00,
    AddressBook  = 0x01,
    StandardDB   = 0x02,
    Estimate     = 0x04,
    EstimateDB   = 0x08,
    StandardDBAndEstimate = StandardDB | Estimate,
    All          = AddressBook | StandardDB | Estimate
  }
}
