#pragma warning disable CS1591

using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Linq;

namespace DorriVia.Data.EntityValues
{
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class UserValues
  {
    #region Constants and Fields

    internal const string TableName = "User";
    internal const int MaximumNameLength = 128;
    internal const int MaximumPasswordLength = 128;
    internal const int MaximumGroupNameLength = 128;
    internal const int MaximumUpperNameLength = 128;
    internal const int MaximumCreatedByLength = 128;

    internal const string IDColumnName = "ID";
    internal const string RowVersionColumnName = "RowVersion";
    internal const string InforceColumnName = "Inforce";
    internal const string OverrideColumnName = "Override";
    internal const string PermissionsColumnName = "Permissions";
    internal const string NameColumnName = "Name";
    internal const string DescriptionColumnName = "Description";
    internal const string IntegratedSecurityColumnName = "IntegratedSecurity";
    internal const string PasswordColumnName = "Password";
    internal const string DisabledColumnName = "Disabled";
    internal const string BrokenColumnName = "Broken";
    internal const string GroupNameColumnName = "GroupName";
    internal const string UpperNameColumnName = "UpperName";
    internal const string EnforcePasswordPolicyColumnName = "EnforcePasswordPolicy";
    internal const string EnforcePasswordExpirationColumnName = "EnforcePasswordExpiration";
    internal const string MustChangePasswordOnNextLogOnColumnName = "MustChangePasswordOnNextLogOn";
    internal const string CreatedByColumnName = "CreatedBy";
    internal const string UtcCreatedOnColumnName = "UtcCreatedOn";

    internal Guid ID;
    internal Byte[] RowVersion;
    internal bool Inforce;
    internal bool Override;
    internal long Permissions;
    internal bool IntegratedSecurity;
    internal bool Disabled;
    internal bool Broken;
    internal bool EnforcePasswordPolicy;
    internal bool EnforcePasswordExpiration;
    internal bool MustChangePasswordOnNextLogOn;
    internal DateTime UtcCreatedOn;

    internal string Name = string.Empty;
    internal string Description = string.Empty;
    internal string Password = string.Empty;
    internal string GroupName = string.Empty;
    internal string UpperName = string.Empty;
    internal string CreatedBy = string.Empty;

    #endregion

    #region EstimateDB
    /// <summary>
    /// Creates an EntityValues of type UserValues using the values from the reader
    /// passed in for values recieved from the EstimateDB.
    /// </summary>
    /// <param name="reader">IDataReader</param>
    /// <returns>UserValues</returns>
    internal static UserValues EstimateDBRead( IDataRecord reader )
    {
      var values = new UserValues
      {
        ID = reader.GetGuid( 0 ),
        RowVersion = !reader.IsDBNull( 1 ) ? ( ( System.Data.SqlClient.SqlDataReader )reader ).GetSqlBinary( 1 ).IsNull ? null : ( ( System.Data.SqlClient.SqlDataReader )reader ).GetSqlBinary( 1 ).Value : null,
        Inforce = reader.GetBoolean( 2 ),
        Override = reader.GetBoolean( 3 ),
        Permissions = reader.GetInt64(4),
        Name = reader.GetString( 5 ).TrimEnd(),
      };

      if (!reader.IsDBNull(6))
      {
        values.Description = reader.GetString(6).TrimEnd();
      }

      values.IntegratedSecurity = reader.GetBoolean( 7 );

      if (!reader.IsDBNull(8))
      {
        values.Password = reader.GetString(8).TrimEnd();
      }

      values.Disabled = reader.GetBoolean( 9 );
      values.Broken = reader.GetBoolean( 10 );

      if (!reader.IsDBNull(11))
      {
        values.GroupName = reader.GetString(11).TrimEnd();
      }

      if (!reader.IsDBNull(12))
      {
        values.UpperName = reader.GetString(12).TrimEnd();
      }

      values.EnforcePasswordPolicy = reader.GetBoolean( 13 );
      values.EnforcePasswordExpiration = reader.GetBoolean( 14 );
      values.MustChangePasswordOnNextLogOn = reader.GetBoolean( 15 );
      values.CreatedBy = reader.GetString( 16 ).TrimEnd();

      if (!reader.IsDBNull(17))
      {
        values.UtcCreatedOn = reader.GetDateTime( 17 );
      }

      return values;
    }
    #endregion

    #region EstimateDB
    /// <summary>
    /// Cria uma lista de DbParameter de acordo com os dados contidos na instancia da classe.
    /// </summary>
    /// <param name="isInsert">Flag que indica se a operação é uma inserção.</param>
    /// <returns>Lista de DbParameter.</returns>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters( bool isInsert )
    {
      return new List<DbParameter>( 18 )
      {
        ParameterHelper.CreateParameter( IDColumnName, ID ),
        ParameterHelper.CreateParameter( InforceColumnName, Inforce ),
        ParameterHelper.CreateParameter( OverrideColumnName, Override ),
        ParameterHelper.CreateParameter( PermissionsColumnName, Permissions ),
        ParameterHelper.CreateParameter( NameColumnName, Name, MaximumNameLength ),
        ParameterHelper.CreateNullableParameter( DescriptionColumnName, Description, -1 ),
        ParameterHelper.CreateParameter( IntegratedSecurityColumnName, IntegratedSecurity ),
        ParameterHelper.CreateNullableParameter( PasswordColumnName, Password, MaximumPasswordLength ),
        ParameterHelper.CreateParameter( DisabledColumnName, Disabled ),
        ParameterHelper.CreateParameter( BrokenColumnName, Broken ),
        ParameterHelper.CreateNullableParameter( GroupNameColumnName, GroupName, MaximumGroupNameLength ),
        ParameterHelper.CreateParameter( EnforcePasswordPolicyColumnName, EnforcePasswordPolicy ),
        ParameterHelper.CreateParameter( EnforcePasswordExpirationColumnName, EnforcePasswordExpiration ),
        ParameterHelper.CreateParameter( MustChangePasswordOnNextLogOnColumnName, MustChangePasswordOnNextLogOn ),
        ParameterHelper.CreateParameter( CreatedByColumnName, CreatedBy, MaximumCreatedByLength ),
        ParameterHelper.CreateNullableParameter( UtcCreatedOnColumnName, UtcCreatedOn)
      };
    }
    #endregion

    /// <summary>
    /// Cria uma cópia da instância da classe UserValues.
    /// </summary>
    /// <returns>UserValues</returns>
    internal UserValues ShallowCopy()
    {
      return (UserValues)MemberwiseClone();
    }

    /// <summary>
    /// Comparer two UserValues
    /// </summary>
    internal bool ValuesEqual( UserValues other )
    {
      return ReferenceEquals( this, other ) ||
             ( other != null &&
             ID == other.ID &&
             ( RowVersion ?? Array.Empty<byte>() ).SequenceEqual( other.RowVersion ?? Array.Empty<byte>() ) &&
             Inforce == other.Inforce &&
             Override == other.Override &&
             Permissions == other.Permissions &&
             string.Compare( Name, other.Name, StringComparison.OrdinalIgnoreCase ) == 0 &&
             Description == other.Description &&
             IntegratedSecurity == other.IntegratedSecurity &&
             Password == other.Password &&
             Disabled == other.Disabled &&
             Broken == other.Broken &&
             GroupName == other.GroupName &&
             EnforcePasswordPolicy == other.EnforcePasswordPolicy &&
             EnforcePasswordExpiration == other.EnforcePasswordExpiration &&
             MustChangePasswordOnNextLogOn == other.MustChangePasswordOnNextLogOn &&
             CreatedBy == other.CreatedBy &&
             UtcCreatedOn == other.UtcCreatedOn
             );
    }
  }
}
