/*
 * Fixed role identifiers that SecurityRoleEntity compares with a role's GlobalRowIdentifier to
 * report which built-in role it is.
 */
using System;

namespace DorriVia.Data
{
    internal static class SecurityRoles
    {
	    /// <summary>
	    /// Each getter parses a new Guid on every read; Guid == compares values, so role checks
	    /// still match.
	    /// </summary>
	    internal static Guid AdminGri => new Guid("AC3C5E19-7465-4772-8C41-B14DE06CF310");

	    internal static Guid AutoEnroller => new Guid("C353AB39-8C6F-4F53-A356-0437DF9E68A1");
	    
		internal static Guid SeniorEstimatorGri => new Guid("D83B9F4E-BBCA-443A-91A5-543758261C84");

	    internal static Guid EstimatorGri => new Guid("0DE3DC50-DDA4-4295-B5CD-C50EB0599874");

	    internal static Guid JuniorEstimatorGri => new Guid("5AA32F79-D0B0-4D69-8EE3-9F68696F5A87");

	    internal static Guid ManagerGri => new Guid("73B15FC8-E713-487B-8A1A-64FCDC2F7155");

	    internal static Guid ReportDesignerGri => new Guid("7F16A77E-1ECA-411D-B4AB-B08F2B81CCB7");
    }
}
