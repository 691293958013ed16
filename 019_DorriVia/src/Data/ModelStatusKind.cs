/*
 * Enumerates model status kinds with fixed numeric values from zero to three.
 */
using DorriVia.Data;
using DorriVia.Linq;
using System.ComponentModel.DataAnnotations;

namespace DorriVia.Data
{
    internal enum ModelStatusKind
    {
        Interview = 0,
        Complete = 1,
        Generated = 2,
        GeneratedWithErrors = 3
    }
}
