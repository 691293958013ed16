// Module1.cs

internal partial class Module1
{
    /// <summary>
    /// Writes the column value into the caller's pointer; GetInt32 throws on NULL or a non-int
    /// column instead of converting.
    /// </summary>
    internal static unsafe void ReadInt32(System.Data.SqlClient.SqlDataReader reader, int index, int* value)
    {
        *value = reader.GetInt32(index);
    }

    internal static unsafe void ReadDouble(System.Data.SqlClient.SqlDataReader reader, int index, double* value)
    {
        *value = reader.GetDouble(index);
    }

    internal static unsafe int ReadCrewCount2(jd.__l2.bkg* closure)
    {
        // The closure's first bytes are read as a CDataSourceInfo pointer, so the struct must
        // start with that field.
        CDataSourceInfo* dataSource = *(CDataSourceInfo**)closure;
        // Each call builds a new CrewService from the converted connection info.
        return new DorriVia.Data.CrewService(DorriVia.SdkConnectionHelper.ConvertToConnectionInfo(dataSource)).ReadCrewCount();
    }
}
